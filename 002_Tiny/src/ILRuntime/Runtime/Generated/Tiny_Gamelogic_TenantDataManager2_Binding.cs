/*
 * Turns two script-side calls on Tiny.Gamelogic.TenantDataManager2 into direct calls on the
 * compiled instance. Register matches each method by its exact parameter types and stores a
 * redirection. When script code calls the method, the matching handler pops the arguments and then
 * the instance off the interpreter stack, last argument first. It then calls the method and leaves
 * the stack pointer where the instance used to sit, because both methods return nothing.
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
    unsafe class Tiny_Gamelogic_TenantDataManager2_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;


            Type type = typeof(global::Tiny.Gamelogic.TenantDataManager2);

            System.Reflection.MethodBase method;
            Type[] args;
            type = typeof(global::Tiny.Gamelogic.TenantDataManager2);

            // The parameter types must match the overload exactly in type and order, or GetMethod
            // finds nothing for this name.
            args = new Type[] { typeof(global::ProtoVO.TenantDemand), typeof(global::ProtoVO.DemandDetail), typeof(global::ProtoVO.DemandDetail) };
            method = type.GetMethod("OpenTenantNowDemand", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, OpenTenantNowDemand_0);
            args = new Type[] { typeof(System.Int32) };
            method = type.GetMethod("OpenTenantDemand", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, OpenTenantDemand_1);


        }


        /// <summary>
        /// The stack holds the instance at __esp minus 4 and the three arguments above it, in the
        /// order they are declared.
        /// </summary>
        static StackObject* OpenTenantNowDemand_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The base of the four slots becomes the new stack top, because a void call leaves no
            // result in them.
            StackObject* __ret = ILIntepreter.Minus(__esp, 4);

            // The last argument sits nearest the top, so demandAward is read first and
            // tenantDemand last.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.DemandDetail demandAward = (global::ProtoVO.DemandDetail)typeof(global::ProtoVO.DemandDetail).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Freeing each slot right after reading it releases any reference it held in __mStack.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::ProtoVO.DemandDetail demandCost = (global::ProtoVO.DemandDetail)typeof(global::ProtoVO.DemandDetail).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            global::ProtoVO.TenantDemand tenantDemand = (global::ProtoVO.TenantDemand)typeof(global::ProtoVO.TenantDemand).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            global::Tiny.Gamelogic.TenantDataManager2 instance_of_this_method = (global::Tiny.Gamelogic.TenantDataManager2)typeof(global::Tiny.Gamelogic.TenantDataManager2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The arguments are passed back in declared order, which reverses the order in which
            // they were popped.
            instance_of_this_method.OpenTenantNowDemand(tenantDemand, demandCost, demandAward);

            return __ret;
        }

        static StackObject* OpenTenantDemand_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two slots in use: the instance below and the int id above it.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int is read inline from the slot, so this slot needs no Free; only the reference
            // slot below it is released.
            System.Int32 id = (System.Int32)ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Gamelogic.TenantDataManager2 instance_of_this_method = (global::Tiny.Gamelogic.TenantDataManager2)typeof(global::Tiny.Gamelogic.TenantDataManager2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.OpenTenantDemand(id);

            return __ret;
        }
    }
}
