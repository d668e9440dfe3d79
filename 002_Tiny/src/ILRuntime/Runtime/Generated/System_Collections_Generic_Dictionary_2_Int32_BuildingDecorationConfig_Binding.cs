/*
 * Redirects the int-keyed indexer getter and the Values getter of Dictionary<int,
 * BuildingDecorationConfig>, so interpreted code calls them through stack-level functions.
 * Register installs both mappings on the AppDomain. Each function reads its arguments, calls the
 * real dictionary member and pushes the result where the first argument was.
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
    unsafe class System_Collections_Generic_Dictionary_2_Int32_BuildingDecorationConfig_Binding
    {
        public static void Register(AppDomain app)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] parameterTypes;
            Type type = typeof(Dictionary<int, BuildingDecorationConfig>);
            parameterTypes = new Type[] { typeof(int) };
            method = type.GetMethod("get_Item", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, get_Item_0);
            parameterTypes = new Type[] { };
            method = type.GetMethod("get_Values", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, get_Values_1);
        }

        /// <summary>
        /// Indexer getter. Arguments sit below esp in call order: the dictionary at esp minus 2 and
        /// the key at esp minus 1, so ret is the dictionary's slot.
        /// </summary>
        static StackObject* get_Item_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 2);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            // The key is a primitive int held directly in the slot's Value, so no managed-stack
            // lookup is needed.
            int key = ptr->Value;

            ptr = ILIntepreter.Minus(__esp, 2);
            var dictionary = (Dictionary<int, BuildingDecorationConfig>)typeof(Dictionary<int, BuildingDecorationConfig>).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            // The dictionary slot is released once the object has been read out of it.
            __intp.Free(ptr);

            // A key not in the dictionary makes the indexer throw KeyNotFoundException, which
            // leaves this function without pushing a result.
            BuildingDecorationConfig result = dictionary[key];
            return ILIntepreter.PushObject(ret, __mStack, result, false);
        }

        /// <summary>
        /// Values getter. The dictionary is the only argument, at esp minus 1, and the returned
        /// collection replaces it in that slot.
        /// </summary>
        static StackObject* get_Values_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* ret = ILIntepreter.Minus(__esp, 1);

            StackObject* ptr = ILIntepreter.Minus(__esp, 1);
            var dictionary = (Dictionary<int, BuildingDecorationConfig>)typeof(Dictionary<int, BuildingDecorationConfig>).CheckCLRTypes(StackObject.ToObject(ptr, domain, __mStack));
            __intp.Free(ptr);

            // The collection is a view over the dictionary, not a snapshot, so later changes to
            // the dictionary show through it.
            Dictionary<int, BuildingDecorationConfig>.ValueCollection result = dictionary.Values;
            return ILIntepreter.PushObject(ret, __mStack, result, false);
        }
    }
}
