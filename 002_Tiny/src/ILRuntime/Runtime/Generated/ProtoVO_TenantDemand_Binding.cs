/*
 * Gives script code native access to four properties of TenantDemand. The demands property is a
 * reference value and is pushed onto the managed stack. The tenantId, tenantConfId and
 * belongsBuilding properties are integer values and are written inline into the stack slot.
 * Register runs one name lookup and one redirection per getter, and afterwards each interpreted
 * call goes straight to its handler. Every handler replaces the single receiver argument with the
 * property value, so the interpreter's stack depth is the same before and after the call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class ProtoVO_TenantDemand_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::ProtoVO.TenantDemand);
            // Each lookup needs a fresh empty argument list so that only the parameterless getter
            // matches.
            args = new Type[]{};
            method = type.GetMethod("get_demands", flag, null, args, null);
            // Each getter's MethodBase is tied to its own handler, so the four redirections are
            // independent of one another.
            app.RegisterCLRMethodRedirection(method, get_demands_0);
            args = new Type[]{};
            method = type.GetMethod("get_tenantId", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_tenantId_1);
            args = new Type[]{};
            method = type.GetMethod("get_tenantConfId", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_tenantConfId_2);
            args = new Type[]{};
            method = type.GetMethod("get_belongsBuilding", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_belongsBuilding_3);
        }


        /// <summary>
        /// The only handler in this class whose result is an object, so it returns through
        /// PushObject instead of writing Value.
        /// </summary>
        static StackObject* get_demands_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            // The stack value is converted to the CLR type and cast. A receiver of the wrong type
            // makes the cast throw before any property is read.
            global::ProtoVO.TenantDemand instance_of_this_method = (global::ProtoVO.TenantDemand)typeof(global::ProtoVO.TenantDemand).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is released once the instance is held in a local, because the result is
            // about to be written into it.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.demands;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_tenantId_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.TenantDemand instance_of_this_method = (global::ProtoVO.TenantDemand)typeof(global::ProtoVO.TenantDemand).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.tenantId;

            // The integer result is stored directly in the freed slot, tagged Integer, with no
            // allocation on __mStack.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static StackObject* get_tenantConfId_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.TenantDemand instance_of_this_method = (global::ProtoVO.TenantDemand)typeof(global::ProtoVO.TenantDemand).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.tenantConfId;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            // Returning one past __ret leaves the result as the new top of the interpreter stack.
            return __ret + 1;
        }

        static StackObject* get_belongsBuilding_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.TenantDemand instance_of_this_method = (global::ProtoVO.TenantDemand)typeof(global::ProtoVO.TenantDemand).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // belongsBuilding is read and stored the same way as the other two integer getters.
            var result_of_this_method = instance_of_this_method.belongsBuilding;

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }


    }
}
