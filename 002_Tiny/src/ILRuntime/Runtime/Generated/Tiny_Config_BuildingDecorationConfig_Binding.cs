/*
 * Exposes six fields of Tiny.Config.BuildingDecorationConfig to the ILRuntime interpreter so
 * scripts can read and write them directly. Register looks each field up once and gives the app
 * domain two kinds of accessor for it. The first is a getter and setter that pass the value as a
 * boxed object. The second is a CopyToStack/AssignFromStack pair that moves the value straight
 * between the field and an interpreter stack slot. The four int fields travel through the slot's
 * Value word, while the list and the two strings travel through the managed object list __mStack.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Config_BuildingDecorationConfig_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on BuildingDecorationConfig
            // itself, so a field inherited from a base type is not found and GetField returns
            // null; Instance together with Static lets either kind of field match.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Tiny.Config.BuildingDecorationConfig);

            // The single field variable is reused, so each group of three registrations must
            // follow its own GetField; the numeric suffix on the delegate names ties the four
            // accessors of one field together.
            field = type.GetField("RequireId", flag);
            app.RegisterCLRFieldGetter(field, get_RequireId_0);
            app.RegisterCLRFieldSetter(field, set_RequireId_0);
            // The binding pair is the stack-level path: CopyToStack pushes the field's value for a
            // script read, and AssignFromStack stores a value taken from the stack for a script
            // write.
            app.RegisterCLRFieldBinding(field, CopyToStack_RequireId_0, AssignFromStack_RequireId_0);
            field = type.GetField("TypeId", flag);
            app.RegisterCLRFieldGetter(field, get_TypeId_1);
            app.RegisterCLRFieldSetter(field, set_TypeId_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_TypeId_1, AssignFromStack_TypeId_1);
            field = type.GetField("BuildingId", flag);
            app.RegisterCLRFieldGetter(field, get_BuildingId_2);
            app.RegisterCLRFieldSetter(field, set_BuildingId_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_BuildingId_2, AssignFromStack_BuildingId_2);
            field = type.GetField("PositionId", flag);
            app.RegisterCLRFieldGetter(field, get_PositionId_3);
            app.RegisterCLRFieldSetter(field, set_PositionId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_PositionId_3, AssignFromStack_PositionId_3);
            field = type.GetField("RequireIcon", flag);
            app.RegisterCLRFieldGetter(field, get_RequireIcon_4);
            app.RegisterCLRFieldSetter(field, set_RequireIcon_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_RequireIcon_4, AssignFromStack_RequireIcon_4);
            field = type.GetField("TenantSpeak1", flag);
            app.RegisterCLRFieldGetter(field, get_TenantSpeak1_5);
            app.RegisterCLRFieldSetter(field, set_TenantSpeak1_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_TenantSpeak1_5, AssignFromStack_TenantSpeak1_5);


        }



        /// <summary>
        /// Returns the int boxed as object, so every read through this path boxes, unlike
        /// CopyToStack below.
        /// </summary>
        static object get_RequireId_0(ref object o)
        {
            return ((global::Tiny.Config.BuildingDecorationConfig)o).RequireId;
        }

        /// <summary>
        /// Writes the value into the slot at __ret without boxing; a RequireId of 7 leaves a slot
        /// of type Integer with Value 7, and the returned __ret + 1 is where the next push lands.
        /// </summary>
        static StackObject* CopyToStack_RequireId_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingDecorationConfig)o).RequireId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxes v as Int32, so v must be a boxed int: null throws NullReferenceException, and a
        /// boxed value of another numeric type such as long throws InvalidCastException.
        /// </summary>
        static void set_RequireId_0(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingDecorationConfig)o).RequireId = (System.Int32)v;
        }

        /// <summary>
        /// Reads the int straight from the slot's Value word and hands back ptr_of_this_method
        /// unchanged, so any popping is left to the caller.
        /// </summary>
        static StackObject* AssignFromStack_RequireId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @RequireId = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingDecorationConfig)o).RequireId = @RequireId;
            return ptr_of_this_method;
        }

        static object get_TypeId_1(ref object o)
        {
            return ((global::Tiny.Config.BuildingDecorationConfig)o).TypeId;
        }

        static StackObject* CopyToStack_TypeId_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingDecorationConfig)o).TypeId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_TypeId_1(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingDecorationConfig)o).TypeId = (System.Int32)v;
        }

        static StackObject* AssignFromStack_TypeId_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @TypeId = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingDecorationConfig)o).TypeId = @TypeId;
            return ptr_of_this_method;
        }

        static object get_BuildingId_2(ref object o)
        {
            return ((global::Tiny.Config.BuildingDecorationConfig)o).BuildingId;
        }

        static StackObject* CopyToStack_BuildingId_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingDecorationConfig)o).BuildingId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_BuildingId_2(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingDecorationConfig)o).BuildingId = (System.Int32)v;
        }

        static StackObject* AssignFromStack_BuildingId_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @BuildingId = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingDecorationConfig)o).BuildingId = @BuildingId;
            return ptr_of_this_method;
        }

        static object get_PositionId_3(ref object o)
        {
            return ((global::Tiny.Config.BuildingDecorationConfig)o).PositionId;
        }

        /// <summary>
        /// PositionId is a reference type, so it goes through PushObject, which keeps the reference
        /// in __mStack; the script receives the very List held by the config, so changes it makes
        /// to the list are seen by the config object.
        /// </summary>
        static StackObject* CopyToStack_PositionId_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingDecorationConfig)o).PositionId;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The cast lets null through and throws InvalidCastException for any object that is not a
        /// List&lt;int&gt;.
        /// </summary>
        static void set_PositionId_3(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingDecorationConfig)o).PositionId = (System.Collections.Generic.List<System.Int32>)v;
        }

        static StackObject* AssignFromStack_PositionId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // StackObject.ToObject turns the slot into an object, taking reference values from
            // __mStack, and CheckCLRTypes adapts it to List<int> before the cast; the reference is
            // stored as is, not copied.
            System.Collections.Generic.List<System.Int32> @PositionId = (System.Collections.Generic.List<System.Int32>)typeof(System.Collections.Generic.List<System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Config.BuildingDecorationConfig)o).PositionId = @PositionId;
            return ptr_of_this_method;
        }

        static object get_RequireIcon_4(ref object o)
        {
            return ((global::Tiny.Config.BuildingDecorationConfig)o).RequireIcon;
        }

        /// <summary>
        /// Same object path as PositionId: the string reference goes into __mStack through
        /// PushObject rather than into the slot's Value word.
        /// </summary>
        static StackObject* CopyToStack_RequireIcon_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingDecorationConfig)o).RequireIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_RequireIcon_4(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingDecorationConfig)o).RequireIcon = (System.String)v;
        }

        static StackObject* AssignFromStack_RequireIcon_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Uses the same ToObject then CheckCLRTypes route as the list, followed by a string
            // cast.
            System.String @RequireIcon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Config.BuildingDecorationConfig)o).RequireIcon = @RequireIcon;
            return ptr_of_this_method;
        }

        static object get_TenantSpeak1_5(ref object o)
        {
            return ((global::Tiny.Config.BuildingDecorationConfig)o).TenantSpeak1;
        }

        static StackObject* CopyToStack_TenantSpeak1_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingDecorationConfig)o).TenantSpeak1;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Follows the same pattern as RequireIcon; the string cast lets null through.
        /// </summary>
        static void set_TenantSpeak1_5(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingDecorationConfig)o).TenantSpeak1 = (System.String)v;
        }

        /// <summary>
        /// As with the other writes, the value is read from the slot the pointer names, and the
        /// pointer is returned unchanged.
        /// </summary>
        static StackObject* AssignFromStack_TenantSpeak1_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @TenantSpeak1 = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Config.BuildingDecorationConfig)o).TenantSpeak1 = @TenantSpeak1;
            return ptr_of_this_method;
        }





    }
}
