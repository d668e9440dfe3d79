/*
 * Lets interpreted scripts call three methods of Tiny.Battle.Tenant2D, each taking one Int32,
 * directly rather than through reflection. Register finds each method by name and exact parameter
 * list and maps it to a static handler. When a script makes that call, the interpreter runs the
 * handler: it pops the int and then the target instance off the script stack, calls the compiled
 * method, and writes the result into the slot the instance occupied. Register must run on the
 * AppDomain before scripts make these calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Battle_Tenant2D_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to members declared on Tenant2D itself, so an
            // inherited method of the same name is not bound here; each Type[] below picks the
            // overload with exactly one Int32 parameter.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::Tiny.Battle.Tenant2D);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("GetNodeWithKeyFromTotal", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetNodeWithKeyFromTotal_0);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("WalkToFromTotal", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, WalkToFromTotal_1);
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("MoveToService", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, MoveToService_2);
        }


        static StackObject* GetNodeWithKeyFromTotal_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Arguments sit on the stack in call order with the instance first, so with one
            // argument the instance is two slots below the top; the result overwrites that slot,
            // and the two-entry frame collapses to the single result.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 is held inline in the slot's Value, so it is read directly and its slot
            // needs no Free, unlike the object slot below.
            System.Int32 @total = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Battle.Tenant2D instance_of_this_method = (global::Tiny.Battle.Tenant2D)typeof(global::Tiny.Battle.Tenant2D).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Free releases the managed-stack entry that the instance slot referenced; the
            // instance is already held in a local, so the call below still has it.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetNodeWithKeyFromTotal(@total);

            // No adaptor unwrapping is done here, unlike the BuildManager bindings, so whatever
            // the method returns is pushed as is.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* WalkToFromTotal_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Same pop order as GetNodeWithKeyFromTotal_0: the argument is on top and the instance
            // is beneath it.
            System.Int32 @total = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Battle.Tenant2D instance_of_this_method = (global::Tiny.Battle.Tenant2D)typeof(global::Tiny.Battle.Tenant2D).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.WalkToFromTotal(@total);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* MoveToService_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Same pop order as the other two handlers: the int is read from the top slot, then
            // the instance from the slot below.
            System.Int32 @total = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Battle.Tenant2D instance_of_this_method = (global::Tiny.Battle.Tenant2D)typeof(global::Tiny.Battle.Tenant2D).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.MoveToService(@total);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
