/*
 * Redirects calls on the compiled Tiny.Gamelogic.TechnologyContext so that interpreted code
 * reaches its buff methods directly. Register resolves three methods by exact parameter list and
 * attaches a handler to each: ServiceTimeBuffVal (float, BuffTarget, BuffEffectType, int),
 * GetBuffValue (BuffTarget, BuffEffectType, int) and CountBuffValue (int, Vector2). GetBuffValue_1
 * and CountBuffValue_2 read their arguments from the top of the stack down, then read the instance
 * and call the real method. Each writes its result into the slot that held the instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Tiny_Gamelogic_TechnologyContext_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type[] args;
            Type type = typeof(global::Tiny.Gamelogic.TechnologyContext);

            // Argument types must match the declared parameters exactly, including order, or
            // GetMethod finds no method.
            args = new Type[]{typeof(System.Single), typeof(global::Tiny.Gamelogic.BuffTarget), typeof(global::Tiny.Gamelogic.BuffEffectType), typeof(System.Int32)};
            app.RegisterCLRMethodRedirection(type.GetMethod("ServiceTimeBuffVal", flag, null, args, null), ServiceTimeBuffVal_0);
            args = new Type[]{typeof(global::Tiny.Gamelogic.BuffTarget), typeof(global::Tiny.Gamelogic.BuffEffectType), typeof(System.Int32)};
            app.RegisterCLRMethodRedirection(type.GetMethod("GetBuffValue", flag, null, args, null), GetBuffValue_1);
            args = new Type[]{typeof(System.Int32), typeof(UnityEngine.Vector2)};
            app.RegisterCLRMethodRedirection(type.GetMethod("CountBuffValue", flag, null, args, null), CountBuffValue_2);

        }

        /// <summary>
        /// Four slots are consumed: the instance at esp-4, target at esp-3, effectType at esp-2 and
        /// fromChannel at esp-1. __ret reuses the instance slot for the result.
        /// </summary>
        static StackObject* GetBuffValue_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 4);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // fromChannel is an int read straight from the slot, so that slot is not freed, unlike
            // the enum and instance slots below.
            System.Int32 @fromChannel = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // Enum arguments arrive as stack objects and are converted with CheckCLRTypes before
            // the cast, then their slots are freed.
            global::Tiny.Gamelogic.BuffEffectType @effectType = (global::Tiny.Gamelogic.BuffEffectType)typeof(global::Tiny.Gamelogic.BuffEffectType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            global::Tiny.Gamelogic.BuffTarget @target = (global::Tiny.Gamelogic.BuffTarget)typeof(global::Tiny.Gamelogic.BuffTarget).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            global::Tiny.Gamelogic.TechnologyContext instance_of_this_method = (global::Tiny.Gamelogic.TechnologyContext)typeof(global::Tiny.Gamelogic.TechnologyContext).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The arguments were read in reverse but are passed back in declared order.
            var result_of_this_method = instance_of_this_method.GetBuffValue(@target, @effectType, @fromChannel);

            // The result goes through PushObject, unlike CountBuffValue_2, which writes its result
            // into the slot's Value.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Three slots are consumed: the instance at esp-3, serviceId at esp-2 and pos at esp-1.
        /// </summary>
        static StackObject* CountBuffValue_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Vector2 is read as a stack object and converted with CheckCLRTypes, and its slot is
            // freed like the instance's.
            UnityEngine.Vector2 @pos = (UnityEngine.Vector2)typeof(UnityEngine.Vector2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @serviceId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            global::Tiny.Gamelogic.TechnologyContext instance_of_this_method = (global::Tiny.Gamelogic.TechnologyContext)typeof(global::Tiny.Gamelogic.TechnologyContext).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.CountBuffValue(@serviceId, @pos);

            // The result is stored inline as an Integer in the reused instance slot, and the top
            // moves to __ret + 1. With three slots consumed and one written, the stack shrinks by
            // two.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
    }
}
