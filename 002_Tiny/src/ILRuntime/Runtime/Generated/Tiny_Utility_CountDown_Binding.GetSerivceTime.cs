/*
 * Bridge that lets interpreted code call CountDown.GetSerivceTime with an int and get its float
 * result back on the interpreter stack.
 */
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Tiny.Utility;

namespace ILRuntime.Runtime.Generated
{
    internal partial class Tiny_Utility_CountDown_Binding
    {
        private static unsafe StackObject* GetSerivceTime_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var appDomain = __intp.AppDomain;
            // The instance is two slots down, under tenantId. The result is written over it, so
            // two slots become one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int tenantId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            CountDown instance_of_this_method = (CountDown)typeof(CountDown).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, appDomain, __mStack));
            // The instance slot refers to a managed object and is freed once read; the int slot
            // above it holds its value inline.
            __intp.Free(ptr_of_this_method);

            float result_of_this_method = instance_of_this_method.GetSerivceTime(tenantId);

            __ret->ObjectType = ObjectTypes.Float;
            *(float*)&__ret->Value = result_of_this_method;
            return __ret + 1;
        }
    }
}
