/*
 * Exposes the single static field onClickTenant of Tiny.Battle.BattlesSignal, a Signal<int>, to
 * interpreted code. It uses the same four-method pattern as the BattleServerSignal bindings: an
 * object getter and setter, plus CopyToStack and AssignFromStack working on interpreter stack
 * slots. The field is static, so the o argument is never read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Battle_BattlesSignal_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(Tiny.Battle.BattlesSignal);
            FieldInfo field;
            // Returns null if BattlesSignal declares no public field named exactly onClickTenant.
            field = type.GetField("onClickTenant", flag);
            app.RegisterCLRFieldGetter(field, get_onClickTenant_0);
            app.RegisterCLRFieldSetter(field, set_onClickTenant_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_onClickTenant_0, AssignFromStack_onClickTenant_0);


        }



        static object get_onClickTenant_0(ref object o)
        {
            return Tiny.Battle.BattlesSignal.onClickTenant;
        }
        static StackObject* CopyToStack_onClickTenant_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattlesSignal.onClickTenant;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_onClickTenant_0(ref object o, object v)
        {
            Tiny.Battle.BattlesSignal.onClickTenant = (strange.extensions.signal.impl.Signal<System.Int32>)v;
        }
        /// <summary>
        /// Converts the stack value through the AppDomain and CheckCLRTypes before casting it to
        /// Signal&lt;int&gt;. It returns ptr_of_this_method unchanged, leaving stack cleanup to the
        /// caller.
        /// </summary>
        static StackObject* AssignFromStack_onClickTenant_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Tiny.Battle.BattlesSignal.onClickTenant = (strange.extensions.signal.impl.Signal<System.Int32>)typeof(strange.extensions.signal.impl.Signal<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
