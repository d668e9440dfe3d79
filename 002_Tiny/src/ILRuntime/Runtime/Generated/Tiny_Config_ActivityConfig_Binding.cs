/*
 * Gives interpreted scripts direct access to the six fields of ActivityConfig. Register looks up
 * each field by name and hands the interpreter two pairs of static delegates for it. The get_/set_
 * pair works on boxed values passed as object, while the CopyToStack_/AssignFromStack_ pair moves
 * values straight between the field and the interpreter's evaluation stack. Five fields are
 * strings, held as references in the managed object list __mStack, and Duration is an Int32 stored
 * inline in the stack slot. Register has to run on the AppDomain before scripts touch these
 * fields, or the delegates are not in place.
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
    /// take and return raw StackObject pointers.
    /// </summary>
    unsafe class Tiny_Config_ActivityConfig_Binding
    {
        /// <summary>
        /// Each field gets the same three calls on the reused local field, so a new field needs its
        /// own block and four matching delegates following this pattern.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // With DeclaredOnly, fields inherited from a base class are not matched, and GetField
            // returns null for any name that is not an exact declared instance field, so renaming
            // a field in ActivityConfig means changing its string here too.
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            Type type = typeof(global::Tiny.Config.ActivityConfig);
            FieldInfo field;
            field = type.GetField("EntranceNPC", flag);
            app.RegisterCLRFieldGetter(field, get_EntranceNPC_0);
            app.RegisterCLRFieldSetter(field, set_EntranceNPC_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_EntranceNPC_0, AssignFromStack_EntranceNPC_0);
            field = type.GetField("NPCPath", flag);
            app.RegisterCLRFieldGetter(field, get_NPCPath_1);
            app.RegisterCLRFieldSetter(field, set_NPCPath_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_NPCPath_1, AssignFromStack_NPCPath_1);
            field = type.GetField("Name", flag);
            app.RegisterCLRFieldGetter(field, get_Name_2);
            app.RegisterCLRFieldSetter(field, set_Name_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_Name_2, AssignFromStack_Name_2);
            field = type.GetField("Icon", flag);
            app.RegisterCLRFieldGetter(field, get_Icon_3);
            app.RegisterCLRFieldSetter(field, set_Icon_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_Icon_3, AssignFromStack_Icon_3);
            field = type.GetField("Dec", flag);
            app.RegisterCLRFieldGetter(field, get_Dec_4);
            app.RegisterCLRFieldSetter(field, set_Dec_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_Dec_4, AssignFromStack_Dec_4);
            field = type.GetField("Duration", flag);
            app.RegisterCLRFieldGetter(field, get_Duration_5);
            app.RegisterCLRFieldSetter(field, set_Duration_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_Duration_5, AssignFromStack_Duration_5);
        }



        /// <summary>
        /// The cast throws InvalidCastException if o is not an ActivityConfig, and the field access
        /// throws NullReferenceException if o is null.
        /// </summary>
        static object get_EntranceNPC_0(ref object o)
        {
            return ((global::Tiny.Config.ActivityConfig)o).EntranceNPC;
        }

        /// <summary>
        /// Reference-type values go through ILIntepreter.PushObject, which fills the slot at __ret
        /// with an entry in __mStack and returns the pointer the interpreter continues from.
        /// </summary>
        static StackObject* CopyToStack_EntranceNPC_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.ActivityConfig)o).EntranceNPC;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The string cast lets null through but throws InvalidCastException for any value that is
        /// not a string.
        /// </summary>
        static void set_EntranceNPC_0(ref object o, object v)
        {
            ((global::Tiny.Config.ActivityConfig)o).EntranceNPC = (System.String)v;
        }

        /// <summary>
        /// Fetches the value the script left in the slot, converts it to a CLR string with
        /// CheckCLRTypes, writes it to the field, and returns the same pointer because nothing was
        /// pushed.
        /// </summary>
        static StackObject* AssignFromStack_EntranceNPC_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @EntranceNPC = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.ActivityConfig)o).EntranceNPC = @EntranceNPC;
            return ptr_of_this_method;
        }

        static object get_NPCPath_1(ref object o)
        {
            return ((global::Tiny.Config.ActivityConfig)o).NPCPath;
        }

        static StackObject* CopyToStack_NPCPath_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.ActivityConfig)o).NPCPath;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_NPCPath_1(ref object o, object v)
        {
            ((global::Tiny.Config.ActivityConfig)o).NPCPath = (System.String)v;
        }

        static StackObject* AssignFromStack_NPCPath_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @NPCPath = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.ActivityConfig)o).NPCPath = @NPCPath;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Name, Icon and Dec below use the same four-delegate string pattern as EntranceNPC, and
        /// only the field they read or write differs.
        /// </summary>
        static object get_Name_2(ref object o)
        {
            return ((global::Tiny.Config.ActivityConfig)o).Name;
        }

        static StackObject* CopyToStack_Name_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.ActivityConfig)o).Name;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Name_2(ref object o, object v)
        {
            ((global::Tiny.Config.ActivityConfig)o).Name = (System.String)v;
        }

        static StackObject* AssignFromStack_Name_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Name = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.ActivityConfig)o).Name = @Name;
            return ptr_of_this_method;
        }

        static object get_Icon_3(ref object o)
        {
            return ((global::Tiny.Config.ActivityConfig)o).Icon;
        }

        static StackObject* CopyToStack_Icon_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.ActivityConfig)o).Icon;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Icon_3(ref object o, object v)
        {
            ((global::Tiny.Config.ActivityConfig)o).Icon = (System.String)v;
        }

        static StackObject* AssignFromStack_Icon_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Icon = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.ActivityConfig)o).Icon = @Icon;
            return ptr_of_this_method;
        }

        static object get_Dec_4(ref object o)
        {
            return ((global::Tiny.Config.ActivityConfig)o).Dec;
        }

        static StackObject* CopyToStack_Dec_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.ActivityConfig)o).Dec;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Dec_4(ref object o, object v)
        {
            ((global::Tiny.Config.ActivityConfig)o).Dec = (System.String)v;
        }

        static StackObject* AssignFromStack_Dec_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @Dec = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ((global::Tiny.Config.ActivityConfig)o).Dec = @Dec;
            return ptr_of_this_method;
        }

        static object get_Duration_5(ref object o)
        {
            return ((global::Tiny.Config.ActivityConfig)o).Duration;
        }

        /// <summary>
        /// Duration is an Int32, so it bypasses __mStack: the slot is tagged Integer, Value holds
        /// the number, and __ret + 1 is returned because exactly one slot was filled. A Duration of
        /// 30 leaves an Integer slot holding 30.
        /// </summary>
        static StackObject* CopyToStack_Duration_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.Config.ActivityConfig)o).Duration;
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method;
            return __ret + 1;
        }

        /// <summary>
        /// The cast unboxes, so v must be a boxed Int32 exactly, and a boxed long or short throws
        /// InvalidCastException even when its number would fit.
        /// </summary>
        static void set_Duration_5(ref object o, object v)
        {
            ((global::Tiny.Config.ActivityConfig)o).Duration = (System.Int32)v;
        }

        /// <summary>
        /// Takes the slot's Value as the int without looking at ObjectType, so it relies on the
        /// interpreter having left an integer there, and it returns the pointer unchanged.
        /// </summary>
        static StackObject* AssignFromStack_Duration_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @Duration = ptr_of_this_method->Value;

            ((global::Tiny.Config.ActivityConfig)o).Duration = @Duration;
            return ptr_of_this_method;
        }
    }
}
