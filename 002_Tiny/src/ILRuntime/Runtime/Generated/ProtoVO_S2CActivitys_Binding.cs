/*
 * Lets interpreted script code read the activityInfos property of S2CActivitys through a direct
 * native call instead of a reflective invoke. Register looks up the compiled getter once and tells
 * the AppDomain to send every interpreted call of it to get_activityInfos_0. That handler takes
 * the message off the interpreter stack and pushes the property's value in its place. Register has
 * to run on the AppDomain before the redirection takes effect.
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
    unsafe class ProtoVO_S2CActivitys_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::ProtoVO.S2CActivitys);
            args = new Type[]{};
            method = type.GetMethod("get_activityInfos", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_activityInfos_0);
        }


        static StackObject* get_activityInfos_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            // The result reuses the slot that held the receiver, so the call pops one value and
            // pushes one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.S2CActivitys instance_of_this_method = (global::ProtoVO.S2CActivitys)typeof(global::ProtoVO.S2CActivitys).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.activityInfos;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
