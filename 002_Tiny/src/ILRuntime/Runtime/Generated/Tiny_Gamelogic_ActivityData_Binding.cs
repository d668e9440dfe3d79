/*
 * Exposes the activityTipList field of ActivityData, a List<TenantActivityTip>, to the
 * interpreter. Register installs a boxed getter and setter and a stack copy/assign pair for it.
 * The list moves as one object reference: reading pushes it into __mStack, and writing replaces
 * the reference held in the field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Gamelogic_ActivityData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            FieldInfo field;

            // DeclaredOnly means only a field declared on ActivityData itself is found.
            field = typeof(global::Tiny.Gamelogic.ActivityData).GetField("activityTipList", flag);
            app.RegisterCLRFieldGetter(field, get_activityTipList_0);
            app.RegisterCLRFieldSetter(field, set_activityTipList_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_activityTipList_0, AssignFromStack_activityTipList_0);

        }



        static object get_activityTipList_0(ref object o)
        {
            return ((global::Tiny.Gamelogic.ActivityData)o).activityTipList;
        }

        /// <summary>
        /// Pushes the list reference itself, so item changes the script makes are seen through the
        /// same list object the field holds.
        /// </summary>
        static StackObject* CopyToStack_activityTipList_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.ActivityData)o).activityTipList;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v clears the field; an object of any other type throws InvalidCastException.
        /// </summary>
        static void set_activityTipList_0(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.ActivityData)o).activityTipList = (System.Collections.Generic.List<Tiny.Gamelogic.TenantActivityTip>)v;
        }

        static StackObject* AssignFromStack_activityTipList_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes converts the stack object to the CLR list type before it replaces the
            // field's reference.
            System.Collections.Generic.List<Tiny.Gamelogic.TenantActivityTip> @activityTipList = (System.Collections.Generic.List<Tiny.Gamelogic.TenantActivityTip>)typeof(System.Collections.Generic.List<Tiny.Gamelogic.TenantActivityTip>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Gamelogic.ActivityData)o).activityTipList = @activityTipList;
            return ptr_of_this_method;
        }


    }
}
