/*
 * Field accessors that let interpreted code read and write MoveInfo.totalTime through the
 * interpreter's stack slots.
 */
using System;
using System.Collections.Generic;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Tiny_Battle_MoveInfo_Binding
    {
        static StackObject* CopyToStack_totalTime_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((Tiny.Battle.MoveInfo)o).totalTime;
            // The float's bits go into the slot's Value word, and the slot is tagged Float so the
            // interpreter reads it back as one.
            __ret->ObjectType = ObjectTypes.Float;
            *(float*)&__ret->Value = result_of_this_method;
            // Returning one slot past the result marks one value as pushed.
            return __ret + 1;
        }

        static StackObject* AssignFromStack_totalTime_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            System.Single @totalTime = *(float*)&ptr_of_this_method->Value;
            ((Tiny.Battle.MoveInfo)o).totalTime = @totalTime;
            return ptr_of_this_method;
        }
    }
}
