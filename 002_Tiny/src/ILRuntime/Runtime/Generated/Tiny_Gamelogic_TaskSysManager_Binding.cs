/*
 * Exposes two instance fields of TaskSysManager to the interpreter: questTask, holding one
 * TaskData, and taskAllList, a List of TaskData. Register finds both fields and, for each,
 * registers a boxed getter and setter plus a pair that copies the field onto the interpreter stack
 * or assigns it from a stack slot. Both fields hold references, so reads go through PushObject and
 * writes through ToObject and CheckCLRTypes. This differs from the int fields of the TaskData
 * binding, which use the slot's raw Value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Gamelogic_TaskSysManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Tiny.Gamelogic.TaskSysManager);

            // Fields are registered in order with suffixes 0 and 1. Each name must exist on
            // TaskSysManager itself, since DeclaredOnly excludes base classes.
            field = type.GetField("questTask", flag);
            app.RegisterCLRFieldGetter(field, get_questTask_0);
            app.RegisterCLRFieldSetter(field, set_questTask_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_questTask_0, AssignFromStack_questTask_0);
            field = type.GetField("taskAllList", flag);
            app.RegisterCLRFieldGetter(field, get_taskAllList_1);
            app.RegisterCLRFieldSetter(field, set_taskAllList_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_taskAllList_1, AssignFromStack_taskAllList_1);


        }

        static object get_questTask_0(ref object o)
        {
            return ((global::Tiny.Gamelogic.TaskSysManager)o).questTask;
        }

        static StackObject* CopyToStack_questTask_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.TaskSysManager)o).questTask;

            // PushObject stores the TaskData reference through __mStack and returns the next free
            // slot, so one value is pushed.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A direct cast: a v that is not a TaskData throws InvalidCastException, and no
        /// CheckCLRTypes conversion is applied, unlike the stack path.
        /// </summary>
        static void set_questTask_0(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.TaskSysManager)o).questTask = (global::Tiny.Gamelogic.TaskData)v;
        }

        static StackObject* AssignFromStack_questTask_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes turns the interpreter's object into the CLR TaskData before the cast.
            // The slot is not freed, and the pointer is returned as given.
            global::Tiny.Gamelogic.TaskData @questTask = (global::Tiny.Gamelogic.TaskData)typeof(global::Tiny.Gamelogic.TaskData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Gamelogic.TaskSysManager)o).questTask = @questTask;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the list reference itself, boxed as object for reflection-style callers.
        /// </summary>
        static object get_taskAllList_1(ref object o)
        {
            return ((global::Tiny.Gamelogic.TaskSysManager)o).taskAllList;
        }

        static StackObject* CopyToStack_taskAllList_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.TaskSysManager)o).taskAllList;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_taskAllList_1(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.TaskSysManager)o).taskAllList = (System.Collections.Generic.List<global::Tiny.Gamelogic.TaskData>)v;
        }

        static StackObject* AssignFromStack_taskAllList_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Replaces the whole list reference; the previously held list object is neither
            // cleared nor modified here.
            System.Collections.Generic.List<global::Tiny.Gamelogic.TaskData> @taskAllList = (System.Collections.Generic.List<global::Tiny.Gamelogic.TaskData>)typeof(System.Collections.Generic.List<global::Tiny.Gamelogic.TaskData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Gamelogic.TaskSysManager)o).taskAllList = @taskAllList;
            return ptr_of_this_method;
        }
    }
}
