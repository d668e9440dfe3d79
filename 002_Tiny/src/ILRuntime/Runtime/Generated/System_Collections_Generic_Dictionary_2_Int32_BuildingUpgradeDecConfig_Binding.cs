/*
 * Redirects the Values getter of Dictionary<int, BuildingUpgradeDecConfig> to a stack-level
 * function so interpreted code can obtain the collection of records. Register must run on the
 * AppDomain before that getter is called from interpreted code.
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
    unsafe class System_Collections_Generic_Dictionary_2_Int32_BuildingUpgradeDecConfig_Binding
    {
        public static void Register(AppDomain app)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] parameterTypes;
            Type type = typeof(Dictionary<int, BuildingUpgradeDecConfig>);
            parameterTypes = new Type[] { };
            method = type.GetMethod("get_Values", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, get_Values_0);
        }

        /// <summary>
        /// The dictionary is the single argument at esp minus 1. Its slot is released and then
        /// reused for the returned collection.
        /// </summary>
        static StackObject* get_Values_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            var dictionary = (Dictionary<int, BuildingUpgradeDecConfig>)typeof(Dictionary<int, BuildingUpgradeDecConfig>).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);

            // The collection is a live view of the dictionary's values, so later additions or
            // removals show through it.
            Dictionary<int, BuildingUpgradeDecConfig>.ValueCollection result = dictionary.Values;
            return ILIntepreter.PushObject(ret, __mStack, result, false);
        }
    }
}
