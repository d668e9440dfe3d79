/*
 * Exposes RentDialogConfig's int Dialog and string DialogTxt fields to interpreted script. For
 * each field, Register wires a boxed getter/setter pair and a stack pair. The int travels as a raw
 * number inside one stack slot. The string is kept in the managed object list __mStack, and its
 * slot only refers to it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Config_RentDialogConfig_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field;
            Type type = typeof(global::Tiny.Config.RentDialogConfig);

            // GetField returns null if no field carries exactly this name, so the string must
            // follow any rename of the field in RentDialogConfig.
            field = type.GetField("Dialog", flag);
            app.RegisterCLRFieldGetter(field, get_Dialog_0);
            app.RegisterCLRFieldSetter(field, set_Dialog_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_Dialog_0, AssignFromStack_Dialog_0);

            field = type.GetField("DialogTxt", flag);
            app.RegisterCLRFieldGetter(field, get_DialogTxt_1);
            app.RegisterCLRFieldSetter(field, set_DialogTxt_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_DialogTxt_1, AssignFromStack_DialogTxt_1);


        }



        static object get_Dialog_0(ref object o)
        {
            return ((global::Tiny.Config.RentDialogConfig)o).Dialog;
        }
        /// <summary>
        /// An int needs no heap storage: the slot is tagged Integer and holds the number itself.
        /// For example, Dialog 7 gives ObjectType Integer and Value 7, and the method returns __ret
        /// + 1 because exactly one slot was filled.
        /// </summary>
        static StackObject* CopyToStack_Dialog_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentDialogConfig)o).Dialog;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// (System.Int32)v unboxes, so v must be exactly a boxed int. A boxed long or short throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        static void set_Dialog_0(ref object o, object v)
        {
            ((global::Tiny.Config.RentDialogConfig)o).Dialog = (System.Int32)v;
        }
        /// <summary>
        /// Reads the slot's Value without checking its ObjectType, so the caller must already have
        /// placed an int there. The pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_Dialog_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @Dialog = ptr_of_this_method->Value;

            ((global::Tiny.Config.RentDialogConfig)o).Dialog = @Dialog;
            return ptr_of_this_method;
        }

        static object get_DialogTxt_1(ref object o)
        {
            return ((global::Tiny.Config.RentDialogConfig)o).DialogTxt;
        }
        static StackObject* CopyToStack_DialogTxt_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentDialogConfig)o).DialogTxt;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_DialogTxt_1(ref object o, object v)
        {
            ((global::Tiny.Config.RentDialogConfig)o).DialogTxt = (System.String)v;
        }
        static StackObject* AssignFromStack_DialogTxt_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @DialogTxt = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.RentDialogConfig)o).DialogTxt = @DialogTxt;
            return ptr_of_this_method;
        }



    }
}
