/*
 * Lets interpreted script read and write four int fields and six string fields of
 * RentRequireConfig. Register runs per AppDomain and, for each field, registers a boxed getter and
 * setter. It also registers a CopyToStack/AssignFromStack pair that moves the value straight
 * between the field and the interpreter's stack. Every accessor first casts the target to
 * RentRequireConfig, so a null or differently typed object throws before any field is touched.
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
    /// unsafe is required because the stack methods take and return raw StackObject pointers into
    /// the interpreter's stack.
    /// </summary>
    unsafe class Tiny_Config_RentRequireConfig_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // The flags widen the search to public and non-public, instance and static members.
            // DeclaredOnly still excludes fields inherited from a base class of RentRequireConfig.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo field;
            Type type = typeof(global::Tiny.Config.RentRequireConfig);

            // Each block repeats the same three registrations. The numeric suffix on the method
            // names follows the registration order and only keeps the names distinct.
            field = type.GetField("UnlockText", flag);
            // The getter and setter take and return object, so the int fields are boxed on this
            // path. The stack binding registered below avoids that boxing.
            app.RegisterCLRFieldGetter(field, get_UnlockText_0);
            app.RegisterCLRFieldSetter(field, set_UnlockText_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_UnlockText_0, AssignFromStack_UnlockText_0);

            // ConsumeJump is the first int field here: its stack methods store the number in the
            // slot itself instead of in __mStack, unlike the string blocks around it.
            field = type.GetField("ConsumeJump", flag);
            app.RegisterCLRFieldGetter(field, get_ConsumeJump_1);
            app.RegisterCLRFieldSetter(field, set_ConsumeJump_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_ConsumeJump_1, AssignFromStack_ConsumeJump_1);

            field = type.GetField("RequireIcon", flag);
            app.RegisterCLRFieldGetter(field, get_RequireIcon_2);
            app.RegisterCLRFieldSetter(field, set_RequireIcon_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_RequireIcon_2, AssignFromStack_RequireIcon_2);

            field = type.GetField("FinishTime", flag);
            app.RegisterCLRFieldGetter(field, get_FinishTime_3);
            app.RegisterCLRFieldSetter(field, set_FinishTime_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_FinishTime_3, AssignFromStack_FinishTime_3);

            field = type.GetField("TypeId", flag);
            app.RegisterCLRFieldGetter(field, get_TypeId_4);
            app.RegisterCLRFieldSetter(field, set_TypeId_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_TypeId_4, AssignFromStack_TypeId_4);

            field = type.GetField("RequireName", flag);
            app.RegisterCLRFieldGetter(field, get_RequireName_5);
            app.RegisterCLRFieldSetter(field, set_RequireName_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_RequireName_5, AssignFromStack_RequireName_5);

            field = type.GetField("RequireReward", flag);
            app.RegisterCLRFieldGetter(field, get_RequireReward_6);
            app.RegisterCLRFieldSetter(field, set_RequireReward_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_RequireReward_6, AssignFromStack_RequireReward_6);

            field = type.GetField("RequireConsume", flag);
            app.RegisterCLRFieldGetter(field, get_RequireConsume_7);
            app.RegisterCLRFieldSetter(field, set_RequireConsume_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_RequireConsume_7, AssignFromStack_RequireConsume_7);

            field = type.GetField("TenantSpeak4", flag);
            app.RegisterCLRFieldGetter(field, get_TenantSpeak4_8);
            app.RegisterCLRFieldSetter(field, set_TenantSpeak4_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_TenantSpeak4_8, AssignFromStack_TenantSpeak4_8);

            // BelongBuilding is registered last. Adding a field means another block here plus its
            // four methods, and GetField must find it under that exact name.
            field = type.GetField("BelongBuilding", flag);
            app.RegisterCLRFieldGetter(field, get_BelongBuilding_9);
            app.RegisterCLRFieldSetter(field, set_BelongBuilding_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_BelongBuilding_9, AssignFromStack_BelongBuilding_9);


        }



        /// <summary>
        /// Returns the reference itself, so a caller gets the same string object the config holds.
        /// Strings are immutable, so the caller cannot change the config through it.
        /// </summary>
        static object get_UnlockText_0(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).UnlockText;
        }
        /// <summary>
        /// PushObject keeps the string in __mStack and returns the slot pointer after the one it
        /// wrote.
        /// </summary>
        static StackObject* CopyToStack_UnlockText_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).UnlockText;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast accepts null, so script can clear UnlockText. A non-string value throws
        /// InvalidCastException.
        /// </summary>
        static void set_UnlockText_0(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).UnlockText = (System.String)v;
        }
        /// <summary>
        /// ToObject rebuilds an object from the slot and __mStack, and CheckCLRTypes adapts it to
        /// System.String before the cast.
        /// </summary>
        static StackObject* AssignFromStack_UnlockText_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @UnlockText = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.RentRequireConfig)o).UnlockText = @UnlockText;
            return ptr_of_this_method;
        }

        static object get_ConsumeJump_1(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).ConsumeJump;
        }
        /// <summary>
        /// Example: ConsumeJump 3 yields a slot with ObjectType Integer and Value 3. The method
        /// returns __ret + 1 since one slot was used.
        /// </summary>
        static StackObject* CopyToStack_ConsumeJump_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).ConsumeJump;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// RentRequireConfig must be a class, because assigning a field through an unboxed struct
        /// would not compile. The write therefore changes the shared instance that every holder of
        /// o sees.
        /// </summary>
        static void set_ConsumeJump_1(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).ConsumeJump = (System.Int32)v;
        }
        /// <summary>
        /// Value is taken as the int to store without checking ObjectType, so the caller must have
        /// left an int in the slot.
        /// </summary>
        static StackObject* AssignFromStack_ConsumeJump_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @ConsumeJump = ptr_of_this_method->Value;

            ((global::Tiny.Config.RentRequireConfig)o).ConsumeJump = @ConsumeJump;
            return ptr_of_this_method;
        }

        /// <summary>
        /// No conversion happens on this path; the string reference is returned as object exactly
        /// as stored.
        /// </summary>
        static object get_RequireIcon_2(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).RequireIcon;
        }
        /// <summary>
        /// Unlike the int fields, this never writes Value directly; the slot layout for a reference
        /// type is left to PushObject.
        /// </summary>
        static StackObject* CopyToStack_RequireIcon_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).RequireIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_RequireIcon_2(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).RequireIcon = (System.String)v;
        }
        /// <summary>
        /// The slot is converted back to a CLR object before the cast, because a string on the
        /// interpreter's stack lives in __mStack rather than in the slot.
        /// </summary>
        static StackObject* AssignFromStack_RequireIcon_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @RequireIcon = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.RentRequireConfig)o).RequireIcon = @RequireIcon;
            return ptr_of_this_method;
        }

        static object get_FinishTime_3(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).FinishTime;
        }
        /// <summary>
        /// FinishTime 120 becomes ObjectType Integer with Value 120 in the slot at __ret, and the
        /// caller gets __ret + 1 as the next slot.
        /// </summary>
        static StackObject* CopyToStack_FinishTime_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).FinishTime;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// A boxed int is required: passing a boxed long 120L throws InvalidCastException even
        /// though the number fits.
        /// </summary>
        static void set_FinishTime_3(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).FinishTime = (System.Int32)v;
        }
        /// <summary>
        /// FinishTime is written straight from the slot's int Value, so a stack entry of 120 sets
        /// FinishTime to 120. There is no range check, and negative values are stored as they are.
        /// </summary>
        static StackObject* AssignFromStack_FinishTime_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @FinishTime = ptr_of_this_method->Value;

            ((global::Tiny.Config.RentRequireConfig)o).FinishTime = @FinishTime;
            return ptr_of_this_method;
        }

        static object get_TypeId_4(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).TypeId;
        }
        /// <summary>
        /// TypeId takes the single-slot path: tag the slot Integer, copy the number in, and advance
        /// one slot.
        /// </summary>
        static StackObject* CopyToStack_TypeId_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).TypeId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The int field has no null state, so a null v makes the unboxing throw
        /// NullReferenceException rather than clear TypeId.
        /// </summary>
        static void set_TypeId_4(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).TypeId = (System.Int32)v;
        }
        /// <summary>
        /// The assignment is unconditional, and ptr_of_this_method comes back unchanged whether or
        /// not TypeId actually changed.
        /// </summary>
        static StackObject* AssignFromStack_TypeId_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @TypeId = ptr_of_this_method->Value;

            ((global::Tiny.Config.RentRequireConfig)o).TypeId = @TypeId;
            return ptr_of_this_method;
        }

        static object get_RequireName_5(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).RequireName;
        }
        static StackObject* CopyToStack_RequireName_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).RequireName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Assignment replaces the reference; the previous RequireName string is left untouched for
        /// anyone still holding it.
        /// </summary>
        static void set_RequireName_5(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).RequireName = (System.String)v;
        }
        static StackObject* AssignFromStack_RequireName_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @RequireName = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.RentRequireConfig)o).RequireName = @RequireName;
            return ptr_of_this_method;
        }

        /// <summary>
        /// RequireReward is handled as plain text; nothing here parses any structure inside the
        /// string.
        /// </summary>
        static object get_RequireReward_6(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).RequireReward;
        }
        static StackObject* CopyToStack_RequireReward_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).RequireReward;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_RequireReward_6(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).RequireReward = (System.String)v;
        }
        /// <summary>
        /// A value from script goes through ToObject and CheckCLRTypes and is then cast. If the
        /// result is not a string, the cast throws InvalidCastException.
        /// </summary>
        static StackObject* AssignFromStack_RequireReward_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @RequireReward = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.RentRequireConfig)o).RequireReward = @RequireReward;
            return ptr_of_this_method;
        }

        static object get_RequireConsume_7(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).RequireConsume;
        }
        static StackObject* CopyToStack_RequireConsume_7(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).RequireConsume;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Setting RequireConsume stores only this string; no related field such as ConsumeJump is
        /// updated with it.
        /// </summary>
        static void set_RequireConsume_7(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).RequireConsume = (System.String)v;
        }
        static StackObject* AssignFromStack_RequireConsume_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @RequireConsume = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.RentRequireConfig)o).RequireConsume = @RequireConsume;
            return ptr_of_this_method;
        }

        static object get_TenantSpeak4_8(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).TenantSpeak4;
        }
        /// <summary>
        /// Pushes TenantSpeak4 through __mStack and returns the next slot, the same position the
        /// int methods reach explicitly with __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_TenantSpeak4_8(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).TenantSpeak4;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_TenantSpeak4_8(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).TenantSpeak4 = (System.String)v;
        }
        /// <summary>
        /// __domain is passed to ToObject because the slot is resolved through the AppDomain before
        /// the field is overwritten.
        /// </summary>
        static StackObject* AssignFromStack_TenantSpeak4_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @TenantSpeak4 = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.RentRequireConfig)o).TenantSpeak4 = @TenantSpeak4;
            return ptr_of_this_method;
        }

        static object get_BelongBuilding_9(ref object o)
        {
            return ((global::Tiny.Config.RentRequireConfig)o).BelongBuilding;
        }
        /// <summary>
        /// BelongBuilding travels as a plain number, so 5 becomes Integer 5 in the slot and script
        /// receives only that int.
        /// </summary>
        static StackObject* CopyToStack_BelongBuilding_9(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentRequireConfig)o).BelongBuilding;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_BelongBuilding_9(ref object o, object v)
        {
            ((global::Tiny.Config.RentRequireConfig)o).BelongBuilding = (System.Int32)v;
        }
        /// <summary>
        /// Like the other int setters, this stores the slot's Value as it is, with no check that
        /// the number refers to anything.
        /// </summary>
        static StackObject* AssignFromStack_BelongBuilding_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            var @BelongBuilding = ptr_of_this_method->Value;

            ((global::Tiny.Config.RentRequireConfig)o).BelongBuilding = @BelongBuilding;
            return ptr_of_this_method;
        }



    }
}
