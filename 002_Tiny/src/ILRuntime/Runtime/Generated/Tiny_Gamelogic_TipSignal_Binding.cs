/*
 * Exposes two static signal fields of Tiny.Gamelogic.TipSignal to script code, both for reading
 * and for replacing. Because the fields are static, every accessor ignores its object argument and
 * works on the one shared value. Replacing a signal through the setter swaps the instance that all
 * compiled and script code sees from then on. The getter and setter pass boxed objects, and the
 * CopyToStack and AssignFromStack pair push or pop a slot on the interpreter stack.
 */
using System;
using System.Collections.Generic;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Gamelogic_TipSignal_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {

            // Static is included in the flags so the lookup can find these fields, even though no
            // instance is involved.
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;


            Type type = typeof(global::Tiny.Gamelogic.TipSignal);

            System.Reflection.FieldInfo field;
            // Each field is looked up by its exact name; the getter, setter and stack binding
            // registered after it all act on that one field.
            field = type.GetField("ConfirmDoubleSignal", flag);
            app.RegisterCLRFieldGetter(field, get_ConfirmDoubleSignal_0);
            app.RegisterCLRFieldSetter(field, set_ConfirmDoubleSignal_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_ConfirmDoubleSignal_0, AssignFromStack_ConfirmDoubleSignal_0);
            field = type.GetField("ShowResTipSignal", flag);
            app.RegisterCLRFieldGetter(field, get_ShowResTipSignal_1);
            app.RegisterCLRFieldSetter(field, set_ShowResTipSignal_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_ShowResTipSignal_1, AssignFromStack_ShowResTipSignal_1);


        }



        /// <summary>
        /// The o argument is required by the getter delegate but unused here, because the field
        /// belongs to the type rather than an instance.
        /// </summary>
        static object get_ConfirmDoubleSignal_0(ref object o)
        {
            return global::Tiny.Gamelogic.TipSignal.ConfirmDoubleSignal;
        }
        /// <summary>
        /// The signal is a reference, so PushObject places it in __mStack and points the slot at
        /// it; nothing is written inline.
        /// </summary>
        static StackObject* CopyToStack_ConfirmDoubleSignal_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.TipSignal.ConfirmDoubleSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_ConfirmDoubleSignal_0(ref object o, object v)
        {
            // Overwrites the shared static, so anything that looks up
            // TipSignal.ConfirmDoubleSignal after this sees the new signal.
            global::Tiny.Gamelogic.TipSignal.ConfirmDoubleSignal = (strange.extensions.signal.impl.Signal<global::Tiny.Gamelogic.ConfirmDoubleData>)v;
        }
        static StackObject* AssignFromStack_ConfirmDoubleSignal_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes prepares the popped object for the closed generic Signal type, and a
            // mismatched signal type fails at the cast.
            strange.extensions.signal.impl.Signal<global::Tiny.Gamelogic.ConfirmDoubleData> val_ConfirmDoubleSignal_0 = (strange.extensions.signal.impl.Signal<global::Tiny.Gamelogic.ConfirmDoubleData>)typeof(strange.extensions.signal.impl.Signal<global::Tiny.Gamelogic.ConfirmDoubleData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Tiny.Gamelogic.TipSignal.ConfirmDoubleSignal = val_ConfirmDoubleSignal_0;

            // The slot is returned as it is and not freed here.
            return ptr_of_this_method;
        }


        /// <summary>
        /// Same static pattern as ConfirmDoubleSignal, for the signal that carries two ints, an
        /// Action and a string.
        /// </summary>
        static object get_ShowResTipSignal_1(ref object o)
        {
            return global::Tiny.Gamelogic.TipSignal.ShowResTipSignal;
        }
        static StackObject* CopyToStack_ShowResTipSignal_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = global::Tiny.Gamelogic.TipSignal.ShowResTipSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_ShowResTipSignal_1(ref object o, object v)
        {
            // The cast names the type arguments with C# aliases and the stack version spells out
            // System types, but the two describe the same closed generic type.
            global::Tiny.Gamelogic.TipSignal.ShowResTipSignal = (strange.extensions.signal.impl.Signal<int, int, System.Action, string>)v;
        }
        static StackObject* AssignFromStack_ShowResTipSignal_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // A signal whose type arguments differ in number or order fails at this cast.
            strange.extensions.signal.impl.Signal<System.Int32, System.Int32, System.Action, System.String> val_ShowResTipSignal_0 = (strange.extensions.signal.impl.Signal<System.Int32, System.Int32, System.Action, System.String>)typeof(strange.extensions.signal.impl.Signal<System.Int32, System.Int32, System.Action, System.String>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::Tiny.Gamelogic.TipSignal.ShowResTipSignal = val_ShowResTipSignal_0;

            return ptr_of_this_method;
        }


    }
}
