/*
 * Exposes four fields of Tiny.Config.BuildingServiceLevelUpConfig to the ILRuntime interpreter in
 * the same way as the decoration binding. Register looks each field up and gives the app domain a
 * boxed getter and setter plus a CopyToStack/AssignFromStack pair. Three of the fields are ints
 * and move through the stack slot's Value word. UnlockBUFFICON is a string and moves through the
 * managed object list __mStack.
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
    unsafe class Tiny_Config_BuildingServiceLevelUpConfig_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // With DeclaredOnly, only fields declared directly on BuildingServiceLevelUpConfig are
            // found; an inherited field would make GetField return null.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Tiny.Config.BuildingServiceLevelUpConfig);

            // Each GetField result is used by the three registrations that follow before field is
            // reassigned, so each group must stay together in this order.
            field = type.GetField("NextTypeId", flag);
            app.RegisterCLRFieldGetter(field, get_NextTypeId_0);
            app.RegisterCLRFieldSetter(field, set_NextTypeId_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_NextTypeId_0, AssignFromStack_NextTypeId_0);
            field = type.GetField("UnlockBUFFICON", flag);
            app.RegisterCLRFieldGetter(field, get_UnlockBUFFICON_1);
            app.RegisterCLRFieldSetter(field, set_UnlockBUFFICON_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_UnlockBUFFICON_1, AssignFromStack_UnlockBUFFICON_1);
            field = type.GetField("Proficiency", flag);
            app.RegisterCLRFieldGetter(field, get_Proficiency_2);
            app.RegisterCLRFieldSetter(field, set_Proficiency_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_Proficiency_2, AssignFromStack_Proficiency_2);
            field = type.GetField("Level", flag);
            app.RegisterCLRFieldGetter(field, get_Level_3);
            app.RegisterCLRFieldSetter(field, set_Level_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_Level_3, AssignFromStack_Level_3);


        }



        /// <summary>
        /// Boxes NextTypeId for the object-based getter path.
        /// </summary>
        static object get_NextTypeId_0(ref object o)
        {
            return ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).NextTypeId;
        }

        /// <summary>
        /// A NextTypeId of 3 becomes an Integer slot with Value 3 at __ret, and __ret + 1 is
        /// returned as the next free slot.
        /// </summary>
        static StackObject* CopyToStack_NextTypeId_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).NextTypeId;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Unboxing requires a boxed Int32: null throws NullReferenceException, and a boxed long or
        /// short throws InvalidCastException.
        /// </summary>
        static void set_NextTypeId_0(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).NextTypeId = (System.Int32)v;
        }

        /// <summary>
        /// Takes the int from the slot's Value word with no conversion and returns the pointer
        /// unchanged.
        /// </summary>
        static StackObject* AssignFromStack_NextTypeId_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @NextTypeId = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).NextTypeId = @NextTypeId;
            return ptr_of_this_method;
        }

        static object get_UnlockBUFFICON_1(ref object o)
        {
            return ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).UnlockBUFFICON;
        }

        /// <summary>
        /// A string is a reference, so PushObject places it in __mStack instead of writing it into
        /// the Value word.
        /// </summary>
        static StackObject* CopyToStack_UnlockBUFFICON_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).UnlockBUFFICON;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_UnlockBUFFICON_1(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).UnlockBUFFICON = (System.String)v;
        }

        static StackObject* AssignFromStack_UnlockBUFFICON_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // ToObject resolves the slot to an object and CheckCLRTypes adapts it to System.String
            // before the cast; an object that is not a string throws InvalidCastException.
            System.String @UnlockBUFFICON = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).UnlockBUFFICON = @UnlockBUFFICON;
            return ptr_of_this_method;
        }

        static object get_Proficiency_2(ref object o)
        {
            return ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).Proficiency;
        }

        /// <summary>
        /// Proficiency uses the integer path, so a Proficiency of 250 leaves Integer/250 in the
        /// slot.
        /// </summary>
        static StackObject* CopyToStack_Proficiency_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).Proficiency;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// Follows the same unboxing rule as NextTypeId: only a boxed Int32 is accepted.
        /// </summary>
        static void set_Proficiency_2(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).Proficiency = (System.Int32)v;
        }

        static StackObject* AssignFromStack_Proficiency_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @Proficiency = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).Proficiency = @Proficiency;
            return ptr_of_this_method;
        }

        static object get_Level_3(ref object o)
        {
            return ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).Level;
        }

        /// <summary>
        /// Level is written into the slot like the other ints, and the slot after __ret is
        /// returned.
        /// </summary>
        static StackObject* CopyToStack_Level_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).Level;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        static void set_Level_3(ref object o, object v)
        {
            ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).Level = (System.Int32)v;
        }

        /// <summary>
        /// Assigns Level straight from the slot's Value word and returns the caller's pointer as
        /// is.
        /// </summary>
        static StackObject* AssignFromStack_Level_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @Level = ptr_of_this_method->Value;
            ((global::Tiny.Config.BuildingServiceLevelUpConfig)o).Level = @Level;
            return ptr_of_this_method;
        }





    }
}
