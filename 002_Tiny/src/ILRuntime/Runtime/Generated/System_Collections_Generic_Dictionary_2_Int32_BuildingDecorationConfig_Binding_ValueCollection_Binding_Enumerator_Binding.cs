/*
 * Lets interpreted code step through the values of a Dictionary<int, BuildingDecorationConfig>
 * using the enumerator produced by the GetEnumerator redirect for the same collection. Current and
 * MoveNext are mapped to stack-level functions, and a factory for a default enumerator is
 * registered alongside them. Both functions copy the enumerator out of the 'this' slot, call the
 * real member and pass the copy to WriteBackInstance, so the stored enumerator keeps its position
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Tiny.Config;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    unsafe class System_Collections_Generic_Dictionary_2_Int32_BuildingDecorationConfig_Binding_ValueCollection_Binding_Enumerator_Binding
    {
        /// <summary>
        /// Register must run on the AppDomain before interpreted code calls either member; both
        /// lookups ask for the parameterless overload declared on the enumerator type.
        /// </summary>
        public static void Register(AppDomain app)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] parameterTypes;
            Type type = typeof(Dictionary<int, BuildingDecorationConfig>.ValueCollection.Enumerator);
            parameterTypes = new Type[] { };
            method = type.GetMethod("get_Current", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, get_Current_0);
            parameterTypes = new Type[] { };
            method = type.GetMethod("MoveNext", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, MoveNext_1);

            app.RegisterCLRCreateDefaultInstance(type, () => new Dictionary<int, BuildingDecorationConfig>.ValueCollection.Enumerator());
        }

        /// <summary>
        /// Writes the enumerator copy back to the location the 'this' slot refers to. Because the
        /// enumerator is a struct, skipping this would leave the stored one unadvanced after
        /// MoveNext and a loop over it would never end.
        /// </summary>
        static void WriteBackInstance(AppDomain domain, StackObject* ptrOfThis, IList<object> managedStack, ref Dictionary<int, BuildingDecorationConfig>.ValueCollection.Enumerator instance)
        {
            // Follows a by-reference slot to its target so the switch sees the real location kind.
            ptrOfThis = ILIntepreter.GetObjectAndResolveReference(ptrOfThis);
            switch (ptrOfThis->ObjectType)
            {
                // Plain object slot: Value is the managed-stack index that receives the copy.
                case ObjectTypes.Object:
                    managedStack[ptrOfThis->Value] = instance;
                    break;
                // Field of an object: Value finds the owner on the managed stack and ValueLow
                // names the field index. Interpreted instances use their indexer, CLR objects go
                // through their CLRType.
                case ObjectTypes.FieldReference:
                    {
                        object owner = managedStack[ptrOfThis->Value];
                        if (owner is ILTypeInstance)
                        {
                            ((ILTypeInstance)owner)[ptrOfThis->ValueLow] = instance;
                        }
                        else
                        {
                            CLRType ownerType = domain.GetType(owner.GetType()) as CLRType;
                            ownerType.SetFieldValue(ptrOfThis->ValueLow, ref owner, instance, false);
                        }
                    }
                    break;
                // Static field: Value is the type id and ValueLow the field index; interpreted and
                // CLR types are written by separate routes.
                case ObjectTypes.StaticFieldReference:
                    {
                        IType staticType = domain.GetType(ptrOfThis->Value);
                        if (staticType is ILType)
                        {
                            ((ILType)staticType).StaticInstance[ptrOfThis->ValueLow] = instance;
                        }
                        else
                        {
                            ((CLRType)staticType).SetStaticFieldValue(ptrOfThis->ValueLow, instance);
                        }
                    }
                    break;
                // Array element: Value finds the array on the managed stack and ValueLow is the
                // index. Any other slot kind matches no case and nothing is written.
                case ObjectTypes.ArrayReference:
                    {
                        var array = managedStack[ptrOfThis->Value] as Dictionary<int, BuildingDecorationConfig>.ValueCollection.Enumerator[];
                        array[ptrOfThis->ValueLow] = instance;
                    }
                    break;
            }
        }

        /// <summary>
        /// Current getter. 'this' is the only argument, at esp minus 1, and the returned config
        /// overwrites that same slot.
        /// </summary>
        static StackObject* get_Current_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            ptr = ILIntepreter.GetObjectAndResolveReference(ptr);
            // Unboxing gives a separate copy of the struct, so changes made through it are lost
            // unless written back.
            var enumerator = (Dictionary<int, BuildingDecorationConfig>.ValueCollection.Enumerator)typeof(Dictionary<int, BuildingDecorationConfig>.ValueCollection.Enumerator).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));

            BuildingDecorationConfig result = enumerator.Current;

            // Recomputed from esp because ptr was replaced by the resolved reference above.
            ptr = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(domain, ptr, __mStack, ref enumerator);

            // Releases the argument slot before the result is pushed into it.
            __intp.Free(ptr);
            return ILIntepreter.PushObject(ret, __mStack, result, false);
        }

        /// <summary>
        /// MoveNext redirect with the same layout; this is the call that changes the enumerator, so
        /// the write-back here carries its new position.
        /// </summary>
        static StackObject* MoveNext_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            ptr = ILIntepreter.GetObjectAndResolveReference(ptr);
            var enumerator = (Dictionary<int, BuildingDecorationConfig>.ValueCollection.Enumerator)typeof(Dictionary<int, BuildingDecorationConfig>.ValueCollection.Enumerator).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));

            bool result = enumerator.MoveNext();

            ptr = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(domain, ptr, __mStack, ref enumerator);

            __intp.Free(ptr);
            // The bool is pushed as an interpreter integer, 1 for true, 0 for false, and the stack
            // top moves one slot past it.
            ret->ObjectType = ObjectTypes.Integer;
            ret->Value = result ? 1 : 0;
            return ret + 1;
        }
    }
}
