/*
 * Exposes the two static signal fields of GuideSignal to ILRuntime's interpreter. Script code can
 * then read or replace them directly instead of going through reflection. Each field gets a getter
 * and setter on plain objects, plus a copy/assign pair that moves the value between the field and
 * an interpreter stack slot. Because the fields are static, every delegate ignores the object
 * argument it receives, and CLR code and script code share the same signal instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Gamelogic_GuideSignal_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Static in this flag set is what lets GetField find the static signal fields;
            // DeclaredOnly excludes inherited ones.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Tiny.Gamelogic.GuideSignal);

            field = type.GetField("guideServiceSignal", flag);
            app.RegisterCLRFieldGetter(field, get_guideServiceSignal_0);
            app.RegisterCLRFieldSetter(field, set_guideServiceSignal_0);
            // The copy/assign pair serves field reads and writes made from interpreter stack
            // slots, while the getter and setter above take and return plain objects.
            app.RegisterCLRFieldBinding(field, CopyToStack_guideServiceSignal_0, AssignFromStack_guideServiceSignal_0);


            // Assigns the same GuideSignal type again, so the next lookup searches the same class.
            type = typeof(Tiny.Gamelogic.GuideSignal);

            field = type.GetField("guideStartServiceSignal", flag);
            app.RegisterCLRFieldGetter(field, get_guideStartServiceSignal_1);
            app.RegisterCLRFieldSetter(field, set_guideStartServiceSignal_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_guideStartServiceSignal_1, AssignFromStack_guideStartServiceSignal_1);


        }





        /// <summary>
        /// o is never read because guideServiceSignal is static.
        /// </summary>
        static object get_guideServiceSignal_0(ref object o)
        {
            return Tiny.Gamelogic.GuideSignal.guideServiceSignal;
        }

        static StackObject* CopyToStack_guideServiceSignal_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Gamelogic.GuideSignal.guideServiceSignal;
            // Pushes a reference to the shared signal, so listeners added through it from script
            // reach the same object the CLR side dispatches.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_guideServiceSignal_0(ref object o, object v)
        {
            // The cast throws if v is not a Signal<Transform>; null is accepted and clears the
            // field.
            Tiny.Gamelogic.GuideSignal.guideServiceSignal = (strange.extensions.signal.impl.Signal<UnityEngine.Transform>)v;
        }

        static StackObject* AssignFromStack_guideServiceSignal_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's object is run through CheckCLRTypes for Signal<Transform> before the
            // cast.
            strange.extensions.signal.impl.Signal<UnityEngine.Transform> @guideServiceSignal = (strange.extensions.signal.impl.Signal<UnityEngine.Transform>)typeof(strange.extensions.signal.impl.Signal<UnityEngine.Transform>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Replacing the field swaps the signal for every caller, including listeners bound to
            // the old instance.
            Tiny.Gamelogic.GuideSignal.guideServiceSignal = @guideServiceSignal;
            return ptr_of_this_method;
        }





        static object get_guideStartServiceSignal_1(ref object o)
        {
            return Tiny.Gamelogic.GuideSignal.guideStartServiceSignal;
        }

        static StackObject* CopyToStack_guideStartServiceSignal_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Gamelogic.GuideSignal.guideStartServiceSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_guideStartServiceSignal_1(ref object o, object v)
        {
            // guideStartServiceSignal is the non-generic Signal type, so the cast here differs
            // from the guideServiceSignal setter.
            Tiny.Gamelogic.GuideSignal.guideStartServiceSignal = (strange.extensions.signal.impl.Signal)v;
        }

        static StackObject* AssignFromStack_guideStartServiceSignal_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Runs the same CheckCLRTypes-then-cast conversion as the other assign method, but for
            // non-generic Signal.
            strange.extensions.signal.impl.Signal @guideStartServiceSignal = (strange.extensions.signal.impl.Signal)typeof(strange.extensions.signal.impl.Signal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Tiny.Gamelogic.GuideSignal.guideStartServiceSignal = @guideStartServiceSignal;
            return ptr_of_this_method;
        }



    }
}
