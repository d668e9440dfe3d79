/*
 * Redirects GetEnumerator on the value collection of Dictionary<int, BuildingDecorationConfig>. It
 * is the step between the dictionary's Values getter and the enumerator's MoveNext and Current
 * redirects. Register looks up the parameterless overload and maps it to GetEnumerator_0.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Tiny.Config;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    unsafe class System_Collections_Generic_Dictionary_2_Int32_BuildingDecorationConfig_Binding_ValueCollection_Binding
    {
        public static void Register(AppDomain app)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] parameterTypes;
            Type type = typeof(Dictionary<int, BuildingDecorationConfig>.ValueCollection);
            parameterTypes = new Type[] { };
            method = type.GetMethod("GetEnumerator", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, GetEnumerator_0);
        }

        /// <summary>
        /// Reads the collection from the single argument slot, releases that slot and pushes the
        /// new enumerator struct in its place.
        /// </summary>
        static StackObject* GetEnumerator_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            var values = (Dictionary<int, BuildingDecorationConfig>.ValueCollection)typeof(Dictionary<int, BuildingDecorationConfig>.ValueCollection).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);

            // The enumerator starts before the first value, so interpreted code has to call
            // MoveNext before reading Current.
            Dictionary<int, BuildingDecorationConfig>.ValueCollection.Enumerator result = values.GetEnumerator();
            return ILIntepreter.PushObject(ret, __mStack, result, false);
        }
    }
}
