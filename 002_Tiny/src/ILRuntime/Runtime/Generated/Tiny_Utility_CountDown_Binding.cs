/*
 * Exposes CountDown's instance methods and four of its fields to ILRuntime-interpreted code
 * through direct stack handlers instead of reflection. Register finds each compiled member by name
 * and signature and registers it with the AppDomain. Methods get a redirection. Fields get a
 * getter and setter pair for reflection-style access, plus a CopyToStack/AssignFromStack pair that
 * works on interpreter stack slots. Method handlers read arguments from the top of the stack down,
 * with the instance beneath them, and write any result over the instance slot. Register has to run
 * before scripts touch these members for the handlers to take effect.
 */
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Tiny.Utility;

namespace ILRuntime.Runtime.Generated
{
    internal partial class Tiny_Utility_CountDown_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Including both Instance and Static lets one flag set find the instance fields and
            // methods as well as the static OverServiceSignal.
            BindingFlags flag = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            System.Type[] param;
            System.Type type = typeof(CountDown);

            // The parameter types must match exactly, so this finds only ServicingTenant(int).
            param = new System.Type[] { typeof(int) };
            method = type.GetMethod("ServicingTenant", flag, null, param, null);
            app.RegisterCLRMethodRedirection(method, ServicingTenant_0);

            param = new System.Type[] { typeof(int) };
            method = type.GetMethod("GetSerivceTime", flag, null, param, null);
            app.RegisterCLRMethodRedirection(method, GetSerivceTime_1);

            // Both parameter types must match, in order, for ServiceTime(int, RunTimeData) to be
            // found.
            param = new System.Type[] { typeof(int), typeof(RunTimeData) };
            method = type.GetMethod("ServiceTime", flag, null, param, null);
            app.RegisterCLRMethodRedirection(method, ServiceTime_2);

            // GetField uses the same flags, so serviceTimeDic has to stay public and be declared
            // on CountDown itself.
            field = type.GetField("serviceTimeDic", flag);
            app.RegisterCLRFieldGetter(field, get_serviceTimeDic_0);
            app.RegisterCLRFieldSetter(field, set_serviceTimeDic_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_serviceTimeDic_0, AssignFromStack_serviceTimeDic_0);

            // OverServiceSignal is static, so the four accessors registered for it ignore their
            // object argument.
            field = type.GetField("OverServiceSignal", flag);
            app.RegisterCLRFieldGetter(field, get_OverServiceSignal_1);
            app.RegisterCLRFieldSetter(field, set_OverServiceSignal_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_OverServiceSignal_1, AssignFromStack_OverServiceSignal_1);

            field = type.GetField("UpdateServiceAction", flag);
            app.RegisterCLRFieldGetter(field, get_UpdateServiceAction_2);
            app.RegisterCLRFieldSetter(field, set_UpdateServiceAction_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_UpdateServiceAction_2, AssignFromStack_UpdateServiceAction_2);

            field = type.GetField("UpdateEvent", flag);
            app.RegisterCLRFieldGetter(field, get_UpdateEvent_3);
            app.RegisterCLRFieldSetter(field, set_UpdateEvent_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_UpdateEvent_3, AssignFromStack_UpdateEvent_3);
        }

        /// <summary>
        /// Stack layout on entry: the CountDown instance at __esp-2 and k at __esp-1, with the last
        /// argument on top.
        /// </summary>
        private static unsafe StackObject* ServicingTenant_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var appDomain = __intp.AppDomain;
            // Two slots are consumed, the instance and k. The result replaces the instance slot,
            // so __ret starts two below __esp.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An int argument sits inline in the slot's Value, so it needs no conversion and no
            // freeing.
            int k = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // The instance slot refers into __mStack. ToObject resolves it and CheckCLRTypes
            // coerces it to CountDown before the cast.
            CountDown instance_of_this_method = (CountDown)typeof(CountDown).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, appDomain, __mStack));
            // Releases the slot's managed reference before the result is written over that slot.
            __intp.Free(ptr_of_this_method);

            bool result_of_this_method = instance_of_this_method.ServicingTenant(k);

            // A bool travels as an Integer slot: true becomes 1 and false becomes 0.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            // Returning one past __ret leaves a single result on the stack.
            return __ret + 1;
        }

        private static unsafe StackObject* ServiceTime_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var appDomain = __intp.AppDomain;
            // Three slots are consumed: the instance at __esp-3, index at __esp-2 and time on top
            // at __esp-1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            StackObject* ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The reference argument is resolved and freed like the instance; index below it is an
            // inline int.
            RunTimeData time = (RunTimeData)typeof(RunTimeData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, appDomain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            int index = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            CountDown instance_of_this_method = (CountDown)typeof(CountDown).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, appDomain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.ServiceTime(index, time);

            // ServiceTime returns void, so the new top is __ret and nothing is pushed.
            return __ret;
        }

        /// <summary>
        /// Reflection-style getter: o holds the CountDown instance whose field is read.
        /// </summary>
        private static object get_serviceTimeDic_0(ref object o)
        {
            return ((CountDown)o).serviceTimeDic;
        }

        /// <summary>
        /// Stack-level getter: writes the field's value at __ret and returns the next free slot.
        /// </summary>
        private static unsafe StackObject* CopyToStack_serviceTimeDic_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((CountDown)o).serviceTimeDic;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        private static void set_serviceTimeDic_0(ref object o, object v)
        {
            ((CountDown)o).serviceTimeDic = (Dictionary<int, RunTimeData>)v;
        }

        /// <summary>
        /// Converts the value in ptr_of_this_method to the dictionary type, assigns it, and returns
        /// the pointer unchanged.
        /// </summary>
        private static unsafe StackObject* AssignFromStack_serviceTimeDic_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var appDomain = __intp.AppDomain;
            Dictionary<int, RunTimeData> serviceTimeDic = (Dictionary<int, RunTimeData>)typeof(Dictionary<int, RunTimeData>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, appDomain, __mStack));
            ((CountDown)o).serviceTimeDic = serviceTimeDic;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Static field, so o is not used.
        /// </summary>
        private static object get_OverServiceSignal_1(ref object o)
        {
            return CountDown.OverServiceSignal;
        }

        private static unsafe StackObject* CopyToStack_OverServiceSignal_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = CountDown.OverServiceSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        private static void set_OverServiceSignal_1(ref object o, object v)
        {
            // Assigns the shared signal that every CountDown dispatches through.
            CountDown.OverServiceSignal = (strange.extensions.signal.impl.Signal<int, int>)v;
        }

        private static unsafe StackObject* AssignFromStack_OverServiceSignal_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var appDomain = __intp.AppDomain;
            // Replacing this signal affects every CountDown instance, since the field is static.
            CountDown.OverServiceSignal = (strange.extensions.signal.impl.Signal<int, int>)typeof(strange.extensions.signal.impl.Signal<int, int>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, appDomain, __mStack));
            return ptr_of_this_method;
        }

        private static object get_UpdateServiceAction_2(ref object o)
        {
            // Returns the delegate as stored, which may be null.
            return ((CountDown)o).UpdateServiceAction;
        }

        private static unsafe StackObject* CopyToStack_UpdateServiceAction_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((CountDown)o).UpdateServiceAction;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        private static void set_UpdateServiceAction_2(ref object o, object v)
        {
            ((CountDown)o).UpdateServiceAction = (System.Action<int, int, float>)v;
        }

        /// <summary>
        /// Coerces the stack value to Action&lt;int, int, float&gt; before it is stored on the
        /// instance.
        /// </summary>
        private static unsafe StackObject* AssignFromStack_UpdateServiceAction_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var appDomain = __intp.AppDomain;
            System.Action<int, int, float> updateServiceAction = (System.Action<int, int, float>)typeof(System.Action<int, int, float>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, appDomain, __mStack));
            ((CountDown)o).UpdateServiceAction = updateServiceAction;
            return ptr_of_this_method;
        }

        private static object get_UpdateEvent_3(ref object o)
        {
            // Returns the delegate as stored, which may be null.
            return ((CountDown)o).UpdateEvent;
        }

        private static unsafe StackObject* CopyToStack_UpdateEvent_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((CountDown)o).UpdateEvent;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        private static void set_UpdateEvent_3(ref object o, object v)
        {
            ((CountDown)o).UpdateEvent = (System.Action)v;
        }

        /// <summary>
        /// Same coercion pattern as the other fields, here for a parameterless Action.
        /// </summary>
        private static unsafe StackObject* AssignFromStack_UpdateEvent_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var appDomain = __intp.AppDomain;
            System.Action updateEvent = (System.Action)typeof(System.Action).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, appDomain, __mStack));
            ((CountDown)o).UpdateEvent = updateEvent;
            return ptr_of_this_method;
        }
    }
}
