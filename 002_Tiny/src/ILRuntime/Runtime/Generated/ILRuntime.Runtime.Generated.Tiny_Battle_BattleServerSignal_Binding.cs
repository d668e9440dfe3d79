/*
 * Exposes the ten static Signal fields of Tiny.Battle.BattleServerSignal to ILRuntime-interpreted
 * code. Register looks each field up by name and hands the AppDomain four static methods per
 * field. Two of them are a getter and setter that work on plain objects. The other two,
 * CopyToStack and AssignFromStack, work directly on the interpreter's StackObject stack. Every
 * method reads or writes the static field itself, so the ref object o argument is never used and
 * no instance is needed; the static fields are the only state these methods share.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Marked unsafe because the stack-level methods take and return raw StackObject pointers into
    /// the interpreter's evaluation stack.
    /// </summary>
    unsafe class Tiny_Battle_BattleServerSignal_Binding
    {
        /// <summary>
        /// Binds each field with three registrations in a fixed order: getter, setter, then the
        /// stack pair. The numeric suffix on each method name is the field's position in this
        /// sequence, so binding another field means adding all four methods with a new suffix and
        /// wiring them here.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Including both Instance and Static lets GetField find these static fields.
            // DeclaredOnly limits the lookup to fields declared on BattleServerSignal itself, so a
            // field inherited from a base class would not be found.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(Tiny.Battle.BattleServerSignal);
            FieldInfo field;

            // GetField matches the name case-sensitively and returns null when no matching field
            // exists, so each string must match the declared name exactly, for example
            // onTenantOperate with its lowercase o.
            field = type.GetField("EnterActivitySignal", flag);
            app.RegisterCLRFieldGetter(field, get_EnterActivitySignal_0);
            app.RegisterCLRFieldSetter(field, set_EnterActivitySignal_0);
            // The stack pair lets the interpreter move the value straight between its own stack
            // slots and the field, alongside the object-based getter and setter registered just
            // above.
            app.RegisterCLRFieldBinding(field, CopyToStack_EnterActivitySignal_0, AssignFromStack_EnterActivitySignal_0);
            field = type.GetField("CloseServiceViewSignal", flag);
            app.RegisterCLRFieldGetter(field, get_CloseServiceViewSignal_1);
            app.RegisterCLRFieldSetter(field, set_CloseServiceViewSignal_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_CloseServiceViewSignal_1, AssignFromStack_CloseServiceViewSignal_1);
            field = type.GetField("OpenBuildingSignal", flag);
            app.RegisterCLRFieldGetter(field, get_OpenBuildingSignal_2);
            app.RegisterCLRFieldSetter(field, set_OpenBuildingSignal_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_OpenBuildingSignal_2, AssignFromStack_OpenBuildingSignal_2);
            field = type.GetField("OpenBuildingWithServiceSignal", flag);
            app.RegisterCLRFieldGetter(field, get_OpenBuildingWithServiceSignal_3);
            app.RegisterCLRFieldSetter(field, set_OpenBuildingWithServiceSignal_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_OpenBuildingWithServiceSignal_3, AssignFromStack_OpenBuildingWithServiceSignal_3);
            field = type.GetField("onTenantOperate", flag);
            app.RegisterCLRFieldGetter(field, get_onTenantOperate_4);
            app.RegisterCLRFieldSetter(field, set_onTenantOperate_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_onTenantOperate_4, AssignFromStack_onTenantOperate_4);
            field = type.GetField("SaveFurnitureCallBackSignal", flag);
            app.RegisterCLRFieldGetter(field, get_SaveFurnitureCallBackSignal_5);
            app.RegisterCLRFieldSetter(field, set_SaveFurnitureCallBackSignal_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_SaveFurnitureCallBackSignal_5, AssignFromStack_SaveFurnitureCallBackSignal_5);
            field = type.GetField("onBuildLevelUp", flag);
            app.RegisterCLRFieldGetter(field, get_onBuildLevelUp_6);
            app.RegisterCLRFieldSetter(field, set_onBuildLevelUp_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_onBuildLevelUp_6, AssignFromStack_onBuildLevelUp_6);
            field = type.GetField("ProficiencyUpSignal", flag);
            app.RegisterCLRFieldGetter(field, get_ProficiencyUpSignal_7);
            app.RegisterCLRFieldSetter(field, set_ProficiencyUpSignal_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_ProficiencyUpSignal_7, AssignFromStack_ProficiencyUpSignal_7);
            field = type.GetField("RefreshRedPot", flag);
            app.RegisterCLRFieldGetter(field, get_RefreshRedPot_8);
            app.RegisterCLRFieldSetter(field, set_RefreshRedPot_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_RefreshRedPot_8, AssignFromStack_RefreshRedPot_8);
            field = type.GetField("ServiceRedPotSignal", flag);
            app.RegisterCLRFieldGetter(field, get_ServiceRedPotSignal_9);
            app.RegisterCLRFieldSetter(field, set_ServiceRedPotSignal_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_ServiceRedPotSignal_9, AssignFromStack_ServiceRedPotSignal_9);


        }


        /// <summary>
        /// Returns whatever Signal&lt;int&gt; the field currently holds, which is null if it was
        /// never assigned; o is ignored because the field is static.
        /// </summary>
        static object get_EnterActivitySignal_0(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.EnterActivitySignal;
        }
        /// <summary>
        /// PushObject writes the field's value into the slot at __ret, with __mStack holding the
        /// managed reference. The pointer it returns is handed back to the interpreter as its new
        /// stack position.
        /// </summary>
        static StackObject* CopyToStack_EnterActivitySignal_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.EnterActivitySignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A direct cast, so v must be a Signal&lt;int&gt;, a type derived from it, or null; any
        /// other object throws InvalidCastException and leaves the field unchanged.
        /// </summary>
        static void set_EnterActivitySignal_0(ref object o, object v)
        {
            Tiny.Battle.BattleServerSignal.EnterActivitySignal = (strange.extensions.signal.impl.Signal<System.Int32>)v;
        }
        /// <summary>
        /// Reads the value sitting at ptr_of_this_method, resolving it through the AppDomain and
        /// __mStack. It then runs the value through CheckCLRTypes for Signal&lt;int&gt;, casts it
        /// and stores it. The pointer comes back unchanged, so this method never pops the slot;
        /// that is left to the caller.
        /// </summary>
        static StackObject* AssignFromStack_EnterActivitySignal_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Tiny.Battle.BattleServerSignal.EnterActivitySignal = (strange.extensions.signal.impl.Signal<System.Int32>)typeof(strange.extensions.signal.impl.Signal<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same four-method pattern as above, but for the non-generic Signal type, which carries no
        /// payload arguments.
        /// </summary>
        static object get_CloseServiceViewSignal_1(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.CloseServiceViewSignal;
        }
        static StackObject* CopyToStack_CloseServiceViewSignal_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.CloseServiceViewSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_CloseServiceViewSignal_1(ref object o, object v)
        {
            // The cast accepts only the non-generic Signal type or a type derived from it.
            Tiny.Battle.BattleServerSignal.CloseServiceViewSignal = (strange.extensions.signal.impl.Signal)v;
        }
        static StackObject* AssignFromStack_CloseServiceViewSignal_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Tiny.Battle.BattleServerSignal.CloseServiceViewSignal = (strange.extensions.signal.impl.Signal)typeof(strange.extensions.signal.impl.Signal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// Holds the same Signal&lt;int&gt; type as EnterActivitySignal but is a separate field, so
        /// assigning one leaves the other's reference as it was.
        /// </summary>
        static object get_OpenBuildingSignal_2(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.OpenBuildingSignal;
        }
        static StackObject* CopyToStack_OpenBuildingSignal_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.OpenBuildingSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_OpenBuildingSignal_2(ref object o, object v)
        {
            Tiny.Battle.BattleServerSignal.OpenBuildingSignal = (strange.extensions.signal.impl.Signal<System.Int32>)v;
        }
        static StackObject* AssignFromStack_OpenBuildingSignal_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Tiny.Battle.BattleServerSignal.OpenBuildingSignal = (strange.extensions.signal.impl.Signal<System.Int32>)typeof(strange.extensions.signal.impl.Signal<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// The first field here with two payload arguments, Signal&lt;int, int&gt;.
        /// </summary>
        static object get_OpenBuildingWithServiceSignal_3(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.OpenBuildingWithServiceSignal;
        }
        static StackObject* CopyToStack_OpenBuildingWithServiceSignal_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.OpenBuildingWithServiceSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_OpenBuildingWithServiceSignal_3(ref object o, object v)
        {
            Tiny.Battle.BattleServerSignal.OpenBuildingWithServiceSignal = (strange.extensions.signal.impl.Signal<System.Int32, System.Int32>)v;
        }
        static StackObject* AssignFromStack_OpenBuildingWithServiceSignal_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The type passed to CheckCLRTypes and the cast must name the same closed generic type
            // as the field, Signal<int, int>. A value of any unrelated closed type, such as a
            // Signal<int>, fails the cast.
            Tiny.Battle.BattleServerSignal.OpenBuildingWithServiceSignal = (strange.extensions.signal.impl.Signal<System.Int32, System.Int32>)typeof(strange.extensions.signal.impl.Signal<System.Int32, System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// Wraps a Signal with four int arguments; the lowercase field name is looked up exactly as
        /// written in Register.
        /// </summary>
        static object get_onTenantOperate_4(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.onTenantOperate;
        }
        static StackObject* CopyToStack_onTenantOperate_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.onTenantOperate;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_onTenantOperate_4(ref object o, object v)
        {
            Tiny.Battle.BattleServerSignal.onTenantOperate = (strange.extensions.signal.impl.Signal<System.Int32, System.Int32, System.Int32, System.Int32>)v;
        }
        static StackObject* AssignFromStack_onTenantOperate_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes runs before the cast, so the interpreted value is adjusted for the
            // four-int Signal type before it is cast and assigned.
            Tiny.Battle.BattleServerSignal.onTenantOperate = (strange.extensions.signal.impl.Signal<System.Int32, System.Int32, System.Int32, System.Int32>)typeof(strange.extensions.signal.impl.Signal<System.Int32, System.Int32, System.Int32, System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// Another Signal&lt;int&gt; field, bound the same way as EnterActivitySignal and
        /// OpenBuildingSignal.
        /// </summary>
        static object get_SaveFurnitureCallBackSignal_5(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.SaveFurnitureCallBackSignal;
        }
        static StackObject* CopyToStack_SaveFurnitureCallBackSignal_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.SaveFurnitureCallBackSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_SaveFurnitureCallBackSignal_5(ref object o, object v)
        {
            Tiny.Battle.BattleServerSignal.SaveFurnitureCallBackSignal = (strange.extensions.signal.impl.Signal<System.Int32>)v;
        }
        static StackObject* AssignFromStack_SaveFurnitureCallBackSignal_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Tiny.Battle.BattleServerSignal.SaveFurnitureCallBackSignal = (strange.extensions.signal.impl.Signal<System.Int32>)typeof(strange.extensions.signal.impl.Signal<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// The third type argument is the CLR collection List&lt;ProtoVO.ServiceData&gt;, so the
        /// field's type is Signal&lt;int, int, List&lt;ServiceData&gt;&gt; exactly.
        /// </summary>
        static object get_onBuildLevelUp_6(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.onBuildLevelUp;
        }
        static StackObject* CopyToStack_onBuildLevelUp_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.onBuildLevelUp;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_onBuildLevelUp_6(ref object o, object v)
        {
            // The cast needs all three type arguments to match, including the concrete
            // List<ProtoVO.ServiceData>. A signal typed with a different collection interface or
            // element type does not convert.
            Tiny.Battle.BattleServerSignal.onBuildLevelUp = (strange.extensions.signal.impl.Signal<System.Int32, System.Int32, System.Collections.Generic.List<ProtoVO.ServiceData>>)v;
        }
        static StackObject* AssignFromStack_onBuildLevelUp_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Tiny.Battle.BattleServerSignal.onBuildLevelUp = (strange.extensions.signal.impl.Signal<System.Int32, System.Int32, System.Collections.Generic.List<ProtoVO.ServiceData>>)typeof(strange.extensions.signal.impl.Signal<System.Int32, System.Int32, System.Collections.Generic.List<ProtoVO.ServiceData>>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// Pairs a ProtoVO.ServiceData payload with a bool; argument order matters, so
        /// Signal&lt;bool, ServiceData&gt; is a different type and fails the casts below.
        /// </summary>
        static object get_ProficiencyUpSignal_7(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.ProficiencyUpSignal;
        }
        static StackObject* CopyToStack_ProficiencyUpSignal_7(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.ProficiencyUpSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_ProficiencyUpSignal_7(ref object o, object v)
        {
            Tiny.Battle.BattleServerSignal.ProficiencyUpSignal = (strange.extensions.signal.impl.Signal<ProtoVO.ServiceData, System.Boolean>)v;
        }
        static StackObject* AssignFromStack_ProficiencyUpSignal_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Tiny.Battle.BattleServerSignal.ProficiencyUpSignal = (strange.extensions.signal.impl.Signal<ProtoVO.ServiceData, System.Boolean>)typeof(strange.extensions.signal.impl.Signal<ProtoVO.ServiceData, System.Boolean>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// Like CloseServiceViewSignal this holds the non-generic Signal, so the same value could
        /// be assigned to either field without a cast failure.
        /// </summary>
        static object get_RefreshRedPot_8(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.RefreshRedPot;
        }
        static StackObject* CopyToStack_RefreshRedPot_8(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.RefreshRedPot;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_RefreshRedPot_8(ref object o, object v)
        {
            Tiny.Battle.BattleServerSignal.RefreshRedPot = (strange.extensions.signal.impl.Signal)v;
        }
        static StackObject* AssignFromStack_RefreshRedPot_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Tiny.Battle.BattleServerSignal.RefreshRedPot = (strange.extensions.signal.impl.Signal)typeof(strange.extensions.signal.impl.Signal).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }

        /// <summary>
        /// The last binding, suffix 9, for a Signal&lt;bool&gt; field.
        /// </summary>
        static object get_ServiceRedPotSignal_9(ref object o)
        {
            return Tiny.Battle.BattleServerSignal.ServiceRedPotSignal;
        }
        static StackObject* CopyToStack_ServiceRedPotSignal_9(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = Tiny.Battle.BattleServerSignal.ServiceRedPotSignal;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_ServiceRedPotSignal_9(ref object o, object v)
        {
            Tiny.Battle.BattleServerSignal.ServiceRedPotSignal = (strange.extensions.signal.impl.Signal<System.Boolean>)v;
        }
        /// <summary>
        /// Same stack read, type check and assignment as the other AssignFromStack methods, here
        /// targeting Signal&lt;bool&gt;; the pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_ServiceRedPotSignal_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            Tiny.Battle.BattleServerSignal.ServiceRedPotSignal = (strange.extensions.signal.impl.Signal<System.Boolean>)typeof(strange.extensions.signal.impl.Signal<System.Boolean>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            return ptr_of_this_method;
        }



    }
}
