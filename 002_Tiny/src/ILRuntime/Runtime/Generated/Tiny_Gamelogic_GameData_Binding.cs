/*
 * Lets ILRuntime's interpreter call two bool-returning methods on a GameData instance and read or
 * write its playerInfo field without going through reflection. Register finds each member by
 * reflection and hands the AppDomain delegates to use in its place. The method delegates read
 * their arguments straight from the interpreter's evaluation stack and write the result back into
 * the same stack. The field gets two routes: a getter and setter that work on plain objects, and a
 * copy/assign pair that moves the value to or from a stack slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_Gamelogic_GameData_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly matches only members declared on GameData itself, not inherited ones;
            // Static and Instance together let one flag set serve every lookup here.
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Tiny.Gamelogic.GameData);
            args = new Type[]{typeof(System.Int32), typeof(System.Int32)};
            // The exact (int, int) parameter list picks this overload.
            method = type.GetMethod("CheckGeneralItem", flag, null, args, null);
            // After this call the interpreter runs CheckGeneralItem_0 instead of invoking the
            // method through reflection.
            app.RegisterCLRMethodRedirection(method, CheckGeneralItem_0);
            args = new Type[]{typeof(System.Int32), typeof(System.Int32)};
            method = type.GetMethod("CheckMoney", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CheckMoney_1);

            field = type.GetField("playerInfo", flag);
            app.RegisterCLRFieldGetter(field, get_playerInfo_0);
            app.RegisterCLRFieldSetter(field, set_playerInfo_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_playerInfo_0, AssignFromStack_playerInfo_0);


        }

        static StackObject* CheckGeneralItem_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Arguments sit in call order: the instance, then nItemId, then nNum. The instance is
            // therefore three slots below the top, and that slot also receives the return value.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            // Example: for data.CheckGeneralItem(7, 2), esp-1 holds 2 (nNum) and esp-2 holds 7
            // (nItemId).
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @nNum = (System.Int32)ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @nItemId = (System.Int32)ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            Tiny.Gamelogic.GameData instance_of_this_method = (Tiny.Gamelogic.GameData)typeof(Tiny.Gamelogic.GameData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The instance slot is freed only after its object has been read, because __ret reuses
            // that slot.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.CheckGeneralItem(nItemId, @nNum);

            __ret->ObjectType = ObjectTypes.Integer;
            // On the interpreter stack a bool is an Integer slot holding 1 for true and 0 for
            // false.
            __ret->Value = result_of_this_method ? 1 : 0;
            // The new top is one slot above the result, so the three argument slots become one
            // value.
            return __ret + 1;
        }

        /// <summary>
        /// Uses the same layout as CheckGeneralItem_0: instance at esp-3, nMoneyId at esp-2, nNum
        /// at esp-1, with the bool result written over the instance slot.
        /// </summary>
        static StackObject* CheckMoney_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @nNum = (System.Int32)ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @nMoneyId = (System.Int32)ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            Tiny.Gamelogic.GameData instance_of_this_method = (Tiny.Gamelogic.GameData)typeof(Tiny.Gamelogic.GameData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.CheckMoney(nMoneyId, @nNum);

            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }


        static object get_playerInfo_0(ref object o)
        {
            // playerInfo is an instance field, so o must be a GameData or the cast throws.
            return ((Tiny.Gamelogic.GameData)o).playerInfo;
        }

        static StackObject* CopyToStack_playerInfo_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((Tiny.Gamelogic.GameData)o).playerInfo;
            // PushObject stores the reference in the __ret slot and returns the slot after it.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Unlike the stack path, v is cast directly with no CheckCLRTypes step; a null v clears
        /// the field.
        /// </summary>
        static void set_playerInfo_0(ref object o, object v)
        {
            ((Tiny.Gamelogic.GameData)o).playerInfo = (ProtoVO.PlayerInfo)v;
        }

        static StackObject* AssignFromStack_playerInfo_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The slot's object is run through CheckCLRTypes for PlayerInfo before the cast.
            ProtoVO.PlayerInfo @playerInfo = (ProtoVO.PlayerInfo)typeof(ProtoVO.PlayerInfo).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Tiny.Gamelogic.GameData)o).playerInfo = @playerInfo;
            // Returns the pointer it was given and does not move the stack top.
            return ptr_of_this_method;
        }



    }
}
