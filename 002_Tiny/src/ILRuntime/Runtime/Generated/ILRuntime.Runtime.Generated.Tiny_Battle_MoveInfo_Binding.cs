/*
 * Binds the instance float field totalTime of Tiny.Battle.MoveInfo for interpreted code. Unlike
 * the signal bindings, the accessors here act on the object passed in o rather than on a static
 * field.
 */
using System;
using System.Reflection;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Tiny_Battle_MoveInfo_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type type = typeof(Tiny.Battle.MoveInfo);
            field = type.GetField("totalTime", flag);
            app.RegisterCLRFieldGetter(field, get_totalTime_0);
            app.RegisterCLRFieldSetter(field, set_totalTime_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_totalTime_0, AssignFromStack_totalTime_0);
        }



        /// <summary>
        /// o must be a non-null MoveInfo, otherwise the cast or the field access throws; the float
        /// is boxed on return.
        /// </summary>
        static object get_totalTime_0(ref object o)
        {
            return ((Tiny.Battle.MoveInfo)o).totalTime;
        }
        /// <summary>
        /// The unboxing cast needs v to be a boxed float exactly. A boxed double or int, such as
        /// 2.5 or 3, throws InvalidCastException instead of converting.
        /// </summary>
        static void set_totalTime_0(ref object o, object v)
        {
            ((Tiny.Battle.MoveInfo)o).totalTime = (System.Single)v;
        }
    }
}
