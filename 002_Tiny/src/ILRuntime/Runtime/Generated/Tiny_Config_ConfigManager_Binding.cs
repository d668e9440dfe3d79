/*
 * Lets scripts running inside the ILRuntime interpreter call fixed closed forms of ConfigManager's
 * generic Get and GetDatas methods through native stubs instead of through reflection. Register
 * first groups every public generic method definition of ConfigManager by name. Then, for each
 * config type it needs, it picks the definition whose type arguments, return type and parameter
 * list match, closes it over that type and maps it to one stub. Each stub reads its arguments off
 * the interpreter's stack frame, recovers the ConfigManager instance, calls the real method and
 * writes the result over the frame's lowest slot. Register has to run on the AppDomain before
 * scripts make these calls for the redirections to apply.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    /// <summary>
    /// Holds no state. Each registration block in Register is tied to its stub only by the delegate
    /// passed at registration, for example the RentTenantConfig Get block to Get_2, so the numeric
    /// suffixes mean nothing beyond that pairing.
    /// </summary>
    class Tiny_Config_ConfigManager_Binding
    {
        /// <summary>
        /// Does one lookup per closed method. A method that is not found, because its name is
        /// absent or no overload matches, is skipped with no error, and that call is simply not
        /// redirected.
        /// </summary>
        public unsafe static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Holds the closed generic method just built in each block until it is handed to the
            // AppDomain.
            MethodBase method;
            // Reassigned before each block to the single type argument that block closes over. The
            // same array feeds both the match test and MakeGenericMethod, so the two always agree.
            Type[] genericParams;
            Type type = typeof(global::Tiny.Config.ConfigManager);

            // Maps a method name to all of its open generic definitions. One name can have several
            // overloads, so a list is kept instead of a single MethodInfo, and each block later
            // chooses among them.
            Dictionary<string, List<MethodInfo>> genericMethods = new Dictionary<string, List<MethodInfo>>();
            // Serves as the out target for every TryGetValue below. Each TryGetValue overwrites
            // it, so a value left by one block never reaches the next.
            List<MethodInfo> lst = null;                    
            // With no binding flags, GetMethods returns only public instance and static methods,
            // including inherited public ones. A non-public generic Get or GetDatas would
            // therefore never be registered.
            foreach(var m in type.GetMethods())
            {
                // Only open definitions such as Get<T> are kept, because MakeGenericMethod throws
                // InvalidOperationException when called on a method that is not a generic method
                // definition.
                if(m.IsGenericMethodDefinition)
                {
                    // The first overload seen under a name creates its list, and later overloads
                    // with that name are appended to it.
                    if (!genericMethods.TryGetValue(m.Name, out lst))
                    {
                        lst = new List<MethodInfo>();
                        genericMethods[m.Name] = lst;
                    }
                    lst.Add(m);
                }
            }

            // Every block follows the same pattern: set the type argument, fetch the candidates
            // for the method name, close the first candidate whose shape fits, and register it.
            genericParams = new Type[]{typeof(global::Tiny.Config.RentTenantConfig)};
            // If ConfigManager has no public generic GetDatas, the whole block is skipped and no
            // redirection is made.
            if (genericMethods.TryGetValue("GetDatas", out lst))
            {
                foreach(var m in lst)
                {
                    // The match compares the type argument count with genericParams, then the
                    // return type, then the parameter list. For RentTenantConfig that means a
                    // return of Dictionary<int, RentTenantConfig> and no parameters, which rules
                    // out any GetDatas overload that takes arguments.
                    if(m.MatchGenericParameters(genericParams, typeof(System.Collections.Generic.Dictionary<System.Int32, global::Tiny.Config.RentTenantConfig>), new Type[] { }))
                    {
                        // Produces GetDatas<RentTenantConfig>. The redirection is keyed on this
                        // closed method, so other closings of the same definition are not
                        // affected.
                        method = m.MakeGenericMethod(genericParams);                        
                        // From here on, interpreted calls to this exact closed method run
                        // GetDatas_0.
                        app.RegisterCLRMethodRedirection(method, GetDatas_0);
                        // Stops at the first match, so one closed method is never registered twice
                        // in this block.
                        break;
                    }
                }
            }

            // The Get blocks differ in shape from the GetDatas blocks: they have one int parameter
            // and return T itself, not a dictionary.
            genericParams = new Type[]{typeof(global::Tiny.Config.ActivityConfig)};
            if (genericMethods.TryGetValue("Get", out lst))
            {
                foreach(var m in lst)
                {
                    // For ActivityConfig the match requires the return type ActivityConfig and
                    // exactly one Int32 parameter. An overload of Get with another key type or
                    // more parameters is passed over.
                    if(m.MatchGenericParameters(genericParams, typeof(global::Tiny.Config.ActivityConfig), new Type[] {typeof(System.Int32)}))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, Get_1);
                        break;
                    }
                }
            }

            // The candidate list for Get is fetched again for each type instead of being cached.
            // Each search runs only over the short list gathered for that name.
            genericParams = new Type[]{typeof(global::Tiny.Config.RentTenantConfig)};
            if (genericMethods.TryGetValue("Get", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(global::Tiny.Config.RentTenantConfig), new Type[] {typeof(System.Int32)}))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, Get_2);
                        break;
                    }
                }
            }

            // BuildingBaseConfig is closed here over Get and again further down over GetDatas.
            // These are different method definitions, so the two registrations do not collide.
            genericParams = new Type[]{typeof(global::Tiny.Config.BuildingBaseConfig)};
            if (genericMethods.TryGetValue("Get", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(global::Tiny.Config.BuildingBaseConfig), new Type[] {typeof(System.Int32)}))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, Get_3);
                        break;
                    }
                }
            }

            // Same Get shape with SkipConfigData as both the type argument and the required return
            // type.
            genericParams = new Type[]{typeof(global::Tiny.Config.SkipConfigData)};
            if (genericMethods.TryGetValue("Get", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(global::Tiny.Config.SkipConfigData), new Type[] {typeof(System.Int32)}))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, Get_4);
                        break;
                    }
                }
            }

            // RentRequireConfig is also closed over GetDatas further down, and each closing gets
            // its own stub.
            genericParams = new Type[]{typeof(global::Tiny.Config.RentRequireConfig)};
            if (genericMethods.TryGetValue("Get", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(global::Tiny.Config.RentRequireConfig), new Type[] {typeof(System.Int32)}))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, Get_5);
                        break;
                    }
                }
            }

            // This is the last Get registration. Every block after it targets GetDatas.
            genericParams = new Type[]{typeof(global::Tiny.Config.TipsConfigData)};
            if (genericMethods.TryGetValue("Get", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(global::Tiny.Config.TipsConfigData), new Type[] {typeof(System.Int32)}))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, Get_6);
                        break;
                    }
                }
            }

            // From here on the blocks use the same zero-parameter, dictionary-returning shape as
            // the first block. Only the type argument and the target stub change.
            genericParams = new Type[]{typeof(global::Tiny.Config.BuildingBaseConfig)};
            if (genericMethods.TryGetValue("GetDatas", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(System.Collections.Generic.Dictionary<System.Int32, global::Tiny.Config.BuildingBaseConfig>), new Type[] { }))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, GetDatas_7);
                        break;
                    }
                }
            }

            genericParams = new Type[]{typeof(global::Tiny.Config.BuildingUpgradeConfig)};
            if (genericMethods.TryGetValue("GetDatas", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(System.Collections.Generic.Dictionary<System.Int32, global::Tiny.Config.BuildingUpgradeConfig>), new Type[] { }))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, GetDatas_8);
                        break;
                    }
                }
            }

            // Together with Get_5, this gives scripts both a single-key lookup and the whole table
            // for RentRequireConfig.
            genericParams = new Type[]{typeof(global::Tiny.Config.RentRequireConfig)};
            if (genericMethods.TryGetValue("GetDatas", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(System.Collections.Generic.Dictionary<System.Int32, global::Tiny.Config.RentRequireConfig>), new Type[] { }))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, GetDatas_9);
                        break;
                    }
                }
            }

            genericParams = new Type[]{typeof(global::Tiny.Config.BuildingUpgradeDecConfig)};
            if (genericMethods.TryGetValue("GetDatas", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(System.Collections.Generic.Dictionary<System.Int32, global::Tiny.Config.BuildingUpgradeDecConfig>), new Type[] { }))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, GetDatas_10);
                        break;
                    }
                }
            }

            genericParams = new Type[]{typeof(global::Tiny.Config.BuildingDecorationConfig)};
            if (genericMethods.TryGetValue("GetDatas", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(System.Collections.Generic.Dictionary<System.Int32, global::Tiny.Config.BuildingDecorationConfig>), new Type[] { }))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, GetDatas_11);
                        break;
                    }
                }
            }

            genericParams = new Type[]{typeof(global::Tiny.Config.BuildingServiceLevelUpConfig)};
            if (genericMethods.TryGetValue("GetDatas", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(System.Collections.Generic.Dictionary<System.Int32, global::Tiny.Config.BuildingServiceLevelUpConfig>), new Type[] { }))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, GetDatas_12);
                        break;
                    }
                }
            }

            genericParams = new Type[]{typeof(global::Tiny.Config.ItemConfig)};
            if (genericMethods.TryGetValue("GetDatas", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(System.Collections.Generic.Dictionary<System.Int32, global::Tiny.Config.ItemConfig>), new Type[] { }))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, GetDatas_13);
                        break;
                    }
                }
            }

            // If this match fails, calls to GetDatas<RentDialogConfig> are not routed to
            // GetDatas_14.
            genericParams = new Type[]{typeof(global::Tiny.Config.RentDialogConfig)};
            if (genericMethods.TryGetValue("GetDatas", out lst))
            {
                foreach(var m in lst)
                {
                    if(m.MatchGenericParameters(genericParams, typeof(System.Collections.Generic.Dictionary<System.Int32, global::Tiny.Config.RentDialogConfig>), new Type[] { }))
                    {
                        method = m.MakeGenericMethod(genericParams);                        
                        app.RegisterCLRMethodRedirection(method, GetDatas_14);
                        break;
                    }
                }
            }

        }


        /// <summary>
        /// Stub for GetDatas&lt;RentTenantConfig&gt;. GetDatas takes no arguments, so the frame is
        /// one slot, the instance. The result is written back into that same slot, leaving the
        /// stack depth unchanged.
        /// </summary>
        static unsafe StackObject* GetDatas_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The return slot is the lowest slot of the frame, here the instance slot at __esp
            // minus 1, so the result overwrites the consumed argument.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // StackObject.ToObject fetches the object referenced by the slot through __mStack, and
            // CheckCLRTypes adapts it to the CLR type. The cast throws InvalidCastException for an
            // object that is not a ConfigManager. A null passes the cast but fails at the call
            // below with NullReferenceException.
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Releases the instance slot before the call. The reference is already held in a
            // local, so the object stays reachable while GetDatas runs.
            __intp.Free(ptr_of_this_method);

            // The dictionary is passed on exactly as ConfigManager returns it. No copy is made
            // here.
            var result_of_this_method = instance_of_this_method.GetDatas<global::Tiny.Config.RentTenantConfig>();

            // PushObject stores the reference for the __ret slot in __mStack and returns the
            // pointer just above that slot, which becomes the interpreter's new stack top.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for Get&lt;ActivityConfig&gt;(int). Arguments sit in push order, with the instance
        /// at __esp minus 2 and the key at __esp minus 1. For example, with __esp at slot 10, the
        /// instance is in slot 8 and the key in slot 9, and the result goes to slot 8: two slots
        /// in, one out.
        /// </summary>
        static unsafe StackObject* Get_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Two slots back from __esp covers the instance plus the single key argument.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // An Int32 argument is stored inline in the slot's Value field, so it is read
            // directly, without going through __mStack.
            System.Int32 @key = ptr_of_this_method->Value;
            // The pointer is reused to step down to the instance slot beneath the key.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Only the instance slot is passed to Free. The key was copied out by value above.
            __intp.Free(ptr_of_this_method);

            // Whatever Get returns for this key, including null, is pushed unchanged. No check is
            // made here.
            var result_of_this_method = instance_of_this_method.Get<global::Tiny.Config.ActivityConfig>(@key);

            // The result replaces the instance at __esp minus 2, and the pointer one above it
            // becomes the new stack top.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for Get&lt;RentTenantConfig&gt;(int), with the same two-slot frame as Get_1: key on
        /// top, instance below it.
        /// </summary>
        static unsafe StackObject* Get_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The result lands in the instance slot, so the call shrinks the stack by one slot.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The key must be read before the instance slot is freed, because both are located
            // relative to the same __esp.
            System.Int32 @key = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The same key type serves every Get stub. Only the type argument differs, which
            // selects which table Get reads.
            var result_of_this_method = instance_of_this_method.Get<global::Tiny.Config.RentTenantConfig>(@key);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for Get&lt;BuildingBaseConfig&gt;(int). GetDatas_7 is the separate stub for the
        /// whole BuildingBaseConfig table.
        /// </summary>
        static unsafe StackObject* Get_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Read from Value like the other int keys. A negative or missing key is passed on
            // unchanged for Get to handle.
            System.Int32 @key = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Any exception Get throws propagates out of the stub before anything is pushed.
            var result_of_this_method = instance_of_this_method.Get<global::Tiny.Config.BuildingBaseConfig>(@key);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for Get&lt;SkipConfigData&gt;(int). It works the same way as Get_1, with the return
        /// slot two below __esp.
        /// </summary>
        static unsafe StackObject* Get_4(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @key = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // Throws InvalidCastException if the instance slot holds something other than a
            // ConfigManager.
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The value returned is pushed as an object reference through __mStack.
            var result_of_this_method = instance_of_this_method.Get<global::Tiny.Config.SkipConfigData>(@key);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for Get&lt;RentRequireConfig&gt;(int), paired with GetDatas_9, which returns that
        /// type's whole table.
        /// </summary>
        static unsafe StackObject* Get_5(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @key = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            // The instance is resolved only after the key has been read from the slot above it.
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.Get<global::Tiny.Config.RentRequireConfig>(@key);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for Get&lt;TipsConfigData&gt;(int), the last single-key stub. The stubs after it
        /// wrap GetDatas and have one-slot frames.
        /// </summary>
        static unsafe StackObject* Get_6(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Int32 @key = ptr_of_this_method->Value;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The instance slot is freed before Get runs, and the local keeps the reference alive
            // through the call.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.Get<global::Tiny.Config.TipsConfigData>(@key);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for GetDatas&lt;BuildingBaseConfig&gt;. Like GetDatas_0, it takes the instance from
        /// __esp minus 1 and writes the dictionary back into that slot.
        /// </summary>
        static unsafe StackObject* GetDatas_7(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With no arguments besides the instance, the return slot and the instance slot are
            // the same.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetDatas<global::Tiny.Config.BuildingBaseConfig>();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for GetDatas&lt;BuildingUpgradeConfig&gt;, with a one-slot frame and no change in
        /// stack depth.
        /// </summary>
        static unsafe StackObject* GetDatas_8(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Returns a Dictionary<int, BuildingUpgradeConfig>, matching the return type required
            // at registration.
            var result_of_this_method = instance_of_this_method.GetDatas<global::Tiny.Config.BuildingUpgradeConfig>();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for GetDatas&lt;RentRequireConfig&gt;. It is the whole-table counterpart of the
        /// single-key Get_5.
        /// </summary>
        static unsafe StackObject* GetDatas_9(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetDatas<global::Tiny.Config.RentRequireConfig>();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for GetDatas&lt;BuildingUpgradeDecConfig&gt;, laid out the same way as GetDatas_0.
        /// </summary>
        static unsafe StackObject* GetDatas_10(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // A null instance passes this cast and then throws NullReferenceException at the call
            // below.
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetDatas<global::Tiny.Config.BuildingUpgradeDecConfig>();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for GetDatas&lt;BuildingDecorationConfig&gt;. Its frame and return handling match
        /// the other GetDatas stubs.
        /// </summary>
        static unsafe StackObject* GetDatas_11(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetDatas<global::Tiny.Config.BuildingDecorationConfig>();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for GetDatas&lt;BuildingServiceLevelUpConfig&gt;, with its result written back into
        /// the instance slot.
        /// </summary>
        static unsafe StackObject* GetDatas_12(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetDatas<global::Tiny.Config.BuildingServiceLevelUpConfig>();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for GetDatas&lt;ItemConfig&gt;. Only the type argument on the call distinguishes it
        /// from the other GetDatas stubs.
        /// </summary>
        static unsafe StackObject* GetDatas_13(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The dictionary reference is pushed exactly as returned. Changes a script makes
            // through it act on that same object.
            var result_of_this_method = instance_of_this_method.GetDatas<global::Tiny.Config.ItemConfig>();

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stub for GetDatas&lt;RentDialogConfig&gt;, the last redirection made by Register.
        /// </summary>
        static unsafe StackObject* GetDatas_14(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            global::Tiny.Config.ConfigManager instance_of_this_method = (global::Tiny.Config.ConfigManager)typeof(global::Tiny.Config.ConfigManager).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.GetDatas<global::Tiny.Config.RentDialogConfig>();

            // Returns the pointer above __ret, so after this call the interpreter's stack top is
            // where it was before.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }



    }
}
