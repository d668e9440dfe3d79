/*
 * Exposes four static signal fields of HelperSignal to ILRuntime's interpreter. Script code can
 * read them, or replace them, without reflection. Register looks up each field and installs a
 * getter, a setter, and a copy/assign pair that moves the value between the field and an
 * interpreter stack slot. The four fields use three signal shapes: Signal<bool, Dictionary<int,
 * Transform>>, Signal<bool, int>, and the non-generic Signal. Each setter casts to its field's
 * exact shape. All delegates ignore their object argument because the fields are static.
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
    unsafe class Tiny_Gamelogic_HelperSignal_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // The Static flag is what lets GetField find these fields; DeclaredOnly keeps the
            // search to HelperSignal's own members.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            FieldInfo field;
            // args is declared but never assigned, since no methods are bound here.
            Type[] args;
            Type type = typeof(Tiny.Gamelogic.HelperSignal);

            // Lookup is by exact name, so the string has to match the field name in HelperSignal.
            field = type.GetField("ServiceViewCallbackSignal", flag);
            app.RegisterCLRFieldGetter(field, get_ServiceViewCallbackSignal_0);
            app.RegisterCLRFieldSetter(field, set_ServiceViewCallbackSignal_0);
            // Each field gets two routes: the getter and setter work on plain objects, while the
            // copy/assign pair works on interpreter stack slots.
            app.RegisterCLRFieldBinding(field, CopyToStack_ServiceViewCallbackSignal_0, AssignFromStack_ServiceViewCallbackSignal_0);


            // Reassigns the same type, so the next lookup still searches HelperSignal.
            type = typeof(Tiny.Gamelogic.HelperSignal);

            field = type.GetField("SelectServiceSignal", flag);
            app.RegisterCLRFieldGetter(field, get_SelectServiceSignal_1);
            app.RegisterCLRFieldSetter(field, set_SelectServiceSignal_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_SelectServiceSignal_1, AssignFromStack_SelectServiceSignal_1);


            type = typeof(Tiny.Gamelogic.HelperSignal);

            field = type.GetField("RefreshHelperSignal", flag);
            app.RegisterCLRFieldGetter(field, get_RefreshHelperSignal_2);
            app.RegisterCLRFieldSetter(field, set_RefreshHelperSignal_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_RefreshHelperSignal_2, AssignFromStack_RefreshHelperSignal_2);


            type = typeof(Tiny.Gamelogic.HelperSignal);

            field = type.GetField("CloseTenantViewSignal", flag);
            app.RegisterCLRFieldGetter(field, get_CloseTenantViewSignal_3);
            app.RegisterCLRFieldSetter(field, set_CloseTenantViewSignal_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_CloseTenantViewSignal_3, AssignFromStack_CloseTenantViewSignal_3);


        }





        /// <summary>
        /// o is unused because ServiceViewCallbackSignal is static.
        /// </summary>
        static object get_ServiceViewCallbackSignal_0(ref object o)
        {
            return Tiny.Gamelogic.HelperSignal.ServiceViewCallbackSignal;
        }

        static StackObject* CopyToStack_ServiceViewCallbackSignal_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Gamelogic.HelperSignal.ServiceViewCallbackSignal;
            // The reference to the shared signal is pushed, so script and CLR code dispatch
            // through one object.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_ServiceViewCallbackSignal_0(ref object o, object v)
        {
            // v must be exactly this two-argument signal type, or null; anything else makes the
            // cast throw.
            Tiny.Gamelogic.HelperSignal.ServiceViewCallbackSignal = (strange.extensions.signal.impl.Signal<bool, System.Collections.Generic.Dictionary<System.Int32, UnityEngine.Transform>>)v;
        }

        static StackObject* AssignFromStack_ServiceViewCallbackSignal_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's object is converted with CheckCLRTypes for the full generic signal type,
            // Dictionary<int, Transform> argument included, before the cast.
            strange.extensions.signal.impl.Signal<bool, System.Collections.Generic.Dictionary<System.Int32, UnityEngine.Transform>> @ServiceViewCallbackSignal = (strange.extensions.signal.impl.Signal<bool, System.Collections.Generic.Dictionary<System.Int32, UnityEngine.Transform>>)typeof(strange.extensions.signal.impl.Signal<bool, System.Collections.Generic.Dictionary<System.Int32, UnityEngine.Transform>>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Overwrites the shared field, so listeners registered on the previous instance no
            // longer receive dispatches made through it.
            Tiny.Gamelogic.HelperSignal.ServiceViewCallbackSignal = @ServiceViewCallbackSignal;
            return ptr_of_this_method;
        }





        static object get_SelectServiceSignal_1(ref object o)
        {
            return Tiny.Gamelogic.HelperSignal.SelectServiceSignal;
        }

        static StackObject* CopyToStack_SelectServiceSignal_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Gamelogic.HelperSignal.SelectServiceSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_SelectServiceSignal_1(ref object o, object v)
        {
            // Casts to Signal<bool, int>; this is the only field here with that shape.
            Tiny.Gamelogic.HelperSignal.SelectServiceSignal = (strange.extensions.signal.impl.Signal<bool, System.Int32>)v;
        }

        static StackObject* AssignFromStack_SelectServiceSignal_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The same CheckCLRTypes-then-cast conversion, specialised to Signal<bool, int>.
            strange.extensions.signal.impl.Signal<bool, System.Int32> @SelectServiceSignal = (strange.extensions.signal.impl.Signal<bool, System.Int32>)typeof(strange.extensions.signal.impl.Signal<bool, System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Tiny.Gamelogic.HelperSignal.SelectServiceSignal = @SelectServiceSignal;
            // Returns the slot it read from and leaves the stack top where it was.
            return ptr_of_this_method;
        }





        static object get_RefreshHelperSignal_2(ref object o)
        {
            return Tiny.Gamelogic.HelperSignal.RefreshHelperSignal;
        }

        static StackObject* CopyToStack_RefreshHelperSignal_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Gamelogic.HelperSignal.RefreshHelperSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_RefreshHelperSignal_2(ref object o, object v)
        {
            // RefreshHelperSignal is the non-generic Signal, so a generic signal passed as v fails
            // the cast.
            Tiny.Gamelogic.HelperSignal.RefreshHelperSignal = (strange.extensions.signal.impl.Signal)v;
        }

        static StackObject* AssignFromStack_RefreshHelperSignal_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack value is converted for the non-generic Signal type before assignment.
            strange.extensions.signal.impl.Signal @RefreshHelperSignal = (strange.extensions.signal.impl.Signal)typeof(strange.extensions.signal.impl.Signal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Tiny.Gamelogic.HelperSignal.RefreshHelperSignal = @RefreshHelperSignal;
            return ptr_of_this_method;
        }





        static object get_CloseTenantViewSignal_3(ref object o)
        {
            // Like the other getters, this returns the static signal and does not read o.
            return Tiny.Gamelogic.HelperSignal.CloseTenantViewSignal;
        }

        static StackObject* CopyToStack_CloseTenantViewSignal_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Gamelogic.HelperSignal.CloseTenantViewSignal;
            // PushObject stores the reference in the __ret slot and returns the slot above it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_CloseTenantViewSignal_3(ref object o, object v)
        {
            // Shares the non-generic Signal cast used for RefreshHelperSignal.
            Tiny.Gamelogic.HelperSignal.CloseTenantViewSignal = (strange.extensions.signal.impl.Signal)v;
        }

        static StackObject* AssignFromStack_CloseTenantViewSignal_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            strange.extensions.signal.impl.Signal @CloseTenantViewSignal = (strange.extensions.signal.impl.Signal)typeof(strange.extensions.signal.impl.Signal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Replaces the static CloseTenantViewSignal for every reader, CLR and script alike.
            Tiny.Gamelogic.HelperSignal.CloseTenantViewSignal = @CloseTenantViewSignal;
            // The pointer comes back unchanged; this method does not pop the slot.
            return ptr_of_this_method;
        }



    }
}
