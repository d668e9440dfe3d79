/*
 * Gives the interpreter direct access to the four fields of SkipConfigData: the integers
 * ModuleUnlockId and TypeId and the strings Par and SkipDec. Register must be called on the
 * AppDomain before interpreted code reads or writes them; it looks up each field and installs a
 * boxed getter and setter plus a stack copy/assign pair. The integer accessors move values through
 * the stack slot itself, while the string accessors go through __mStack and CheckCLRTypes. Every
 * accessor casts its object argument to SkipConfigData, so any other type throws
 * InvalidCastException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Config_SkipConfigData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // With DeclaredOnly, only fields declared on SkipConfigData itself are found; Instance
            // and Static are both allowed, so either kind of field matches.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            FieldInfo field;
            Type type = typeof(global::Tiny.Config.SkipConfigData);

            // The getter and setter serve boxed access, while the binding serves the interpreter's
            // direct field loads and stores; all three use the same FieldInfo.
            field = type.GetField("ModuleUnlockId", flag);
            app.RegisterCLRFieldGetter(field, get_ModuleUnlockId_0);
            app.RegisterCLRFieldSetter(field, set_ModuleUnlockId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_ModuleUnlockId_0, AssignFromStack_ModuleUnlockId_0);


            field = type.GetField("Par", flag);
            app.RegisterCLRFieldGetter(field, get_Par_1);
            app.RegisterCLRFieldSetter(field, set_Par_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Par_1, AssignFromStack_Par_1);


            field = type.GetField("SkipDec", flag);
            app.RegisterCLRFieldGetter(field, get_SkipDec_2);
            app.RegisterCLRFieldSetter(field, set_SkipDec_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_SkipDec_2, AssignFromStack_SkipDec_2);


            field = type.GetField("TypeId", flag);
            app.RegisterCLRFieldGetter(field, get_TypeId_3);
            app.RegisterCLRFieldSetter(field, set_TypeId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_TypeId_3, AssignFromStack_TypeId_3);

        }



        static object get_ModuleUnlockId_0(ref object o)
        {
            return ((global::Tiny.Config.SkipConfigData)o).ModuleUnlockId;
        }

        /// <summary>
        /// Writes ModuleUnlockId inline: a value of 12 leaves the slot tagged Integer with Value
        /// 12. Returning __ret + 1 marks one slot as used.
        /// </summary>
        static StackObject* CopyToStack_ModuleUnlockId_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.SkipConfigData)o).ModuleUnlockId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing straight to Int32 throws NullReferenceException for null and
        /// InvalidCastException for any other boxed type.
        /// </summary>
        static void set_ModuleUnlockId_0(ref object o, object v)
        {
            ((global::Tiny.Config.SkipConfigData)o).ModuleUnlockId = (System.Int32)v;
        }

        /// <summary>
        /// Takes the int from the slot's Value; there is no Free here because an integer slot holds
        /// no entry in __mStack.
        /// </summary>
        static StackObject* AssignFromStack_ModuleUnlockId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @ModuleUnlockId = ptr_of_this_method->Value;

            ((global::Tiny.Config.SkipConfigData)o).ModuleUnlockId = @ModuleUnlockId;
            return ptr_of_this_method;
        }

        static object get_Par_1(ref object o)
        {
            return ((global::Tiny.Config.SkipConfigData)o).Par;
        }

        /// <summary>
        /// Par is a string, so it is pushed as an object reference into __mStack rather than into
        /// Value.
        /// </summary>
        static StackObject* CopyToStack_Par_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.SkipConfigData)o).Par;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v leaves Par null; a non-string object throws InvalidCastException.
        /// </summary>
        static void set_Par_1(ref object o, object v)
        {
            ((global::Tiny.Config.SkipConfigData)o).Par = (System.String)v;
        }

        static StackObject* AssignFromStack_Par_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject fetches the slot's object from __mStack, then CheckCLRTypes converts it to
            // a CLR string before assignment.
            System.String @Par = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.SkipConfigData)o).Par = @Par;
            return ptr_of_this_method;
        }

        static object get_SkipDec_2(ref object o)
        {
            return ((global::Tiny.Config.SkipConfigData)o).SkipDec;
        }

        /// <summary>
        /// Same path as Par: PushObject stores SkipDec in __mStack and returns the next slot.
        /// </summary>
        static StackObject* CopyToStack_SkipDec_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.SkipConfigData)o).SkipDec;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_SkipDec_2(ref object o, object v)
        {
            ((global::Tiny.Config.SkipConfigData)o).SkipDec = (System.String)v;
        }

        /// <summary>
        /// Returns the slot pointer unchanged once SkipDec is assigned.
        /// </summary>
        static StackObject* AssignFromStack_SkipDec_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @SkipDec = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.SkipConfigData)o).SkipDec = @SkipDec;
            return ptr_of_this_method;
        }

        static object get_TypeId_3(ref object o)
        {
            return ((global::Tiny.Config.SkipConfigData)o).TypeId;
        }

        /// <summary>
        /// TypeId is written into the slot the same way as ModuleUnlockId, tagged Integer with the
        /// number in Value.
        /// </summary>
        static StackObject* CopyToStack_TypeId_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.SkipConfigData)o).TypeId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Has the same unboxing rule as ModuleUnlockId: null or a non-Int32 box throws.
        /// </summary>
        static void set_TypeId_3(ref object o, object v)
        {
            ((global::Tiny.Config.SkipConfigData)o).TypeId = (System.Int32)v;
        }

        /// <summary>
        /// Reads Value directly, trusting that the slot holds an integer.
        /// </summary>
        static StackObject* AssignFromStack_TypeId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @TypeId = ptr_of_this_method->Value;

            ((global::Tiny.Config.SkipConfigData)o).TypeId = @TypeId;
            return ptr_of_this_method;
        }


    }
}
