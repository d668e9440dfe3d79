/*
 * Gives the script interpreter direct read and write access to the ten public fields of
 * Tiny.Config.BuildingUpgradeDecConfig: five Int32 fields and five String fields. Register is
 * called once with the AppDomain and stores four delegates for each field. Two of them, the getter
 * and setter, exchange boxed objects. The other two, CopyToStack and AssignFromStack, move the
 * value between a field and an interpreter stack slot. Int32 values live inside the slot itself,
 * while strings go through the managed object list `__mStack`. No accessor keeps state between
 * calls; each one casts the incoming object and touches exactly one field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Marked unsafe because the stack accessors take and return raw StackObject pointers into the
    /// interpreter's evaluation stack.
    /// </summary>
    unsafe class Tiny_Config_BuildingUpgradeDecConfig_Binding
    {
        /// <summary>
        /// Links each field, found by its exact name, to its four accessors in the given AppDomain;
        /// run it before scripts touch these fields.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on the config type itself, so
            // fields inherited from a base type are not found here.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            System.Type type = typeof(global::Tiny.Config.BuildingUpgradeDecConfig);

            // Reused for every field: the getter registration assigns it inline, and the setter
            // and binding calls that follow read that same value, so each group of three must keep
            // the getter call first.
            FieldInfo field;
            app.RegisterCLRFieldGetter(field = type.GetField("Type", flag), get_Type_0);
            app.RegisterCLRFieldSetter(field, set_Type_0);
            // The binding pair is the stack-based path, which avoids boxing Int32 values; the
            // getter and setter above cover callers that exchange plain objects.
            app.RegisterCLRFieldBinding(field, CopyToStack_Type_0, AssignFromStack_Type_0);
            app.RegisterCLRFieldGetter(field = type.GetField("BuildingLeveRange1", flag), get_BuildingLeveRange1_1);
            app.RegisterCLRFieldSetter(field, set_BuildingLeveRange1_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_BuildingLeveRange1_1, AssignFromStack_BuildingLeveRange1_1);
            app.RegisterCLRFieldGetter(field = type.GetField("BuildingLeveRange2", flag), get_BuildingLeveRange2_2);
            app.RegisterCLRFieldSetter(field, set_BuildingLeveRange2_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_BuildingLeveRange2_2, AssignFromStack_BuildingLeveRange2_2);
            app.RegisterCLRFieldGetter(field = type.GetField("RentRequireId", flag), get_RentRequireId_3);
            app.RegisterCLRFieldSetter(field, set_RentRequireId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_RentRequireId_3, AssignFromStack_RentRequireId_3);
            app.RegisterCLRFieldGetter(field = type.GetField("BuildingId", flag), get_BuildingId_4);
            app.RegisterCLRFieldSetter(field, set_BuildingId_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_BuildingId_4, AssignFromStack_BuildingId_4);
            // From here on the fields are strings, so their stack accessors use the managed object
            // list instead of storing the value in the slot.
            app.RegisterCLRFieldGetter(field = type.GetField("BUpgradeIcon", flag), get_BUpgradeIcon_5);
            app.RegisterCLRFieldSetter(field, set_BUpgradeIcon_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_BUpgradeIcon_5, AssignFromStack_BUpgradeIcon_5);
            app.RegisterCLRFieldGetter(field = type.GetField("Name", flag), get_Name_6);
            app.RegisterCLRFieldSetter(field, set_Name_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_Name_6, AssignFromStack_Name_6);
            app.RegisterCLRFieldGetter(field = type.GetField("BUpgradeDEC", flag), get_BUpgradeDEC_7);
            app.RegisterCLRFieldSetter(field, set_BUpgradeDEC_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_BUpgradeDEC_7, AssignFromStack_BUpgradeDEC_7);
            app.RegisterCLRFieldGetter(field = type.GetField("AUpgradeDEC", flag), get_AUpgradeDEC_8);
            app.RegisterCLRFieldSetter(field, set_AUpgradeDEC_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_AUpgradeDEC_8, AssignFromStack_AUpgradeDEC_8);
            // Last of the ten groups; a field added later needs a matching group here and its own
            // four accessors below.
            app.RegisterCLRFieldGetter(field = type.GetField("UnlockDEC", flag), get_UnlockDEC_9);
            app.RegisterCLRFieldSetter(field, set_UnlockDEC_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_UnlockDEC_9, AssignFromStack_UnlockDEC_9);
        }


        /// <summary>
        /// Returns the Int32 boxed as object; o must be a BuildingUpgradeDecConfig instance,
        /// otherwise the cast throws InvalidCastException.
        /// </summary>
        static object get_Type_0(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).Type;
        }
        /// <summary>
        /// Writes the field into the slot at `__ret` and returns the next free slot. For example,
        /// with Type equal to 3 the slot becomes Integer with Value 3, and the result is `__ret +
        /// 1`.
        /// </summary>
        static StackObject* CopyToStack_Type_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).Type;
            // Tagging the slot as Integer tells the interpreter to read Value as a raw number
            // rather than as an index into `__mStack`.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// Unboxes v to Int32, so v must be a boxed int: a null throws NullReferenceException and a
        /// boxed long or short throws InvalidCastException.
        /// </summary>
        static void set_Type_0(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).Type = (System.Int32)v;
        }
        /// <summary>
        /// Reads the new value straight from the slot's Value, so the slot is expected to already
        /// hold an Int32.
        /// </summary>
        static StackObject* AssignFromStack_Type_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @Type = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).Type = Type;
            // Returns the slot pointer unchanged and leaves the stack as it found it.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Same pattern as Type: boxes the Int32 BuildingLeveRange1 value.
        /// </summary>
        static object get_BuildingLeveRange1_1(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingLeveRange1;
        }
        /// <summary>
        /// Stores BuildingLeveRange1 inline in the slot and returns the next one; `__mStack` is not
        /// used for Int32 fields.
        /// </summary>
        static StackObject* CopyToStack_BuildingLeveRange1_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingLeveRange1;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        /// <summary>
        /// A boxed value of any type other than Int32 makes this unboxing cast throw.
        /// </summary>
        static void set_BuildingLeveRange1_1(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingLeveRange1 = (System.Int32)v;
        }
        /// <summary>
        /// Copies the slot's raw Value into BuildingLeveRange1 without any range check, so any
        /// Int32 is accepted.
        /// </summary>
        static StackObject* AssignFromStack_BuildingLeveRange1_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @BuildingLeveRange1 = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingLeveRange1 = BuildingLeveRange1;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes BuildingLeveRange2; nothing here checks it against BuildingLeveRange1.
        /// </summary>
        static object get_BuildingLeveRange2_2(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingLeveRange2;
        }
        /// <summary>
        /// Inline Integer slot write for BuildingLeveRange2, then returns the next slot.
        /// </summary>
        static StackObject* CopyToStack_BuildingLeveRange2_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingLeveRange2;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_BuildingLeveRange2_2(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingLeveRange2 = (System.Int32)v;
        }
        /// <summary>
        /// Raw slot Value goes straight into BuildingLeveRange2.
        /// </summary>
        static StackObject* AssignFromStack_BuildingLeveRange2_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @BuildingLeveRange2 = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingLeveRange2 = BuildingLeveRange2;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes RentRequireId for callers using the object path.
        /// </summary>
        static object get_RentRequireId_3(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).RentRequireId;
        }
        /// <summary>
        /// Stores RentRequireId in the slot as an Integer and returns `__ret + 1`.
        /// </summary>
        static StackObject* CopyToStack_RentRequireId_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).RentRequireId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_RentRequireId_3(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).RentRequireId = (System.Int32)v;
        }
        /// <summary>
        /// Writes the slot's Value into RentRequireId as is.
        /// </summary>
        static StackObject* AssignFromStack_RentRequireId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @RentRequireId = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).RentRequireId = RentRequireId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Boxes BuildingId.
        /// </summary>
        static object get_BuildingId_4(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingId;
        }
        /// <summary>
        /// Inline Integer write of BuildingId, advancing one slot.
        /// </summary>
        static StackObject* CopyToStack_BuildingId_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }
        static void set_BuildingId_4(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingId = (System.Int32)v;
        }
        /// <summary>
        /// Takes BuildingId from the slot's raw Value.
        /// </summary>
        static StackObject* AssignFromStack_BuildingId_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @BuildingId = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BuildingId = BuildingId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the BUpgradeIcon reference as stored, including null.
        /// </summary>
        static object get_BUpgradeIcon_5(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BUpgradeIcon;
        }
        /// <summary>
        /// Strings cannot sit inside a slot, so the reference is pushed through `__mStack`.
        /// </summary>
        static StackObject* CopyToStack_BUpgradeIcon_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BUpgradeIcon;
            // PushObject places the reference in `__mStack`, fills the slot at `__ret` to point at
            // it, and returns the pointer where the next value may go.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// The string cast accepts null, so BUpgradeIcon can be cleared; a non-string object throws
        /// InvalidCastException.
        /// </summary>
        static void set_BUpgradeIcon_5(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BUpgradeIcon = (System.String)v;
        }
        /// <summary>
        /// Turns the slot back into a managed object before assigning it to BUpgradeIcon.
        /// </summary>
        static StackObject* AssignFromStack_BUpgradeIcon_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject resolves the slot through the domain and `__mStack`, and CheckCLRTypes
            // turns the result into its CLR form before the cast to String.
            System.String @BUpgradeIcon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BUpgradeIcon = BUpgradeIcon;
            // Like the Int32 version, hands back the slot pointer without moving it.
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the Name reference, which may be null.
        /// </summary>
        static object get_Name_6(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).Name;
        }
        /// <summary>
        /// Pushes Name onto `__mStack` and returns the next free slot.
        /// </summary>
        static StackObject* CopyToStack_Name_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).Name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// A null v stores null into Name; any non-string type throws.
        /// </summary>
        static void set_Name_6(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).Name = (System.String)v;
        }
        /// <summary>
        /// Resolves the slot to a managed object, converts it to String, and assigns it to Name.
        /// </summary>
        static StackObject* AssignFromStack_Name_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).Name = Name;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the BUpgradeDEC string reference.
        /// </summary>
        static object get_BUpgradeDEC_7(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BUpgradeDEC;
        }
        /// <summary>
        /// Same object-list push as the other string fields, here for BUpgradeDEC.
        /// </summary>
        static StackObject* CopyToStack_BUpgradeDEC_7(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BUpgradeDEC;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_BUpgradeDEC_7(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BUpgradeDEC = (System.String)v;
        }
        /// <summary>
        /// Converts the slot to a String through ToObject and CheckCLRTypes before storing it in
        /// BUpgradeDEC.
        /// </summary>
        static StackObject* AssignFromStack_BUpgradeDEC_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @BUpgradeDEC = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).BUpgradeDEC = BUpgradeDEC;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the AUpgradeDEC string reference.
        /// </summary>
        static object get_AUpgradeDEC_8(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).AUpgradeDEC;
        }
        /// <summary>
        /// Pushes AUpgradeDEC through `__mStack` and advances past the slot it filled.
        /// </summary>
        static StackObject* CopyToStack_AUpgradeDEC_8(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).AUpgradeDEC;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        static void set_AUpgradeDEC_8(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).AUpgradeDEC = (System.String)v;
        }
        /// <summary>
        /// Slot-to-String conversion for AUpgradeDEC, same as the other string setters.
        /// </summary>
        static StackObject* AssignFromStack_AUpgradeDEC_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @AUpgradeDEC = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).AUpgradeDEC = AUpgradeDEC;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the UnlockDEC string reference; this is the last field bound in Register.
        /// </summary>
        static object get_UnlockDEC_9(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeDecConfig)o).UnlockDEC;
        }
        /// <summary>
        /// Pushes UnlockDEC onto `__mStack` and returns the pointer after the written slot.
        /// </summary>
        static StackObject* CopyToStack_UnlockDEC_9(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeDecConfig)o).UnlockDEC;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
        /// <summary>
        /// Casts v to String, so null is allowed and other types throw InvalidCastException.
        /// </summary>
        static void set_UnlockDEC_9(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).UnlockDEC = (System.String)v;
        }
        /// <summary>
        /// Resolves the slot to a managed String and assigns it to UnlockDEC.
        /// </summary>
        static StackObject* AssignFromStack_UnlockDEC_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @UnlockDEC = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Config.BuildingUpgradeDecConfig)o).UnlockDEC = UnlockDEC;
            // Returns the same slot pointer it was given.
            return ptr_of_this_method;
        }


    }
}
