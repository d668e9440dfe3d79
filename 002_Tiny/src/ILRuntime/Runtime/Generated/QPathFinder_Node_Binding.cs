/*
 * Lets interpreted code read the Position of a QPathFinder.Node as a Vector3 without reflection.
 * Register sends the compiled getter to get_Position_0, which resolves the node from the stack and
 * reads Position. It then writes the vector back in one of two ways. If a Vector3 value binder has
 * been set up in CLRBindings, the struct is written through it. Otherwise the vector is boxed and
 * pushed as an object.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Generated;

namespace ILRuntime.Runtime.Generated
{
    unsafe class QPathFinder_Node_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::QPathFinder.Node);
            args = new Type[]{};
            method = type.GetMethod("get_Position", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Position_0);
        }


        static StackObject* get_Position_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            // Same slot as __ret, so the receiver is overwritten by the returned vector.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::QPathFinder.Node instance_of_this_method = (global::QPathFinder.Node)typeof(global::QPathFinder.Node).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.Position;

            // The binder path writes the Vector3 by value into __ret and the following stack
            // space, so the struct is never boxed.
            if (!(Generated.CLRBindings.s_UnityEngine_Vector3_Binding_Binder is null))
            {
                Generated.CLRBindings.s_UnityEngine_Vector3_Binding_Binder.PushValue(ref result_of_this_method, __intp, __ret, __mStack);
                return __ret + 1;
            }

            // Fallback when no binder exists: PushObject boxes the struct and keeps it on the
            // managed stack.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
