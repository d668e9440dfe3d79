/*
 * Sends interpreted reads of S2CEnterActivity.activityConfId to a native handler. The handler
 * takes the message off the interpreter stack and writes the number straight into the slot it
 * freed. Register has to run on the AppDomain first; until then this handler is not reached.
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
    unsafe class ProtoVO_S2CEnterActivity_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::ProtoVO.S2CEnterActivity);
            args = new Type[]{};
            // Property getters compile to methods named get_ plus the property name, and the empty
            // argument array picks the parameterless one.
            method = type.GetMethod("get_activityConfId", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_activityConfId_0);
        }


        static StackObject* get_activityConfId_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.S2CEnterActivity instance_of_this_method = (global::ProtoVO.S2CEnterActivity)typeof(global::ProtoVO.S2CEnterActivity).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.activityConfId;

            // The value goes into the slot itself, tagged Integer, so it needs no boxing and no
            // managed-stack entry. Returning __ret + 1 makes it the new stack top.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }



    }
}
