/*
 * Routes script calls to Tiny.MessageManager.MillionaireMessage into the compiled method. The
 * handler pops the instance, calls it and leaves the stack top at that slot, since the method
 * takes and returns nothing.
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
    unsafe class Tiny_MessageManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {

            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;


            Type type = typeof(global::Tiny.MessageManager);

            System.Reflection.MethodBase method;
            Type[] args;
            type = typeof(global::Tiny.MessageManager);

            args = new Type[] { };
            // An empty parameter list selects the overload with no parameters.
            method = type.GetMethod("MillionaireMessage", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, MillionaireMessage_0);


        }


        /// <summary>
        /// Only the instance is on the stack, so it is both the one slot popped and the new top.
        /// </summary>
        static StackObject* MillionaireMessage_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.MessageManager instance_of_this_method = (global::Tiny.MessageManager)typeof(global::Tiny.MessageManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is released before the call, so the instance is reached only through the
            // local variable.
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.MillionaireMessage();

            // The freed slot becomes the stack top because no return value goes into it.
            return __ret;
        }
    }
}
