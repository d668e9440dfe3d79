/*
 * Lets interpreted scripts read and write the eight fields of BuildingBaseConfig without
 * reflection, using the same scheme as the activity record's bindings. Register resolves each
 * field by name and gives the interpreter a boxed getter and setter, plus a pair that moves values
 * directly between the field and an evaluation-stack slot. Type, TypeId and UnlockSequence are
 * Int32 and are stored inline in the slot. Prefabs, PageDec, Name and Icon are strings, and
 * ServiceId is a List<int>; both of these kinds are kept as references in the managed list
 * __mStack. Register must be called on the AppDomain before scripts access these fields.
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
    /// Holds no state because every member is static, and it is unsafe because the stack delegates
    /// work with raw StackObject pointers.
    /// </summary>
    unsafe class Tiny_Config_BuildingBaseConfig_Binding
    {
        /// <summary>
        /// Every block follows the same order on the reused local field: GetField, then the boxed
        /// getter, the boxed setter and the stack binding for that FieldInfo.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Only instance fields declared directly on BuildingBaseConfig are matched, so if a
            // field is renamed or moved into a base class, GetField returns null for that name.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Tiny.Config.BuildingBaseConfig);
            FieldInfo field;
            // The field named Type is the record's own Int32 field, not System.Type, and it is
            // looked up by string like all the others.
            field = type.GetField("Type", flag);
            app.RegisterCLRFieldGetter(field, get_Type_0);
            app.RegisterCLRFieldSetter(field, set_Type_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_Type_0, AssignFromStack_Type_0);
            field = type.GetField("Prefabs", flag);
            app.RegisterCLRFieldGetter(field, get_Prefabs_1);
            app.RegisterCLRFieldSetter(field, set_Prefabs_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Prefabs_1, AssignFromStack_Prefabs_1);
            field = type.GetField("TypeId", flag);
            app.RegisterCLRFieldGetter(field, get_TypeId_2);
            app.RegisterCLRFieldSetter(field, set_TypeId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_TypeId_2, AssignFromStack_TypeId_2);
            field = type.GetField("PageDec", flag);
            app.RegisterCLRFieldGetter(field, get_PageDec_3);
            app.RegisterCLRFieldSetter(field, set_PageDec_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_PageDec_3, AssignFromStack_PageDec_3);
            field = type.GetField("Name", flag);
            app.RegisterCLRFieldGetter(field, get_Name_4);
            app.RegisterCLRFieldSetter(field, set_Name_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_Name_4, AssignFromStack_Name_4);
            field = type.GetField("ServiceId", flag);
            app.RegisterCLRFieldGetter(field, get_ServiceId_5);
            app.RegisterCLRFieldSetter(field, set_ServiceId_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_ServiceId_5, AssignFromStack_ServiceId_5);
            field = type.GetField("UnlockSequence", flag);
            app.RegisterCLRFieldGetter(field, get_UnlockSequence_6);
            app.RegisterCLRFieldSetter(field, set_UnlockSequence_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_UnlockSequence_6, AssignFromStack_UnlockSequence_6);
            field = type.GetField("Icon", flag);
            app.RegisterCLRFieldGetter(field, get_Icon_7);
            app.RegisterCLRFieldSetter(field, set_Icon_7);
            app.RegisterCLRFieldBinding(field, CopyToStack_Icon_7, AssignFromStack_Icon_7);
        }



        /// <summary>
        /// Boxes the Int32 field, and a null o or one of the wrong type throws on the cast.
        /// </summary>
        static object get_Type_0(ref object o)
        {
            return ((global::Tiny.Config.BuildingBaseConfig)o).Type;
        }

        /// <summary>
        /// Int32 fields skip __mStack: the slot is tagged Integer, Value holds the number, and
        /// __ret + 1 is returned because one slot was filled. A Type of 3 leaves an Integer slot
        /// holding 3.
        /// </summary>
        static StackObject* CopyToStack_Type_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingBaseConfig)o).Type;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The cast unboxes, so v must be a boxed Int32, and a boxed long holding the same number
        /// throws InvalidCastException.
        /// </summary>
        static void set_Type_0(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingBaseConfig)o).Type = (System.Int32)v;
        }

        /// <summary>
        /// Reads Value straight from the slot without checking ObjectType, relying on the
        /// interpreter to have put an integer there, and returns the unchanged pointer because
        /// nothing was pushed.
        /// </summary>
        static StackObject* AssignFromStack_Type_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @Type = ptr_of_this_method->Value;

            ((global::Tiny.Config.BuildingBaseConfig)o).Type = @Type;
            return ptr_of_this_method;
        }

        static object get_Prefabs_1(ref object o)
        {
            return ((global::Tiny.Config.BuildingBaseConfig)o).Prefabs;
        }

        /// <summary>
        /// Strings go through PushObject, which fills the slot at __ret with a reference held in
        /// __mStack and returns the pointer to continue from.
        /// </summary>
        static StackObject* CopyToStack_Prefabs_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingBaseConfig)o).Prefabs;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v is stored as null, and any value that is not a string throws
        /// InvalidCastException.
        /// </summary>
        static void set_Prefabs_1(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingBaseConfig)o).Prefabs = (System.String)v;
        }

        /// <summary>
        /// StackObject.ToObject fetches what the script stored, and CheckCLRTypes turns it into a
        /// CLR string before it replaces Prefabs.
        /// </summary>
        static StackObject* AssignFromStack_Prefabs_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Prefabs = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.BuildingBaseConfig)o).Prefabs = @Prefabs;
            return ptr_of_this_method;
        }

        static object get_TypeId_2(ref object o)
        {
            return ((global::Tiny.Config.BuildingBaseConfig)o).TypeId;
        }

        static StackObject* CopyToStack_TypeId_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingBaseConfig)o).TypeId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_TypeId_2(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingBaseConfig)o).TypeId = (System.Int32)v;
        }

        /// <summary>
        /// Uses the same inline-integer read as Type, so TypeId takes whatever number the slot's
        /// Value holds.
        /// </summary>
        static StackObject* AssignFromStack_TypeId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @TypeId = ptr_of_this_method->Value;

            ((global::Tiny.Config.BuildingBaseConfig)o).TypeId = @TypeId;
            return ptr_of_this_method;
        }

        /// <summary>
        /// PageDec and Name below use the same string path as Prefabs, and only the field they
        /// touch differs.
        /// </summary>
        static object get_PageDec_3(ref object o)
        {
            return ((global::Tiny.Config.BuildingBaseConfig)o).PageDec;
        }

        static StackObject* CopyToStack_PageDec_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingBaseConfig)o).PageDec;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_PageDec_3(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingBaseConfig)o).PageDec = (System.String)v;
        }

        static StackObject* AssignFromStack_PageDec_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @PageDec = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.BuildingBaseConfig)o).PageDec = @PageDec;
            return ptr_of_this_method;
        }

        static object get_Name_4(ref object o)
        {
            return ((global::Tiny.Config.BuildingBaseConfig)o).Name;
        }

        static StackObject* CopyToStack_Name_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingBaseConfig)o).Name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Name_4(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingBaseConfig)o).Name = (System.String)v;
        }

        static StackObject* AssignFromStack_Name_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.BuildingBaseConfig)o).Name = @Name;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Returns the record's own List&lt;int&gt; reference, not a copy, so a caller that adds or
        /// removes entries changes the config record itself.
        /// </summary>
        static object get_ServiceId_5(ref object o)
        {
            return ((global::Tiny.Config.BuildingBaseConfig)o).ServiceId;
        }

        /// <summary>
        /// The list is a reference type, so like the strings it is pushed through __mStack rather
        /// than stored inline.
        /// </summary>
        static StackObject* CopyToStack_ServiceId_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingBaseConfig)o).ServiceId;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Accepts only a List&lt;int&gt; or null, and a list of another element type or an int[]
        /// fails the cast with InvalidCastException.
        /// </summary>
        static void set_ServiceId_5(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingBaseConfig)o).ServiceId = (System.Collections.Generic.List<System.Int32>)v;
        }

        /// <summary>
        /// CheckCLRTypes converts the script's value to List&lt;int&gt; before it replaces the
        /// record's current list.
        /// </summary>
        static StackObject* AssignFromStack_ServiceId_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Collections.Generic.List<System.Int32> @ServiceId = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.BuildingBaseConfig)o).ServiceId = @ServiceId;
            return ptr_of_this_method;
        }

        static object get_UnlockSequence_6(ref object o)
        {
            return ((global::Tiny.Config.BuildingBaseConfig)o).UnlockSequence;
        }

        /// <summary>
        /// UnlockSequence is stored inline like Type, so an UnlockSequence of 5 leaves an Integer
        /// slot holding 5 and returns __ret + 1.
        /// </summary>
        static StackObject* CopyToStack_UnlockSequence_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingBaseConfig)o).UnlockSequence;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_UnlockSequence_6(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingBaseConfig)o).UnlockSequence = (System.Int32)v;
        }

        /// <summary>
        /// Like the other Int32 bindings, it assumes the slot holds an integer and reads Value
        /// directly.
        /// </summary>
        static StackObject* AssignFromStack_UnlockSequence_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @UnlockSequence = ptr_of_this_method->Value;

            ((global::Tiny.Config.BuildingBaseConfig)o).UnlockSequence = @UnlockSequence;
            return ptr_of_this_method;
        }

        static object get_Icon_7(ref object o)
        {
            return ((global::Tiny.Config.BuildingBaseConfig)o).Icon;
        }

        static StackObject* CopyToStack_Icon_7(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingBaseConfig)o).Icon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Icon_7(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingBaseConfig)o).Icon = (System.String)v;
        }

        /// <summary>
        /// Icon follows the same string path as Prefabs and Name: convert with CheckCLRTypes,
        /// assign, then return the unchanged pointer.
        /// </summary>
        static StackObject* AssignFromStack_Icon_7(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Icon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.BuildingBaseConfig)o).Icon = @Icon;
            return ptr_of_this_method;
        }
    }
}
