/*
 * Exposes three fields of RentTenantConfig to the ILRuntime interpreter: the strings RentModel and
 * RentIcon and the integer RentType. Register must run on the AppDomain before interpreted code
 * touches these fields. For each field it installs two kinds of accessor: a boxed getter and
 * setter for access through an object, and a CopyToStack/AssignFromStack pair for when interpreted
 * code loads or stores the field directly. Strings travel through the managed object list __mStack
 * beside the stack, while the integer sits inline in the stack slot's Value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Config_RentTenantConfig_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to fields declared on RentTenantConfig itself, so an
            // inherited field would not be found; Instance and Static let either kind match.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            FieldInfo field;
            Type type = typeof(global::Tiny.Config.RentTenantConfig);

            // Each field gets three registrations that share one FieldInfo: the boxed getter, the
            // boxed setter and the stack binding.
            field = type.GetField("RentModel", flag);
            app.RegisterCLRFieldGetter(field, get_RentModel_0);
            app.RegisterCLRFieldSetter(field, set_RentModel_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_RentModel_0, AssignFromStack_RentModel_0);


            field = type.GetField("RentType", flag);
            app.RegisterCLRFieldGetter(field, get_RentType_1);
            app.RegisterCLRFieldSetter(field, set_RentType_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_RentType_1, AssignFromStack_RentType_1);


            field = type.GetField("RentIcon", flag);
            app.RegisterCLRFieldGetter(field, get_RentIcon_2);
            app.RegisterCLRFieldSetter(field, set_RentIcon_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_RentIcon_2, AssignFromStack_RentIcon_2);

        }



        static object get_RentModel_0(ref object o)
        {
            return ((global::Tiny.Config.RentTenantConfig)o).RentModel;
        }

        /// <summary>
        /// A string is a reference type, so PushObject stores it in __mStack and returns the slot
        /// just after __ret.
        /// </summary>
        static StackObject* CopyToStack_RentModel_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentTenantConfig)o).RentModel;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_RentModel_0(ref object o, object v)
        {
            ((global::Tiny.Config.RentTenantConfig)o).RentModel = (System.String)v;
        }

        /// <summary>
        /// Reads the new value from the slot the interpreter prepared and writes it into the field.
        /// </summary>
        static StackObject* AssignFromStack_RentModel_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject resolves the slot to its object, and CheckCLRTypes converts it to a CLR
            // string before it is stored.
            System.String @RentModel = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.RentTenantConfig)o).RentModel = @RentModel;
            // Returns the incoming slot pointer unchanged, unlike CopyToStack, which advances past
            // the slot it filled.
            return ptr_of_this_method;
        }

        static object get_RentType_1(ref object o)
        {
            return ((global::Tiny.Config.RentTenantConfig)o).RentType;
        }

        static StackObject* CopyToStack_RentType_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentTenantConfig)o).RentType;
            // Integers are written inline: the slot is tagged Integer and the number goes in
            // Value, so nothing is added to __mStack. Returning __ret + 1 marks exactly one slot
            // as filled; for example, RentType 2 leaves Value 2 in that slot.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The direct Int32 unbox throws InvalidCastException for a value boxed as another numeric
        /// type, such as a long, and NullReferenceException for null.
        /// </summary>
        static void set_RentType_1(ref object o, object v)
        {
            ((global::Tiny.Config.RentTenantConfig)o).RentType = (System.Int32)v;
        }

        static StackObject* AssignFromStack_RentType_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Reads the int straight from Value with no type check, mirroring how CopyToStack
            // wrote it.
            System.Int32 @RentType = ptr_of_this_method->Value;

            ((global::Tiny.Config.RentTenantConfig)o).RentType = @RentType;
            return ptr_of_this_method;
        }

        static object get_RentIcon_2(ref object o)
        {
            return ((global::Tiny.Config.RentTenantConfig)o).RentIcon;
        }

        static StackObject* CopyToStack_RentIcon_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.RentTenantConfig)o).RentIcon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A null v stores null; any object that is not a string throws InvalidCastException.
        /// </summary>
        static void set_RentIcon_2(ref object o, object v)
        {
            ((global::Tiny.Config.RentTenantConfig)o).RentIcon = (System.String)v;
        }

        static StackObject* AssignFromStack_RentIcon_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @RentIcon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.RentTenantConfig)o).RentIcon = @RentIcon;
            return ptr_of_this_method;
        }


    }
}
