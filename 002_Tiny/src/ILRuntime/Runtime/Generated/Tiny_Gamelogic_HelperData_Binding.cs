/*
 * Exposes the static int list HelperData.RedPotTenantList to ILRuntime's interpreter through a
 * getter and setter on plain objects and a stack-slot copy/assign pair. The field is static, so
 * each delegate ignores its object argument.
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
    unsafe class Tiny_Gamelogic_HelperData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            FieldInfo field;
            Type type = typeof(Tiny.Gamelogic.HelperData);

            field = type.GetField("RedPotTenantList", flag);
            app.RegisterCLRFieldGetter(field, get_RedPotTenantList_0);
            app.RegisterCLRFieldSetter(field, set_RedPotTenantList_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_RedPotTenantList_0, AssignFromStack_RedPotTenantList_0);


        }



        static object get_RedPotTenantList_0(ref object o)
        {
            // Returns the list reference itself, so script-side changes to its items also change
            // the list the CLR code sees.
            return Tiny.Gamelogic.HelperData.RedPotTenantList;
        }

        static StackObject* CopyToStack_RedPotTenantList_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Gamelogic.HelperData.RedPotTenantList;
            // PushObject places the list reference in the __ret slot and returns the next slot.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_RedPotTenantList_0(ref object o, object v)
        {
            // A direct cast: a null v sets the field to null, and any other type throws.
            Tiny.Gamelogic.HelperData.RedPotTenantList = (System.Collections.Generic.List<System.Int32>)v;
        }

        static StackObject* AssignFromStack_RedPotTenantList_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack value passes through CheckCLRTypes for List<int> before the cast, then
            // replaces the whole list rather than copying into it.
            System.Collections.Generic.List<System.Int32> @RedPotTenantList = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            Tiny.Gamelogic.HelperData.RedPotTenantList = @RedPotTenantList;
            return ptr_of_this_method;
        }



    }
}
