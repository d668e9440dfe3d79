/*
 * Redirects script calls to Tiny.ModuleUnlockManager.IsModuleUnlock so they run the compiled
 * method. The handler pops a bool, a ModuleType and the instance, calls the method, and writes the
 * bool result over the instance slot. The result takes the form of an Integer slot holding 1 or 0,
 * and the stack ends one slot higher than that base.
 */
using System;
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;


namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_ModuleUnlockManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {

            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;


            Type type = typeof(global::Tiny.ModuleUnlockManager);

            System.Reflection.MethodBase method;
            Type[] args;
            type = typeof(global::Tiny.ModuleUnlockManager);

            // The overload is matched on ModuleType followed by bool, in that order.
            args = new Type[] { typeof(global::Tiny.ModuleType), typeof(System.Boolean) };
            method = type.GetMethod("IsModuleUnlock", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, IsModuleUnlock_0);


        }


        static StackObject* IsModuleUnlock_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Three slots are in use, and their base is the instance slot, which will receive the
            // result.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A bool is stored inline as an int, and only the value 1 counts as true; any other
            // stored value gives false.
            System.Boolean checkResource = ptr_of_this_method->Value == 1;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // The enum is read through ToObject and CheckCLRTypes rather than inline, so its slot
            // is freed after the read.
            global::Tiny.ModuleType moduleType = (global::Tiny.ModuleType)typeof(global::Tiny.ModuleType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            global::Tiny.ModuleUnlockManager instance_of_this_method = (global::Tiny.ModuleUnlockManager)typeof(global::Tiny.ModuleUnlockManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.IsModuleUnlock(moduleType, checkResource);

            // The result overwrites the instance slot, which was already freed, and true becomes 1
            // while false becomes 0.
            ptr_of_this_method = __ret;
            ptr_of_this_method->ObjectType = ObjectTypes.Integer;
            ptr_of_this_method->Value = result_of_this_method ? 1 : 0;
            // Returning the slot after the result leaves exactly one value on the stack: three
            // slots in, one out.
            return ptr_of_this_method + 1;
        }
    }
}
