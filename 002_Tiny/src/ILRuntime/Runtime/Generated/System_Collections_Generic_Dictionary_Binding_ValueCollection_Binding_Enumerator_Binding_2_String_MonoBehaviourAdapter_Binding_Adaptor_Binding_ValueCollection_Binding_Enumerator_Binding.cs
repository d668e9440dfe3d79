/*
 * Lets interpreted script code call Current and MoveNext on the enumerator over the values of a
 * Dictionary<string, MonoBehaviourAdapter.Adaptor> without reflection. Register binds each
 * parameterless member to a static redirect and supplies a factory for the struct's default value.
 * Each redirect reads the enumerator from the top interpreter stack slot and runs the real member
 * on an unboxed copy. It then passes that copy to WriteBackInstance so the new position is stored
 * where the enumerator came from, and finally writes the result into the slot the instance
 * occupied. All calls share the interpreter stack and the managed object list __mStack.
 */
namespace ILRuntime.Runtime.Generated
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using ILRuntime.CLR.Method;
    using ILRuntime.CLR.Utils;
    using ILRuntime.Runtime.Enviorment;
    using ILRuntime.Runtime.Intepreter;
    using ILRuntime.Runtime.Stack;

    unsafe class System_Collections_Generic_Dictionary_2_String_MonoBehaviourAdapter_Binding_Adaptor_Binding_ValueCollection_Binding_Enumerator_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // With an empty args array and DeclaredOnly, GetMethod picks only the parameterless
            // member declared on the enumerator type itself.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            System.Type[] args;
            Type type = typeof(System.Collections.Generic.Dictionary<System.String, global::MonoBehaviourAdapter.Adaptor>.ValueCollection.Enumerator);
            args = new Type[]{};
            app.RegisterCLRMethodRedirection(type.GetMethod("get_Current", flag, null, args, null), get_Current_0);
            args = new Type[]{};
            app.RegisterCLRMethodRedirection(type.GetMethod("MoveNext", flag, null, args, null), MoveNext_1);

            // Supplies the zeroed enumerator the interpreter uses when script code needs a default
            // value of this struct.
            app.RegisterCLRCreateDefaultInstance(type, () => new System.Collections.Generic.Dictionary<System.String, global::MonoBehaviourAdapter.Adaptor>.ValueCollection.Enumerator());
        }

        /// <summary>
        /// Each redirect works on an unboxed copy of the struct, so this stores the copy back into
        /// the location the slot refers to, chosen by ObjectType; any other ObjectType writes
        /// nothing.
        /// </summary>
        unsafe static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method, IList<object> __mStack, ref System.Collections.Generic.Dictionary<System.String, global::MonoBehaviourAdapter.Adaptor>.ValueCollection.Enumerator instance_of_this_method)
        {
            // Follows a reference slot to the slot that holds the value, so the switch sees the
            // real storage kind.
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);

            switch(ptr_of_this_method->ObjectType)
            {
                case ILRuntime.Runtime.Stack.ObjectTypes.Object:
                    {
                        __mStack[ptr_of_this_method->Value] = instance_of_this_method;
                    }
                    break;
                // Value indexes the owning object in __mStack and ValueLow names the field; script
                // objects are set through their indexer, CLR objects through their CLRType.
                case ILRuntime.Runtime.Stack.ObjectTypes.FieldReference:
                    {
                        var ___obj = __mStack[ptr_of_this_method->Value];
                        if(___obj is ILRuntime.Runtime.Intepreter.ILTypeInstance)
                        {
                            ((ILRuntime.Runtime.Intepreter.ILTypeInstance)___obj)[ptr_of_this_method->ValueLow] = instance_of_this_method;
                        }
                        else
                        {
                            var t = __domain.GetType(___obj.GetType()) as ILRuntime.CLR.TypeSystem.CLRType;
                            t.SetFieldValue(ptr_of_this_method->ValueLow, ref ___obj, instance_of_this_method);
                        }
                    }
                    break;
                // Here Value is a type id: script types keep statics in StaticInstance, CLR types
                // go through SetStaticFieldValue.
                case ILRuntime.Runtime.Stack.ObjectTypes.StaticFieldReference:
                    {
                        var t = __domain.GetType(ptr_of_this_method->Value);
                        if(t is ILRuntime.CLR.TypeSystem.ILType)
                        {
                            ((ILRuntime.CLR.TypeSystem.ILType)t).StaticInstance[ptr_of_this_method->ValueLow] = instance_of_this_method;
                        }
                        else
                        {
                            ((ILRuntime.CLR.TypeSystem.CLRType)t).SetStaticFieldValue(ptr_of_this_method->ValueLow, instance_of_this_method);
                        }
                    }
                    break;
                case ILRuntime.Runtime.Stack.ObjectTypes.ArrayReference:
                    {
                        var instance_of_arrayReference = __mStack[ptr_of_this_method->Value] as System.Collections.Generic.Dictionary<System.String, global::MonoBehaviourAdapter.Adaptor>.ValueCollection.Enumerator[];
                        instance_of_arrayReference[ptr_of_this_method->ValueLow] = instance_of_this_method;
                    }
                    break;
            }
        }


        /// <summary>
        /// The instance sits in the slot just below __esp and that same slot receives the result,
        /// so one slot is popped and one pushed.
        /// </summary>
        static StackObject* get_Current_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            var ptr_of_this_method_ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            var instance_of_this_method = (System.Collections.Generic.Dictionary<System.String, global::MonoBehaviourAdapter.Adaptor>.ValueCollection.Enumerator)typeof(System.Collections.Generic.Dictionary<System.String, global::MonoBehaviourAdapter.Adaptor>.ValueCollection.Enumerator).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            var result_of_this_method = instance_of_this_method.Current;
            // Reset to the unresolved argument slot, since the pointer above may now point to the
            // referenced slot; WriteBackInstance resolves again, and Free must release the slot
            // that was passed.
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);

            object obj_result_of_this_method = result_of_this_method;
            // If the current value is a cross-binding adaptor, its wrapped ILInstance is pushed,
            // so script code gets its own object instead of the CLR wrapper.
            if(obj_result_of_this_method is CrossBindingAdaptorType)
            {    
                return ILIntepreter.PushObject(ptr_of_this_method_ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            }
            return ILIntepreter.PushObject(ptr_of_this_method_ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// MoveNext advances only the copy, so the write-back below is what makes the stored
        /// enumerator move; without it the stored enumerator would never advance.
        /// </summary>
        static StackObject* MoveNext_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            var ptr_of_this_method_ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            var instance_of_this_method = (System.Collections.Generic.Dictionary<System.String, global::MonoBehaviourAdapter.Adaptor>.ValueCollection.Enumerator)typeof(System.Collections.Generic.Dictionary<System.String, global::MonoBehaviourAdapter.Adaptor>.ValueCollection.Enumerator).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            var result_of_this_method = instance_of_this_method.MoveNext();
            ptr_of_this_method = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method_ret->ObjectType = ObjectTypes.Integer;
            // A bool goes out as an Integer: true becomes 1 and false becomes 0; ret + 1 is the
            // new stack top just above the result.
            ptr_of_this_method_ret->Value = result_of_this_method ? 1 : 0;
            return ptr_of_this_method_ret + 1;
        }




    }
}
