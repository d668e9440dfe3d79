/*
 * Gives script code access to Tiny.House by redirecting the containRoom property getter and
 * binding the public int field roomId. The property is redirected as a method. Its handler pops
 * the House, reads containRoom and pushes the result into the same slot. The roomId accessors keep
 * the value inline as an Integer slot, so no object list is used for it.
 */
using System;
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;


namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_House_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {

            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;


            Type type = typeof(global::Tiny.House);

            System.Reflection.MethodBase method;
            System.Reflection.FieldInfo field;
            Type[] args;
            // This reassigns the same type that was already set above it, so it has no effect on
            // the lookups.
            type = typeof(global::Tiny.House);

            args = new Type[] { };
            // A C# property read compiles to a call of its getter method, so redirecting
            // get_containRoom intercepts every script read of House.containRoom; the empty array
            // matches the getter's lack of parameters.
            method = type.GetMethod("get_containRoom", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_containRoom_0);
            field = type.GetField("roomId", flag);
            app.RegisterCLRFieldGetter(field, get_roomId_0);
            app.RegisterCLRFieldSetter(field, set_roomId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_roomId_0, AssignFromStack_roomId_0);


        }


        /// <summary>
        /// The instance is the only stack entry, and the result takes its slot, so the stack depth
        /// is unchanged after the read.
        /// </summary>
        static StackObject* get_containRoom_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.House instance_of_this_method = (global::Tiny.House)typeof(global::Tiny.House).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is freed before the result is pushed into it, so the old instance reference
            // in __mStack is released first.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.containRoom;
            object obj_result_of_this_method = result_of_this_method;
            // As with other reference results, an adaptor is unwrapped so script code gets its own
            // instance back rather than the compiled wrapper.
            if (obj_result_of_this_method is CrossBindingAdaptorType)
            {    
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            }
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        static object get_roomId_0(ref object o)
        {
            return ((global::Tiny.House)o).roomId;
        }
        /// <summary>
        /// Writes the int inline and returns the next slot; for example, roomId 3 becomes one
        /// Integer slot holding 3.
        /// </summary>
        static StackObject* CopyToStack_roomId_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.House)o).roomId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_roomId_0(ref object o, object v)
        {
            ((global::Tiny.House)o).roomId = (System.Int32)v;
        }
        static StackObject* AssignFromStack_roomId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Read inline from Value; the assigned int is not range-checked.
            System.Int32 val_roomId_0 = (System.Int32)ptr_of_this_method->Value;
            ((global::Tiny.House)o).roomId = val_roomId_0;
            return ptr_of_this_method;
        }


    }
}
