/*
 * Exposes seven static signal fields of ActivitySignal to ILRuntime-interpreted code through
 * direct accessors. Register looks each field up by name once. For each field it gives the
 * AppDomain two pairs of delegates: a getter and setter that work on plain objects, and a binding
 * pair that reads or writes the field straight from the interpreter's evaluation stack. Every
 * accessor touches the static field directly, so the instance argument o is never used. Register
 * must be called on the AppDomain before any of these accessors can be used, since nothing else in
 * this file wires them up.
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
    /// <summary>
    /// Holds no state of its own, only the static registration method and the accessor delegates it
    /// hands out.
    /// </summary>
    unsafe class Tiny_Gamelogic_ActivitySignal_Binding
    {
        /// <summary>
        /// For each field it registers the getter, then the setter, then the
        /// CopyToStack/AssignFromStack pair. The numeric suffix on each accessor (0 to 6) follows
        /// the order in which the fields are looked up here.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Instance and Static are both set, so either kind of field matches. DeclaredOnly
            // limits the lookup to fields declared on ActivitySignal itself, so a field inherited
            // from a base type would not be found by these GetField calls.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Tiny.Gamelogic.ActivitySignal);

            // GetField matches by exact string, so each name here must keep the field's declared
            // spelling, including the spelling in the two Tenant field names.
            field = type.GetField("ActivityConfirmWinSignal", flag);
            app.RegisterCLRFieldGetter(field, get_ActivityConfirmWinSignal_0);
            app.RegisterCLRFieldSetter(field, set_ActivityConfirmWinSignal_0);
            // The binding pair receives the interpreter and raw stack pointers. This lets
            // interpreted reads and writes of the field move values on the evaluation stack
            // instead of going through the object-based getter and setter.
            app.RegisterCLRFieldBinding(field, CopyToStack_ActivityConfirmWinSignal_0, AssignFromStack_ActivityConfirmWinSignal_0);
            field = type.GetField("RemoveAcitivtyTenantSignal", flag);
            app.RegisterCLRFieldGetter(field, get_RemoveAcitivtyTenantSignal_1);
            app.RegisterCLRFieldSetter(field, set_RemoveAcitivtyTenantSignal_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_RemoveAcitivtyTenantSignal_1, AssignFromStack_RemoveAcitivtyTenantSignal_1);
            field = type.GetField("StartActivitySignal", flag);
            app.RegisterCLRFieldGetter(field, get_StartActivitySignal_2);
            app.RegisterCLRFieldSetter(field, set_StartActivitySignal_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_StartActivitySignal_2, AssignFromStack_StartActivitySignal_2);
            field = type.GetField("AddAcitivtyTenantSignal", flag);
            app.RegisterCLRFieldGetter(field, get_AddAcitivtyTenantSignal_3);
            app.RegisterCLRFieldSetter(field, set_AddAcitivtyTenantSignal_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_AddAcitivtyTenantSignal_3, AssignFromStack_AddAcitivtyTenantSignal_3);
            field = type.GetField("QuestActTimeSignal", flag);
            app.RegisterCLRFieldGetter(field, get_QuestActTimeSignal_4);
            app.RegisterCLRFieldSetter(field, set_QuestActTimeSignal_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_QuestActTimeSignal_4, AssignFromStack_QuestActTimeSignal_4);
            field = type.GetField("ExpoActTimeSignal", flag);
            app.RegisterCLRFieldGetter(field, get_ExpoActTimeSignal_5);
            app.RegisterCLRFieldSetter(field, set_ExpoActTimeSignal_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_ExpoActTimeSignal_5, AssignFromStack_ExpoActTimeSignal_5);
            field = type.GetField("RequestActTimeSignal", flag);
            app.RegisterCLRFieldGetter(field, get_RequestActTimeSignal_6);
            app.RegisterCLRFieldSetter(field, set_RequestActTimeSignal_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_RequestActTimeSignal_6, AssignFromStack_RequestActTimeSignal_6);


        }



        /// <summary>
        /// Returns the current static value. The o parameter is ignored because the field is
        /// static, so any instance, or none, gives the same result.
        /// </summary>
        static object get_ActivityConfirmWinSignal_0(ref object o)
        {
            return global::Tiny.Gamelogic.ActivitySignal.ActivityConfirmWinSignal;
        }
        /// <summary>
        /// Pushes the field's value into the slot at __ret, with PushObject storing the reference
        /// through __mStack. The pointer PushObject returns is the next free slot, which becomes
        /// the interpreter's new stack position.
        /// </summary>
        static StackObject* CopyToStack_ActivityConfirmWinSignal_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.ActivitySignal.ActivityConfirmWinSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Because the cast is explicit, a value of any other type throws InvalidCastException,
        /// while null passes the cast and clears the signal.
        /// </summary>
        static void set_ActivityConfirmWinSignal_0(ref object o, object v)
        {
            global::Tiny.Gamelogic.ActivitySignal.ActivityConfirmWinSignal = (strange.extensions.signal.impl.Signal<int, System.Action, System.Action>)v;
        }
        /// <summary>
        /// Reads the value that interpreted code left at ptr_of_this_method. StackObject.ToObject
        /// resolves the slot using the domain and __mStack, CheckCLRTypes adapts the result to the
        /// CLR signal type, and the cast then enforces that type.
        /// </summary>
        static StackObject* AssignFromStack_ActivityConfirmWinSignal_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            // The domain is needed because ToObject uses it to turn slots holding interpreted
            // objects back into objects.
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Tiny.Gamelogic.ActivitySignal.ActivityConfirmWinSignal = (strange.extensions.signal.impl.Signal<int, System.Action, System.Action>)typeof(strange.extensions.signal.impl.Signal<int, System.Action, System.Action>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Returns the pointer it was given unchanged, so this accessor does not itself move
            // the stack position.
            return ptr_of_this_method;
        }

        static object get_RemoveAcitivtyTenantSignal_1(ref object o)
        {
            return global::Tiny.Gamelogic.ActivitySignal.RemoveAcitivtyTenantSignal;
        }
        static StackObject* CopyToStack_RemoveAcitivtyTenantSignal_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.ActivitySignal.RemoveAcitivtyTenantSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_RemoveAcitivtyTenantSignal_1(ref object o, object v)
        {
            // Signal<int> carries a single int. A signal of another arity, for example Signal<int,
            // int>, fails this cast even though both types share the name Signal.
            global::Tiny.Gamelogic.ActivitySignal.RemoveAcitivtyTenantSignal = (strange.extensions.signal.impl.Signal<int>)v;
        }
        static StackObject* AssignFromStack_RemoveAcitivtyTenantSignal_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Tiny.Gamelogic.ActivitySignal.RemoveAcitivtyTenantSignal = (strange.extensions.signal.impl.Signal<int>)typeof(strange.extensions.signal.impl.Signal<int>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        static object get_StartActivitySignal_2(ref object o)
        {
            return global::Tiny.Gamelogic.ActivitySignal.StartActivitySignal;
        }
        static StackObject* CopyToStack_StartActivitySignal_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.ActivitySignal.StartActivitySignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_StartActivitySignal_2(ref object o, object v)
        {
            // The type arguments in this cast are written out rather than taken from the
            // FieldInfo. They must stay in step with the field's declared type in ActivitySignal,
            // or the cast fails at run time.
            global::Tiny.Gamelogic.ActivitySignal.StartActivitySignal = (strange.extensions.signal.impl.Signal<int, int>)v;
        }
        static StackObject* AssignFromStack_StartActivitySignal_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Tiny.Gamelogic.ActivitySignal.StartActivitySignal = (strange.extensions.signal.impl.Signal<int, int>)typeof(strange.extensions.signal.impl.Signal<int, int>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        static object get_AddAcitivtyTenantSignal_3(ref object o)
        {
            return global::Tiny.Gamelogic.ActivitySignal.AddAcitivtyTenantSignal;
        }
        static StackObject* CopyToStack_AddAcitivtyTenantSignal_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.ActivitySignal.AddAcitivtyTenantSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_AddAcitivtyTenantSignal_3(ref object o, object v)
        {
            // The three type arguments must appear in the same order as in the field's
            // declaration. Tenant2D, ActivityConfig, int in any other order is a different type
            // and makes this cast throw.
            global::Tiny.Gamelogic.ActivitySignal.AddAcitivtyTenantSignal = (strange.extensions.signal.impl.Signal<global::Tiny.Battle.Tenant2D, global::Tiny.Config.ActivityConfig, int>)v;
        }
        static StackObject* AssignFromStack_AddAcitivtyTenantSignal_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Tiny.Gamelogic.ActivitySignal.AddAcitivtyTenantSignal = (strange.extensions.signal.impl.Signal<global::Tiny.Battle.Tenant2D, global::Tiny.Config.ActivityConfig, int>)typeof(strange.extensions.signal.impl.Signal<global::Tiny.Battle.Tenant2D, global::Tiny.Config.ActivityConfig, int>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        static object get_QuestActTimeSignal_4(ref object o)
        {
            return global::Tiny.Gamelogic.ActivitySignal.QuestActTimeSignal;
        }
        static StackObject* CopyToStack_QuestActTimeSignal_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.ActivitySignal.QuestActTimeSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_QuestActTimeSignal_4(ref object o, object v)
        {
            // QuestActTimeSignal and ExpoActTimeSignal have the same type, Signal<string>. A
            // signal object meant for one is therefore accepted by the other's setter without any
            // error.
            global::Tiny.Gamelogic.ActivitySignal.QuestActTimeSignal = (strange.extensions.signal.impl.Signal<System.String>)v;
        }
        static StackObject* AssignFromStack_QuestActTimeSignal_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Tiny.Gamelogic.ActivitySignal.QuestActTimeSignal = (strange.extensions.signal.impl.Signal<System.String>)typeof(strange.extensions.signal.impl.Signal<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        static object get_ExpoActTimeSignal_5(ref object o)
        {
            return global::Tiny.Gamelogic.ActivitySignal.ExpoActTimeSignal;
        }
        static StackObject* CopyToStack_ExpoActTimeSignal_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.ActivitySignal.ExpoActTimeSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_ExpoActTimeSignal_5(ref object o, object v)
        {
            global::Tiny.Gamelogic.ActivitySignal.ExpoActTimeSignal = (strange.extensions.signal.impl.Signal<System.String>)v;
        }
        static StackObject* AssignFromStack_ExpoActTimeSignal_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Tiny.Gamelogic.ActivitySignal.ExpoActTimeSignal = (strange.extensions.signal.impl.Signal<System.String>)typeof(strange.extensions.signal.impl.Signal<System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        static object get_RequestActTimeSignal_6(ref object o)
        {
            return global::Tiny.Gamelogic.ActivitySignal.RequestActTimeSignal;
        }
        static StackObject* CopyToStack_RequestActTimeSignal_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.ActivitySignal.RequestActTimeSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_RequestActTimeSignal_6(ref object o, object v)
        {
            // RequestActTimeSignal uses the non-generic Signal, which carries no arguments, so its
            // casts name no type parameters.
            global::Tiny.Gamelogic.ActivitySignal.RequestActTimeSignal = (strange.extensions.signal.impl.Signal)v;
        }
        static StackObject* AssignFromStack_RequestActTimeSignal_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            global::Tiny.Gamelogic.ActivitySignal.RequestActTimeSignal = (strange.extensions.signal.impl.Signal)typeof(strange.extensions.signal.impl.Signal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }


    }
}
