/*
 * Lets interpreted code read three integer-valued properties of ServiceData, namely lvId,
 * proficiency and serviceId, without reflection. Register resolves each compiled getter by name
 * and maps it to a handler in the AppDomain. Each handler follows the same steps: resolve the
 * receiver from the stack, free its slot, read the property, and write the number back into that
 * slot. No state is shared, and nothing is left on the managed stack, because the results are
 * stored inline.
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
    unsafe class ProtoVO_ServiceData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::ProtoVO.ServiceData);
            // args is set afresh before each lookup so that every GetMethod call asks for the
            // parameterless overload.
            args = new Type[]{};
            method = type.GetMethod("get_lvId", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_lvId_0);
            args = new Type[]{};
            method = type.GetMethod("get_proficiency", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_proficiency_1);
            args = new Type[]{};
            method = type.GetMethod("get_serviceId", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_serviceId_2);
        }


        static StackObject* get_lvId_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // With one argument on the stack, __esp points just past it, so both this pointer and
            // __ret address that argument's slot. Writing the result there and returning __ret + 1
            // gives back the same __esp: a net pop of one and push of one.
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.ServiceData instance_of_this_method = (global::ProtoVO.ServiceData)typeof(global::ProtoVO.ServiceData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.lvId;

            // The Integer tag tells the interpreter to read Value as a plain number rather than as
            // an index into __mStack.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static StackObject* get_proficiency_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.ServiceData instance_of_this_method = (global::ProtoVO.ServiceData)typeof(global::ProtoVO.ServiceData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.proficiency;

            __ret->ObjectType = ObjectTypes.Integer;
            // Value is an int field, so this assignment compiles only because proficiency converts
            // implicitly to int.
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static StackObject* get_serviceId_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method = __esp - 1;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);
            global::ProtoVO.ServiceData instance_of_this_method = (global::ProtoVO.ServiceData)typeof(global::ProtoVO.ServiceData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.serviceId;

            // serviceId is returned the same inline way as lvId and proficiency.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }


    }
}
