/*
 * Binds the static field TaskSignal.UpdateDevelopTaskSignal, a StrangeIoC Signal carrying a
 * DevelopTaskType and an int, so that interpreted code can read and replace it without reflection.
 * Register looks the field up and attaches a boxed getter/setter pair and a pair that copies to or
 * assigns from the interpreter stack. All four handlers ignore the instance argument o because the
 * field is static.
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
    unsafe class Tiny_Gamelogic_TaskSignal_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(global::Tiny.Gamelogic.TaskSignal);

            // Static is among the flags, which is what lets this static field be found.
            field = type.GetField("UpdateDevelopTaskSignal", flag);
            app.RegisterCLRFieldGetter(field, get_UpdateDevelopTaskSignal_0);
            app.RegisterCLRFieldSetter(field, set_UpdateDevelopTaskSignal_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_UpdateDevelopTaskSignal_0, AssignFromStack_UpdateDevelopTaskSignal_0);


        }

        static object get_UpdateDevelopTaskSignal_0(ref object o)
        {
            return global::Tiny.Gamelogic.TaskSignal.UpdateDevelopTaskSignal;
        }

        static StackObject* CopyToStack_UpdateDevelopTaskSignal_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.TaskSignal.UpdateDevelopTaskSignal;

            // The signal is a reference, so it is pushed as an object through __mStack instead of
            // being written into the slot's Value.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_UpdateDevelopTaskSignal_0(ref object o, object v)
        {
            // A direct cast, so a v of another type throws InvalidCastException.
            global::Tiny.Gamelogic.TaskSignal.UpdateDevelopTaskSignal = (strange.extensions.signal.impl.Signal<global::Tiny.Gamelogic.DevelopTaskType, System.Int32>)v;
        }

        static StackObject* AssignFromStack_UpdateDevelopTaskSignal_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes converts the stack object to the signal type before the cast. The slot
            // is not freed, and the same pointer is returned.
            global::Tiny.Gamelogic.TaskSignal.UpdateDevelopTaskSignal = (strange.extensions.signal.impl.Signal<global::Tiny.Gamelogic.DevelopTaskType, System.Int32>)typeof(strange.extensions.signal.impl.Signal<global::Tiny.Gamelogic.DevelopTaskType, System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            return ptr_of_this_method;
        }
    }
}
