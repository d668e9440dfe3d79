/*
 * Lets interpreted code call Furniture.SetState natively and access the integer field eId.
 * Register redirects the SetState overload that takes one FurnitureState to SetState_0, and
 * installs boxed and stack accessors for eId. SetState_0 reads the state argument and the
 * Furniture instance off the interpreter stack, frees both slots and then calls the real method.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Furniture_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            FieldInfo field;
            Type type = typeof(global::Tiny.Furniture);
            Type[] args;

            // The exact args array picks the SetState(FurnitureState) overload; no other overload
            // is redirected.
            args = new Type[]{typeof(global::Tiny.FurnitureState)};
            method = type.GetMethod("SetState", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetState_0);

            field = type.GetField("eId", flag);
            app.RegisterCLRFieldGetter(field, get_eId_0);
            app.RegisterCLRFieldSetter(field, set_eId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_eId_0, AssignFromStack_eId_0);

        }


        /// <summary>
        /// The instance lies beneath its argument: __esp - 1 is the state and __esp - 2 is the
        /// Furniture. Because SetState returns void, returning __ret, which is the instance slot,
        /// leaves the stack two slots lower with no result pushed.
        /// </summary>
        static StackObject* SetState_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The state is read as an object and converted with CheckCLRTypes, and its slot is
            // freed before the instance slot is read.
            global::Tiny.FurnitureState state = (global::Tiny.FurnitureState)typeof(global::Tiny.FurnitureState).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Furniture instance_of_this_method = (global::Tiny.Furniture)typeof(global::Tiny.Furniture).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Both values are already held in locals, so the call runs after their stack slots
            // have been freed.
            instance_of_this_method.SetState(state);

            return __ret;
        }

        static object get_eId_0(ref object o)
        {
            return ((global::Tiny.Furniture)o).eId;
        }

        /// <summary>
        /// Writes eId inline as an Integer slot and advances one slot.
        /// </summary>
        static StackObject* CopyToStack_eId_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Furniture)o).eId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing straight to Int32 throws NullReferenceException for null and
        /// InvalidCastException for other boxed types.
        /// </summary>
        static void set_eId_0(ref object o, object v)
        {
            ((global::Tiny.Furniture)o).eId = (System.Int32)v;
        }

        static StackObject* AssignFromStack_eId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Takes the int straight from Value; the integer slot needs no Free.
            System.Int32 @eId = ptr_of_this_method->Value;

            ((global::Tiny.Furniture)o).eId = @eId;
            return ptr_of_this_method;
        }

    }
}
