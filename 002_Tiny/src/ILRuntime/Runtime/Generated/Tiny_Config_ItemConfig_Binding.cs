/*
 * Gives interpreted script direct access to the Icon2 string on ItemConfig objects held by the
 * host game. Register looks the field up once and hands the AppDomain four delegates. Two are a
 * boxed getter and setter for object-based access. The other two copy the value onto, or take it
 * from, the interpreter's evaluation stack, so it never goes through reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Config_ItemConfig_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly skips inherited fields, so Icon2 must be declared on ItemConfig itself.
            // NonPublic and Static let the lookup find it whatever its access level.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field;
            Type type = typeof(global::Tiny.Config.ItemConfig);

            field = type.GetField("Icon2", flag);
            app.RegisterCLRFieldGetter(field, get_Icon2_0);
            app.RegisterCLRFieldSetter(field, set_Icon2_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_Icon2_0, AssignFromStack_Icon2_0);


        }



        static object get_Icon2_0(ref object o)
        {
            return ((global::Tiny.Config.ItemConfig)o).Icon2;
        }
        /// <summary>
        /// A string is a reference, so PushObject keeps it in the managed list __mStack rather than
        /// in the raw slot, and returns the slot pointer after the one it wrote.
        /// </summary>
        static StackObject* CopyToStack_Icon2_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.ItemConfig)o).Icon2;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Icon2_0(ref object o, object v)
        {
            ((global::Tiny.Config.ItemConfig)o).Icon2 = (System.String)v;
        }
        static StackObject* AssignFromStack_Icon2_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @Icon2 = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.ItemConfig)o).Icon2 = @Icon2;
            return ptr_of_this_method;
        }



    }
}
