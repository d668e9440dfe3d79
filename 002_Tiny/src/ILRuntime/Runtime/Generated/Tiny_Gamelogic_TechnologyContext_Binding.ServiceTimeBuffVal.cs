/*
 * Bridge that lets interpreted code call TechnologyContext.ServiceTimeBuffVal. It reads the four
 * arguments and the instance from the interpreter stack, makes the call and leaves the float
 * result on the stack.
 */
using System;
using System.Collections.Generic;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Tiny_Gamelogic_TechnologyContext_Binding
    {
        static StackObject* ServiceTimeBuffVal_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The instance sits five slots down, under the four arguments. The result overwrites
            // it, so the call's five slots shrink to one.
            StackObject* __ret = ILIntepreter.Minus(__esp, 5);

            // Arguments come off in reverse order: the last one, childId, is on top, and the
            // first, val, is four slots down.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @childId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Gamelogic.BuffEffectType @type = (global::Tiny.Gamelogic.BuffEffectType)typeof(global::Tiny.Gamelogic.BuffEffectType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Enum and object slots refer to entries in the managed-object list, so each is freed
            // after it is read. The int and float slots hold their value inline and need no
            // freeing.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            global::Tiny.Gamelogic.BuffTarget @target = (global::Tiny.Gamelogic.BuffTarget)typeof(global::Tiny.Gamelogic.BuffTarget).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            System.Single @val = *(float*)&ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 5);
            global::Tiny.Gamelogic.TechnologyContext instance_of_this_method = (global::Tiny.Gamelogic.TechnologyContext)typeof(global::Tiny.Gamelogic.TechnologyContext).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ServiceTimeBuffVal(@val, @target, @type, @childId);

            __ret->ObjectType = ObjectTypes.Float;
            *(float*)&__ret->Value = result_of_this_method;
            return __ret + 1;
        }
    }
}
