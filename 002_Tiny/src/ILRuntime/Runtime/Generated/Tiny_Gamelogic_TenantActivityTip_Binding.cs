/*
 * Lets interpreted script code read and write four public fields of
 * Tiny.Gamelogic.TenantActivityTip on compiled objects without going through reflection at run
 * time. Register looks up each field once and hands the runtime two pairs of accessors for it. The
 * getter and setter pass boxed objects. The CopyToStack and AssignFromStack pair read and write
 * interpreter stack slots directly. Each accessor casts its object argument to TenantActivityTip,
 * so calling one on any other type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds only static accessors; the AppDomain reaches them through the delegates stored by
    /// Register, so nothing here keeps per-instance state.
    /// </summary>
    unsafe class Tiny_Gamelogic_TenantActivityTip_Binding
    {
        /// <summary>
        /// Must run on the AppDomain before script code touches these fields; until then, field
        /// access from script has no accessors registered here.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly together with Public limits the lookup to public fields declared on
            // TenantActivityTip itself, so an inherited or non-public field of the same name is
            // not found.
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;


            Type type = typeof(global::Tiny.Gamelogic.TenantActivityTip);

            System.Reflection.FieldInfo field;
            // The same field variable is reused for each field, and each lookup is followed at
            // once by its registrations, so the order of these blocks does not matter.
            field = type.GetField("typeId", flag);
            app.RegisterCLRFieldGetter(field, get_typeId_0);
            app.RegisterCLRFieldSetter(field, set_typeId_0);
            // This pair runs on the interpreter stack itself, while the getter and setter above
            // exchange boxed objects.
            app.RegisterCLRFieldBinding(field, CopyToStack_typeId_0, AssignFromStack_typeId_0);
            field = type.GetField("cacheTime", flag);
            app.RegisterCLRFieldGetter(field, get_cacheTime_1);
            app.RegisterCLRFieldSetter(field, set_cacheTime_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_cacheTime_1, AssignFromStack_cacheTime_1);
            field = type.GetField("tenant", flag);
            app.RegisterCLRFieldGetter(field, get_tenant_2);
            app.RegisterCLRFieldSetter(field, set_tenant_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_tenant_2, AssignFromStack_tenant_2);
            field = type.GetField("tran", flag);
            app.RegisterCLRFieldGetter(field, get_tran_3);
            app.RegisterCLRFieldSetter(field, set_tran_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_tran_3, AssignFromStack_tran_3);

        }



        /// <summary>
        /// Returns the int boxed as object, for callers that work with plain objects rather than
        /// stack slots.
        /// </summary>
        static object get_typeId_0(ref object o)
        {
            return ((global::Tiny.Gamelogic.TenantActivityTip)o).typeId;
        }
        /// <summary>
        /// Writes the value into the single slot at __ret and returns the slot after it, which is
        /// where the interpreter's next push goes.
        /// </summary>
        static StackObject* CopyToStack_typeId_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.TenantActivityTip)o).typeId;
            // Tagging the slot as Integer lets the interpreter read Value as a plain int; for
            // example, a typeId of 7 becomes one slot of type Integer holding 7.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_typeId_0(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.TenantActivityTip)o).typeId = (System.Int32)v;
        }
        /// <summary>
        /// Primitive values sit inline in the slot, so the int is read straight from Value and no
        /// managed object list is involved.
        /// </summary>
        static StackObject* AssignFromStack_typeId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 val_typeId_0 = (System.Int32)ptr_of_this_method->Value;
            ((global::Tiny.Gamelogic.TenantActivityTip)o).typeId = val_typeId_0;
            // Returns the slot pointer unchanged and frees nothing; releasing the slot is left to
            // the interpreter.
            return ptr_of_this_method;
        }

        static object get_cacheTime_1(ref object o)
        {
            return ((global::Tiny.Gamelogic.TenantActivityTip)o).cacheTime;
        }
        static StackObject* CopyToStack_cacheTime_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.TenantActivityTip)o).cacheTime;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_cacheTime_1(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.TenantActivityTip)o).cacheTime = (System.Int32)v;
        }
        /// <summary>
        /// Follows the same inline-int path as the typeId assignment; the value is copied from
        /// Value with no range check, so any int is accepted.
        /// </summary>
        static StackObject* AssignFromStack_cacheTime_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 val_cacheTime_0 = (System.Int32)ptr_of_this_method->Value;
            ((global::Tiny.Gamelogic.TenantActivityTip)o).cacheTime = val_cacheTime_0;
            return ptr_of_this_method;
        }

        static object get_tenant_2(ref object o)
        {
            return ((global::Tiny.Gamelogic.TenantActivityTip)o).tenant;
        }
        /// <summary>
        /// Reference values do not fit in a slot, so PushObject stores them in __mStack and the
        /// slot refers to them there.
        /// </summary>
        static StackObject* CopyToStack_tenant_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.TenantActivityTip)o).tenant;
            object obj_result_of_this_method = result_of_this_method;
            // A CrossBindingAdaptorType wraps an instance of a script-defined subclass; pushing
            // its ILInstance hands script code its own object instead of the compiled wrapper.
            if (obj_result_of_this_method is CrossBindingAdaptorType)
            {    
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            }
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_tenant_2(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.TenantActivityTip)o).tenant = (global::Tiny.Battle.Tenant2D)v;
        }
        static StackObject* AssignFromStack_tenant_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject pulls the referenced object out of __mStack, and CheckCLRTypes converts it
            // to the form Tenant2D expects before the cast, so a script-side instance arrives as
            // its compiled counterpart.
            global::Tiny.Battle.Tenant2D val_tenant_0 = (global::Tiny.Battle.Tenant2D)typeof(global::Tiny.Battle.Tenant2D).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Gamelogic.TenantActivityTip)o).tenant = val_tenant_0;
            return ptr_of_this_method;
        }

        static object get_tran_3(ref object o)
        {
            return ((global::Tiny.Gamelogic.TenantActivityTip)o).tran;
        }
        /// <summary>
        /// RectTransform has no adaptor branch, so the stored object is pushed as it is, null
        /// included.
        /// </summary>
        static StackObject* CopyToStack_tran_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.TenantActivityTip)o).tran;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_tran_3(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.TenantActivityTip)o).tran = (UnityEngine.RectTransform)v;
        }
        static StackObject* AssignFromStack_tran_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Uses the same ToObject and CheckCLRTypes route as tenant; a value that is not a
            // RectTransform fails at the cast.
            UnityEngine.RectTransform val_tran_0 = (UnityEngine.RectTransform)typeof(UnityEngine.RectTransform).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Gamelogic.TenantActivityTip)o).tran = val_tran_0;
            return ptr_of_this_method;
        }


    }
}
