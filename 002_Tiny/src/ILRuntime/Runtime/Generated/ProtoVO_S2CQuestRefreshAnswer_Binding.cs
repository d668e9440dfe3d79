/*
 * Gives script code direct native access to two reference-valued properties of
 * S2CQuestRefreshAnswer, resultData and quest. Register binds each compiled getter to its own
 * handler. Each handler turns the receiver on the interpreter stack back into the CLR message,
 * reads one property and pushes the result as an object. The handlers share no state and can be
 * called in any order.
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
    unsafe class ProtoVO_S2CQuestRefreshAnswer_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to members declared on S2CQuestRefreshAnswer itself,
            // so an inherited getter would not be found here.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::ProtoVO.S2CQuestRefreshAnswer);
            args = new Type[]{};
            method = type.GetMethod("get_resultData", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_resultData_0);
            args = new Type[]{};
            method = type.GetMethod("get_quest", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_quest_1);
        }


        static StackObject* get_resultData_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            // CheckCLRTypes adapts the value read from the stack to the CLR type before the cast.
            // The cast throws if the receiver is of some other type.
            global::ProtoVO.S2CQuestRefreshAnswer instance_of_this_method = (global::ProtoVO.S2CQuestRefreshAnswer)typeof(global::ProtoVO.S2CQuestRefreshAnswer).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The receiver's slot can be freed here because the instance now lives in a local, and
            // the same slot then takes the return value.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.resultData;

            // A reference result is kept on the managed stack __mStack and the slot refers to it,
            // because the unmanaged slot cannot hold an object reference.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_quest_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.S2CQuestRefreshAnswer instance_of_this_method = (global::ProtoVO.S2CQuestRefreshAnswer)typeof(global::ProtoVO.S2CQuestRefreshAnswer).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Same steps as get_resultData_0, differing only in the property read.
            var result_of_this_method = instance_of_this_method.quest;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
