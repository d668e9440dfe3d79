/*
 * Lets interpreted scripts call four Tiny.BuildManager methods and read or write four of its
 * fields without reflection. Register binds each method to a stack handler. It binds each field to
 * two pairs of accessors: an object-based getter and setter, and stack-based copy and assign
 * routines that move the value straight between the live field and a stack slot. Method handlers
 * pop arguments from the top down, pop the BuildManager instance last, call the compiled method,
 * and leave any result in the instance's slot. Returned objects that are cross-binding adaptors
 * are unwrapped, so scripts get back their own instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_BuildManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly restricts both method and field lookups to members declared on
            // BuildManager itself; the Type[] arrays choose the exact overload.
            BindingFlags flag = System.Reflection.BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::Tiny.BuildManager);
            args = new Type[]{typeof(System.String), typeof(System.Boolean), typeof(System.Boolean), typeof(System.Boolean)};
            method = type.GetMethod("CreateHouse", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, CreateHouse_0);
            args = new Type[]{typeof(global::Tiny.House)};
            method = type.GetMethod("OnEnterBuildState", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, OnEnterBuildState_1);
            args = new Type[]{typeof(global::Tiny.House)};
            method = type.GetMethod("OnEnterDisplayState", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, OnEnterDisplayState_2);
            // The empty type array selects the parameterless overload of OnExitDisplayState.
            args = new Type[]{};
            method = type.GetMethod("OnExitDisplayState", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, OnExitDisplayState_3);

            // Each field gets the same four accessors, so whichever path the interpreter takes,
            // object-based or stack-based, it reads or writes the live field on the BuildManager.
            field = type.GetField("buildType", flag);
            app.RegisterCLRFieldGetter(field, get_buildType_0);
            app.RegisterCLRFieldSetter(field, set_buildType_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_buildType_0, AssignFromStack_buildType_0);
            field = type.GetField("curHouse", flag);
            app.RegisterCLRFieldGetter(field, get_curHouse_1);
            app.RegisterCLRFieldSetter(field, set_curHouse_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_curHouse_1, AssignFromStack_curHouse_1);
            field = type.GetField("cameraCrtl", flag);
            app.RegisterCLRFieldGetter(field, get_cameraCrtl_2);
            app.RegisterCLRFieldSetter(field, set_cameraCrtl_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_cameraCrtl_2, AssignFromStack_cameraCrtl_2);
            field = type.GetField("camera3D", flag);
            app.RegisterCLRFieldGetter(field, get_camera3D_3);
            app.RegisterCLRFieldSetter(field, set_camera3D_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_camera3D_3, AssignFromStack_camera3D_3);


        }


        static StackObject* CreateHouse_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The frame holds the instance plus four arguments, five slots; the result overwrites
            // the bottom (instance) slot, so the stack ends four entries shorter.
            StackObject* __ret = ILIntepreter.Minus(__esp, 5);

            // Arguments are popped in reverse. For a script call CreateHouse("a", true, false,
            // true), the top slot holds isShow = true, the next holds isHadWall = false, then
            // isChange = true, then id "a", with the instance lowest.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A Boolean is stored as an int in Value, and only exactly 1 maps to true; any other
            // value, zero included, gives false. These inline primitive slots are not freed.
            System.Boolean @isShow = ptr_of_this_method->Value == 1;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Boolean @isHadWall = ptr_of_this_method->Value == 1;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            System.Boolean @isChange = ptr_of_this_method->Value == 1;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            // The string lives on the managed stack, so its slot is freed once the value has been
            // copied into a local.
            System.String @id = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 5);
            global::Tiny.BuildManager instance_of_this_method = (global::Tiny.BuildManager)typeof(global::Tiny.BuildManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The arguments go back in declaration order, undoing the reverse pop above.
            var result_of_this_method = instance_of_this_method.CreateHouse(@id, @isChange, @isHadWall, @isShow);

            object obj_result_of_this_method = result_of_this_method;
            // If the returned object is a CrossBindingAdaptorType, the script-side instance it
            // wraps is pushed instead of the adaptor, so the script receives its own object.
            if(obj_result_of_this_method is CrossBindingAdaptorType)
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* OnEnterBuildState_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two slots are popped, the instance and house; since the method is void, nothing is
            // pushed, and returning the instance slot's address leaves the stack with both entries
            // removed.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The house argument is on top, so it is taken and freed before the instance beneath
            // it.
            global::Tiny.House @house = (global::Tiny.House)typeof(global::Tiny.House).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.BuildManager instance_of_this_method = (global::Tiny.BuildManager)typeof(global::Tiny.BuildManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.OnEnterBuildState(@house);

            return __ret;
        }

        static StackObject* OnEnterDisplayState_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Same handling as OnEnterBuildState_1: house is popped from the top and the instance
            // from the slot below.
            global::Tiny.House @house = (global::Tiny.House)typeof(global::Tiny.House).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.BuildManager instance_of_this_method = (global::Tiny.BuildManager)typeof(global::Tiny.BuildManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.OnEnterDisplayState(@house);

            return __ret;
        }

        static StackObject* OnExitDisplayState_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Only the instance is on the stack, so the frame is a single slot, which is dropped
            // on return because the method pushes no result.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.BuildManager instance_of_this_method = (global::Tiny.BuildManager)typeof(global::Tiny.BuildManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.OnExitDisplayState();

            return __ret;
        }


        /// <summary>
        /// Object-based read registered through RegisterCLRFieldGetter; the cast requires o to be a
        /// BuildManager, and the value is returned as an object.
        /// </summary>
        static object get_buildType_0(ref object o)
        {
            return ((global::Tiny.BuildManager)o).buildType;
        }

        /// <summary>
        /// Stack-based read: it pushes buildType into the slot at __ret and returns the pointer
        /// that PushObject gives back.
        /// </summary>
        static StackObject* CopyToStack_buildType_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.BuildManager)o).buildType;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// v must already be an InBuildType; no conversion is done on this path.
        /// </summary>
        static void set_buildType_0(ref object o, object v)
        {
            ((global::Tiny.BuildManager)o).buildType = (global::Tiny.Gamelogic.InBuildType)v;
        }

        static StackObject* AssignFromStack_buildType_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // CheckCLRTypes adapts the object read from the slot to InBuildType, and the explicit
            // cast then applies it to the live field.
            global::Tiny.Gamelogic.InBuildType @buildType = (global::Tiny.Gamelogic.InBuildType)typeof(global::Tiny.Gamelogic.InBuildType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.BuildManager)o).buildType = @buildType;
            // The slot pointer passed in is returned unchanged.
            return ptr_of_this_method;
        }

        static object get_curHouse_1(ref object o)
        {
            // The object-based read returns curHouse as stored, without the adaptor unwrapping
            // that the stack path below applies.
            return ((global::Tiny.BuildManager)o).curHouse;
        }

        static StackObject* CopyToStack_curHouse_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.BuildManager)o).curHouse;
            // Same adaptor unwrapping as CreateHouse: a House that is a CrossBindingAdaptorType
            // reaches the script as the script instance it wraps.
            object obj_result_of_this_method = result_of_this_method;
            if(obj_result_of_this_method is CrossBindingAdaptorType)
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_curHouse_1(ref object o, object v)
        {
            ((global::Tiny.BuildManager)o).curHouse = (global::Tiny.House)v;
        }

        static StackObject* AssignFromStack_curHouse_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The value read from the slot is adapted to House and stored directly on the live
            // BuildManager.
            global::Tiny.House @curHouse = (global::Tiny.House)typeof(global::Tiny.House).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.BuildManager)o).curHouse = @curHouse;
            return ptr_of_this_method;
        }

        static object get_cameraCrtl_2(ref object o)
        {
            return ((global::Tiny.BuildManager)o).cameraCrtl;
        }

        static StackObject* CopyToStack_cameraCrtl_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.BuildManager)o).cameraCrtl;
            object obj_result_of_this_method = result_of_this_method;
            // cameraCrtl also passes through the adaptor check, so a MainCameraController that is
            // a CrossBindingAdaptorType is returned to the script as its wrapped instance.
            if(obj_result_of_this_method is CrossBindingAdaptorType)
                return ILIntepreter.PushObject(__ret, __mStack, ((CrossBindingAdaptorType)obj_result_of_this_method).ILInstance);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_cameraCrtl_2(ref object o, object v)
        {
            ((global::Tiny.BuildManager)o).cameraCrtl = (global::MainCameraController)v;
        }

        static StackObject* AssignFromStack_cameraCrtl_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Mirrors the other AssignFromStack routines: the value is read from the slot, adapted
            // to MainCameraController, and stored on the live BuildManager.
            global::MainCameraController @cameraCrtl = (global::MainCameraController)typeof(global::MainCameraController).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.BuildManager)o).cameraCrtl = @cameraCrtl;
            return ptr_of_this_method;
        }

        static object get_camera3D_3(ref object o)
        {
            return ((global::Tiny.BuildManager)o).camera3D;
        }

        static StackObject* CopyToStack_camera3D_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((global::Tiny.BuildManager)o).camera3D;
            // camera3D is pushed directly, with no adaptor check, unlike curHouse and cameraCrtl.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_camera3D_3(ref object o, object v)
        {
            ((global::Tiny.BuildManager)o).camera3D = (UnityEngine.Camera)v;
        }

        static StackObject* AssignFromStack_camera3D_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The value is read from the slot, adapted to UnityEngine.Camera, and stored on the
            // live BuildManager; the slot pointer returned below is the one passed in.
            UnityEngine.Camera @camera3D = (UnityEngine.Camera)typeof(UnityEngine.Camera).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((global::Tiny.BuildManager)o).camera3D = @camera3D;
            return ptr_of_this_method;
        }



    }
}
