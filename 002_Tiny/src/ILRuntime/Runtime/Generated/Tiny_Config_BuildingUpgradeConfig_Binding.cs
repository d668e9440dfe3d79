/*
 * Exposes the ten public fields of BuildingUpgradeConfig to the ILRuntime interpreter, so scripted
 * code can read and write them through these static delegates. Register must run once against an
 * AppDomain before scripted code touches these fields. For each field it looks the field up by
 * name and hands the runtime four delegates. The boxed getter and setter serve object-based
 * access. The CopyToStack and AssignFromStack pair move values directly between the field and an
 * interpreter stack slot: int fields travel as raw integers in the slot, while string fields go
 * through the managed object list __mStack.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using Tiny.Config;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Marked unsafe because the stack delegates read and write StackObject slots through raw
    /// pointers. Every delegate casts o to BuildingUpgradeConfig, so passing any other object
    /// throws InvalidCastException.
    /// </summary>
    unsafe class Tiny_Config_BuildingUpgradeConfig_Binding
    {
        /// <summary>
        /// Registration is keyed by FieldInfo. Each field gets a getter, a setter and a
        /// stack-binding pair, and the suffix number keeps the delegate names unique per field.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on BuildingUpgradeConfig itself,
            // so an inherited field of the same name would not be found. Static is included, but
            // only instance fields are cast and accessed below.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            System.Type type = typeof(global::Tiny.Config.BuildingUpgradeConfig);
            System.Reflection.FieldInfo field;
            // The name strings must match the field names exactly. After a rename, GetField
            // returns null, and that field loses its binding.
            field = type.GetField("UnlockSeat", flag);
            app.RegisterCLRFieldGetter(field, get_UnlockSeat_0);
            app.RegisterCLRFieldSetter(field, set_UnlockSeat_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_UnlockSeat_0, AssignFromStack_UnlockSeat_0);
            field = type.GetField("BuildingId", flag);
            app.RegisterCLRFieldGetter(field, get_BuildingId_1);
            app.RegisterCLRFieldSetter(field, set_BuildingId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_BuildingId_1, AssignFromStack_BuildingId_1);
            // String fields use the same three registrations, but their stack delegates take the
            // object-list path instead of writing the slot's integer value.
            field = type.GetField("UnlockServiceId", flag);
            app.RegisterCLRFieldGetter(field, get_UnlockServiceId_2);
            app.RegisterCLRFieldSetter(field, set_UnlockServiceId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_UnlockServiceId_2, AssignFromStack_UnlockServiceId_2);
            field = type.GetField("NextUnlockServiceId", flag);
            app.RegisterCLRFieldGetter(field, get_NextUnlockServiceId_3);
            app.RegisterCLRFieldSetter(field, set_NextUnlockServiceId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_NextUnlockServiceId_3, AssignFromStack_NextUnlockServiceId_3);
            field = type.GetField("Level", flag);
            app.RegisterCLRFieldGetter(field, get_Level_4);
            app.RegisterCLRFieldSetter(field, set_Level_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_Level_4, AssignFromStack_Level_4);
            field = type.GetField("SkipID", flag);
            app.RegisterCLRFieldGetter(field, get_SkipID_5);
            app.RegisterCLRFieldSetter(field, set_SkipID_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_SkipID_5, AssignFromStack_SkipID_5);
            field = type.GetField("UnlockLevel", flag);
            app.RegisterCLRFieldGetter(field, get_UnlockLevel_6);
            app.RegisterCLRFieldSetter(field, set_UnlockLevel_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_UnlockLevel_6, AssignFromStack_UnlockLevel_6);
            field = type.GetField("BuildingIcon", flag);
            app.RegisterCLRFieldGetter(field, get_BuildingIcon_7);
            app.RegisterCLRFieldSetter(field, set_BuildingIcon_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_BuildingIcon_7, AssignFromStack_BuildingIcon_7);
            field = type.GetField("LevelId", flag);
            app.RegisterCLRFieldGetter(field, get_LevelId_8);
            app.RegisterCLRFieldSetter(field, set_LevelId_8);
            app.RegisterCLRFieldBinding(field, CopyToStack_LevelId_8, AssignFromStack_LevelId_8);
            // Cost is bound as a string field, so scripted code receives text here, not a number.
            field = type.GetField("Cost", flag);
            app.RegisterCLRFieldGetter(field, get_Cost_9);
            app.RegisterCLRFieldSetter(field, set_Cost_9);
            app.RegisterCLRFieldBinding(field, CopyToStack_Cost_9, AssignFromStack_Cost_9);


        }



        /// <summary>
        /// Boxes the int into an object for callers that work with untyped values.
        /// </summary>
        static object get_UnlockSeat_0(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockSeat;
        }

        /// <summary>
        /// Writes the int straight into the slot at __ret. For example, UnlockSeat = 3 sets
        /// ObjectType to Integer and Value to 3, then returns __ret + 1 so the next push lands in
        /// the following slot.
        /// </summary>
        static StackObject* CopyToStack_UnlockSeat_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockSeat;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The unboxing cast needs v to be a boxed Int32 exactly; a boxed long or short throws
        /// InvalidCastException rather than converting.
        /// </summary>
        static void set_UnlockSeat_0(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockSeat = (System.Int32)v;
        }

        /// <summary>
        /// Reads the new value from the slot the interpreter points at and stores it on the
        /// instance. It returns the same pointer, because this delegate consumes no further slots.
        /// </summary>
        static StackObject* AssignFromStack_UnlockSeat_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            // Takes the slot's Value as the int without checking ObjectType. The caller must have
            // put an integer there.
            System.Int32 @UnlockSeat = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockSeat = @UnlockSeat;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Same boxed read as UnlockSeat, for BuildingId.
        /// </summary>
        static object get_BuildingId_1(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).BuildingId;
        }

        /// <summary>
        /// Same single-slot integer push as UnlockSeat. A BuildingId of 1001 leaves Value = 1001 in
        /// the slot and returns __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_BuildingId_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).BuildingId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Needs a boxed Int32, like the other int setters.
        /// </summary>
        static void set_BuildingId_1(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).BuildingId = (System.Int32)v;
        }

        /// <summary>
        /// Same slot-to-field copy as UnlockSeat; the pointer comes back unchanged.
        /// </summary>
        static StackObject* AssignFromStack_BuildingId_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            System.Int32 @BuildingId = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeConfig)o).BuildingId = @BuildingId;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the string reference itself; no boxing is needed for a reference type.
        /// </summary>
        static object get_UnlockServiceId_2(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockServiceId;
        }

        /// <summary>
        /// A string cannot sit in the slot's integer Value, so PushObject records it through
        /// __mStack and returns the next free slot.
        /// </summary>
        static StackObject* CopyToStack_UnlockServiceId_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockServiceId;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v stores null. Any object that is not a string throws InvalidCastException.
        /// </summary>
        static void set_UnlockServiceId_2(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockServiceId = (System.String)v;
        }

        /// <summary>
        /// Because BuildingUpgradeConfig is a reference type, the assignment goes straight to the
        /// shared instance that o refers to.
        /// </summary>
        static StackObject* AssignFromStack_UnlockServiceId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            // ToObject resolves the slot into a managed object using __mStack. CheckCLRTypes
            // converts it to the CLR string type before the cast.
            System.String @UnlockServiceId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, app, __mStack));
            ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockServiceId = @UnlockServiceId;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Same read path as UnlockServiceId, for the second service id.
        /// </summary>
        static object get_NextUnlockServiceId_3(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).NextUnlockServiceId;
        }

        /// <summary>
        /// Same object-list push as UnlockServiceId.
        /// </summary>
        static StackObject* CopyToStack_NextUnlockServiceId_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).NextUnlockServiceId;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Null is accepted; a non-string value throws on the cast.
        /// </summary>
        static void set_NextUnlockServiceId_3(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).NextUnlockServiceId = (System.String)v;
        }

        /// <summary>
        /// Same slot resolution as UnlockServiceId: ToObject, then CheckCLRTypes, then the cast.
        /// </summary>
        static StackObject* AssignFromStack_NextUnlockServiceId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            System.String @NextUnlockServiceId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, app, __mStack));
            ((global::Tiny.Config.BuildingUpgradeConfig)o).NextUnlockServiceId = @NextUnlockServiceId;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxes the int Level for untyped access.
        /// </summary>
        static object get_Level_4(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).Level;
        }

        /// <summary>
        /// Level goes out as a raw integer. A Level of 5 leaves ObjectType Integer and Value 5, and
        /// the returned pointer moves one slot on.
        /// </summary>
        static StackObject* CopyToStack_Level_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).Level;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The value must be a boxed Int32; other numeric boxes fail the unbox.
        /// </summary>
        static void set_Level_4(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).Level = (System.Int32)v;
        }

        /// <summary>
        /// Takes Level from the slot's Value and writes it onto the instance.
        /// </summary>
        static StackObject* AssignFromStack_Level_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            System.Int32 @Level = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeConfig)o).Level = @Level;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxes SkipID for untyped access.
        /// </summary>
        static object get_SkipID_5(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).SkipID;
        }

        /// <summary>
        /// Same one-slot integer push as the other int fields.
        /// </summary>
        static StackObject* CopyToStack_SkipID_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).SkipID;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The unboxing cast needs an exact Int32.
        /// </summary>
        static void set_SkipID_5(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).SkipID = (System.Int32)v;
        }

        /// <summary>
        /// Writes SkipID from the slot; the pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_SkipID_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            System.Int32 @SkipID = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeConfig)o).SkipID = @SkipID;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxes UnlockLevel for untyped access.
        /// </summary>
        static object get_UnlockLevel_6(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockLevel;
        }

        /// <summary>
        /// Raw integer push. An UnlockLevel of 10 yields Value 10 and __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_UnlockLevel_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockLevel;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The unboxing cast needs an exact Int32.
        /// </summary>
        static void set_UnlockLevel_6(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockLevel = (System.Int32)v;
        }

        /// <summary>
        /// Copies the slot's integer into UnlockLevel.
        /// </summary>
        static StackObject* AssignFromStack_UnlockLevel_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            System.Int32 @UnlockLevel = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeConfig)o).UnlockLevel = @UnlockLevel;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the BuildingIcon string reference without boxing.
        /// </summary>
        static object get_BuildingIcon_7(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).BuildingIcon;
        }

        /// <summary>
        /// The string goes through __mStack via PushObject, not into Value.
        /// </summary>
        static StackObject* CopyToStack_BuildingIcon_7(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).BuildingIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Null is stored as null; a non-string throws.
        /// </summary>
        static void set_BuildingIcon_7(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).BuildingIcon = (System.String)v;
        }

        /// <summary>
        /// The slot is turned back into a string through ToObject and CheckCLRTypes before it is
        /// stored.
        /// </summary>
        static StackObject* AssignFromStack_BuildingIcon_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            System.String @BuildingIcon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, app, __mStack));
            ((global::Tiny.Config.BuildingUpgradeConfig)o).BuildingIcon = @BuildingIcon;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Boxes LevelId for untyped access.
        /// </summary>
        static object get_LevelId_8(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).LevelId;
        }

        /// <summary>
        /// Same one-slot integer push as the other int fields.
        /// </summary>
        static StackObject* CopyToStack_LevelId_8(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).LevelId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The unboxing cast needs an exact Int32.
        /// </summary>
        static void set_LevelId_8(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).LevelId = (System.Int32)v;
        }

        /// <summary>
        /// Copies the slot's integer into LevelId on the shared instance.
        /// </summary>
        static StackObject* AssignFromStack_LevelId_8(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            System.Int32 @LevelId = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingUpgradeConfig)o).LevelId = @LevelId;
            return ptr_of_this_method;
        }
        /// <summary>
        /// Returns the Cost string reference directly.
        /// </summary>
        static object get_Cost_9(ref object o)
        {
            return ((global::Tiny.Config.BuildingUpgradeConfig)o).Cost;
        }

        /// <summary>
        /// Cost is a string, so it is pushed through __mStack like the other string fields.
        /// </summary>
        static StackObject* CopyToStack_Cost_9(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingUpgradeConfig)o).Cost;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Null is accepted; a non-string value throws InvalidCastException.
        /// </summary>
        static void set_Cost_9(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingUpgradeConfig)o).Cost = (System.String)v;
        }

        /// <summary>
        /// Last binding: resolves the slot into a string and stores it as Cost, returning the same
        /// slot pointer.
        /// </summary>
        static StackObject* AssignFromStack_Cost_9(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            var app = __intp.AppDomain;
            System.String @Cost = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, app, __mStack));
            ((global::Tiny.Config.BuildingUpgradeConfig)o).Cost = @Cost;
            return ptr_of_this_method;
        }


    }
}
