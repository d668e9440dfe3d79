/*
 * Redirects four GameManager calls made by interpreted code to direct CLR calls: LoadAsset
 * specialised for Sprite, OpenContextFromConfig, LoadSprite and IsUnLockDevelopInfo. Register must
 * run on the AppDomain first. It collects the generic method definitions by name so that the
 * Sprite instantiation of LoadAsset can be built, then finds the other methods by their exact
 * parameter lists. Each redirect reads its one argument from the top stack slot and the
 * GameManager instance from the slot beneath. It then calls the method and writes any result into
 * the instance's slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe class Tiny_GameManager_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
            MethodBase method;
            Type type = typeof(global::Tiny.GameManager);
            // Groups public generic method definitions by name; GetMethods() is called here
            // without the flag, so inherited public methods are included too.
            Dictionary<string, List<MethodInfo>> genericMethods = new Dictionary<string, List<MethodInfo>>();
            List<MethodInfo> lst = null;                    
            foreach(var m in type.GetMethods())
            {
                if(m.IsGenericMethodDefinition)
                {
                    // Overloads can share a name, so each name maps to a list, created the first
                    // time that name is seen.
                    if (!genericMethods.TryGetValue(m.Name, out lst))
                    {
                        lst = new List<MethodInfo>();
                        genericMethods[m.Name] = lst;
                    }
                    lst.Add(m);
                }
            }

            Type[] genericArgs;
            Type[] args;
            genericArgs = new Type[]{typeof(UnityEngine.Sprite)};
            if (genericMethods.TryGetValue("LoadAsset", out lst))
            {
                foreach(var m in lst)
                {
                    // A candidate must accept Sprite as its type argument, return Sprite and take
                    // one string. The first match is closed with MakeGenericMethod and registered,
                    // and the loop stops; if nothing matches, LoadAsset<Sprite> gets no
                    // redirection.
                    if(m.MatchGenericParameters(genericArgs, typeof(UnityEngine.Sprite), new Type[]{typeof(System.String)}))
                    {
                        method = m.MakeGenericMethod(genericArgs);
                        app.RegisterCLRMethodRedirection(method, LoadAsset_0);
                        break;
                    }
                }
            }
            // These lookups use the flag and exact argument types, so only a public method
            // declared on GameManager itself with that signature is found.
            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("OpenContextFromConfig", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, OpenContextFromConfig_1);

            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("LoadSprite", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, LoadSprite_2);

            args = new Type[]{typeof(System.Int32)};
            method = type.GetMethod("IsUnLockDevelopInfo", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, IsUnLockDevelopInfo_3);
        }


        /// <summary>
        /// Two slots are consumed and one is produced: __ret is __esp - 2, so the returned Sprite
        /// overwrites the instance slot and PushObject returns __ret + 1.
        /// </summary>
        static StackObject* LoadAsset_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The path string is converted and its slot freed before the instance slot is read.
            System.String path = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.GameManager instance_of_this_method = (global::Tiny.GameManager)typeof(global::Tiny.GameManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.LoadAsset<UnityEngine.Sprite>(path);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* OpenContextFromConfig_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The int argument is read from Value and not freed, because an integer slot keeps
            // nothing in __mStack; only the instance slot needs Free.
            System.Int32 configId = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.GameManager instance_of_this_method = (global::Tiny.GameManager)typeof(global::Tiny.GameManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.OpenContextFromConfig(configId);

            // OpenContextFromConfig returns void, so returning __ret drops both slots and pushes
            // nothing.
            return __ret;
        }

        static StackObject* LoadSprite_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The string argument goes through ToObject and CheckCLRTypes and then releases its
            // slot, like the path argument of LoadAsset_0.
            System.String imagePath = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.GameManager instance_of_this_method = (global::Tiny.GameManager)typeof(global::Tiny.GameManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.LoadSprite(imagePath);

            // The sprite result is pushed as an object into the slot the instance occupied.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* IsUnLockDevelopInfo_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Like configId, this int comes straight from Value and needs no Free.
            System.Int32 development = ptr_of_this_method->Value;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.GameManager instance_of_this_method = (global::Tiny.GameManager)typeof(global::Tiny.GameManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.IsUnLockDevelopInfo(development);

            // The bool is returned as an Integer slot, 1 for true and 0 for false. If development
            // 5 is unlocked, the caller finds 1 where the instance was, and __ret + 1 marks that
            // single slot as filled.
            __ret->ObjectType = ObjectTypes.Integer;
            __ret->Value = result_of_this_method ? 1 : 0;
            return __ret + 1;
        }

    }
}
