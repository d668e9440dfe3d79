/*
 * Connects the interpreter to the compiled Tiny.Gamelogic.TaskData class so that script code
 * touching it runs these static handlers instead of going through reflection. Register must run
 * against the AppDomain before scripts use the type. It looks up the byte[] progress setter, the
 * three int fields time, id and typeId, and the parameterless constructor, then maps each to a
 * handler here. Method handlers read their arguments off the interpreter stack below __esp and
 * write any result back in place. Each field gets two pairs of handlers: a boxed get/set pair, and
 * a pair that copies the field to or assigns it from a stack slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Gamelogic_TaskData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookups to members declared on TaskData itself, so inherited
            // members with the same names are not matched; GetMethod and GetField return null when
            // nothing matches.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Tiny.Gamelogic.TaskData);
            args = new Type[]{typeof(System.Byte[])};
            // Only the setter half of progress is redirected, matched by name and by its single
            // byte[] parameter.
            app.RegisterCLRMethodRedirection(type.GetMethod("set_progress", flag, null, args, null), set_progress_0);
            field = type.GetField("time", flag);
            app.RegisterCLRFieldGetter(field, get_time_0);
            app.RegisterCLRFieldSetter(field, set_time_0);
            // The same FieldInfo is used for the getter, the setter and the stack binding, so
            // every access path reaches the same field.
            app.RegisterCLRFieldBinding(field, CopyToStack_time_0, AssignFromStack_time_0);
            field = type.GetField("id", flag);
            app.RegisterCLRFieldGetter(field, get_id_1);
            app.RegisterCLRFieldSetter(field, set_id_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_id_1, AssignFromStack_id_1);
            field = type.GetField("typeId", flag);
            app.RegisterCLRFieldGetter(field, get_typeId_2);
            app.RegisterCLRFieldSetter(field, set_typeId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_typeId_2, AssignFromStack_typeId_2);


            // An empty argument array selects the parameterless constructor.
            args = new Type[]{};
            app.RegisterCLRMethodRedirection(type.GetConstructor(flag, null, args, null), Ctor_0);

        }


        /// <summary>
        /// Two slots are consumed, the instance at esp-2 and the value at esp-1. __ret points at
        /// esp-2, and because the setter returns nothing that pointer becomes the new top,
        /// shrinking the stack by two.
        /// </summary>
        static StackObject* set_progress_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The value is read first because it sits in the top slot. Its slot is freed after
            // conversion because an object slot can refer into __mStack.
            System.Byte[] @value = (System.Byte[])typeof(System.Byte[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // The instance lies below the argument and is converted and freed the same way.
            global::Tiny.Gamelogic.TaskData instance_of_this_method = (global::Tiny.Gamelogic.TaskData)typeof(global::Tiny.Gamelogic.TaskData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.progress = @value;

            return __ret;
        }

        static object get_time_0(ref object o)
        {
            return ((global::Tiny.Gamelogic.TaskData)o).time;
        }

        static StackObject* CopyToStack_time_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.TaskData)o).time;
            // An int field is written straight into the slot as an Integer, and the pointer one
            // past it marks a single pushed value.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_time_0(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.TaskData)o).time = (System.Int32)v;
        }

        static StackObject* AssignFromStack_time_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The int is taken from the slot's raw Value with no conversion and no Free, and the
            // pointer is returned unchanged.
            System.Int32 @time = ptr_of_this_method->Value;
            ((global::Tiny.Gamelogic.TaskData)o).time = @time;
            return ptr_of_this_method;
        }

        static object get_id_1(ref object o)
        {
            return ((global::Tiny.Gamelogic.TaskData)o).id;
        }

        static StackObject* CopyToStack_id_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.TaskData)o).id;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_id_1(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.TaskData)o).id = (System.Int32)v;
        }

        static StackObject* AssignFromStack_id_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @id = ptr_of_this_method->Value;
            ((global::Tiny.Gamelogic.TaskData)o).id = @id;
            return ptr_of_this_method;
        }

        static object get_typeId_2(ref object o)
        {
            return ((global::Tiny.Gamelogic.TaskData)o).typeId;
        }

        static StackObject* CopyToStack_typeId_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Gamelogic.TaskData)o).typeId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_typeId_2(ref object o, object v)
        {
            ((global::Tiny.Gamelogic.TaskData)o).typeId = (System.Int32)v;
        }

        static StackObject* AssignFromStack_typeId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @typeId = ptr_of_this_method->Value;
            ((global::Tiny.Gamelogic.TaskData)o).typeId = @typeId;
            return ptr_of_this_method;
        }


        /// <summary>
        /// With no arguments, Minus(__esp, 0) is __esp itself, so the new object lands on the
        /// current top and PushObject returns the slot after it.
        /// </summary>
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = new global::Tiny.Gamelogic.TaskData();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
