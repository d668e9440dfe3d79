/*
 * Replaces interpreted calls to BusinessManager.IsTradePointUnlock(int) with a native call that
 * takes its arguments from the ILRuntime evaluation stack. Register selects the overload taking
 * one Int32.
 */
using System;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Runtime.Stack;
using System.Collections.Generic;
namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Gamelogic_BusinessManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::Tiny.Gamelogic.BusinessManager);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("IsTradePointUnlock", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, IsTradePointUnlock_0);

        }


        static StackObject* IsTradePointUnlock_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The instance sits at __esp-2 and index at __esp-1. The result overwrites the
            // instance slot, so __ret points there.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 is stored inline in the slot's Value, so __mStack is not consulted.
            System.Int32 @index = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Gamelogic.BusinessManager instance_of_this_method = (global::Tiny.Gamelogic.BusinessManager)typeof(global::Tiny.Gamelogic.BusinessManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is freed before the call because __ret reuses it.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.IsTradePointUnlock(@index);

            // The bool is returned as an Integer slot (1 or 0). Returning __ret + 1 leaves one
            // result slot where two arguments were.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }


    }
}
