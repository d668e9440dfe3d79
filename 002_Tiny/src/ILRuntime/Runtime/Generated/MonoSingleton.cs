/*
 * Lets interpreted ILRuntime code read the static Instance property of six closed MonoSingleton<T>
 * types without going through reflection. Each class pairs a Register method with a handler.
 * Register looks up the compiled get_Instance accessor and tells the AppDomain to send calls to it
 * into the handler. The handler reads Instance directly and pushes the result onto the interpreter
 * stack. Register has to run on the AppDomain before scripts call the property, or the redirection
 * does not apply. The handlers take no arguments and keep no state; the only data they touch is
 * the static field behind each Instance property.
 */
namespace ILRuntime.Runtime.Generated
{
    internal class Tiny_Utility_MonoSingleton_1_AdManager_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Static is the flag that matches get_Instance, because the property is static.
            // DeclaredOnly limits the search to members declared on the closed
            // MonoSingleton<AdManager> type itself.
            var flag = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly;
            System.Reflection.MethodBase method;
            System.Type[] param;

            #region Type[] param, get_Instance_0

            // An empty parameter array selects the parameterless overload, which is the shape of a
            // property getter.
            param = new System.Type[] { };
            // A property getter compiles to a method named get_Instance, so the lookup goes by
            // that method name rather than through the PropertyInfo.
            method = typeof(Tiny.Utility.MonoSingleton<Tiny.AdManager>).GetMethod("get_Instance", flag, null, param, null);
            // After this call, the AppDomain runs get_Instance_0 in place of the real accessor
            // whenever interpreted code calls it.
            app.RegisterCLRMethodRedirection(method, get_Instance_0);

            #endregion;
        }

        /// <summary>
        /// __esp points one past the top of the interpreter stack, and __mStack holds the managed
        /// objects that stack slots refer to. The returned pointer becomes the new stack top.
        /// </summary>
        private static unsafe ILRuntime.Runtime.Stack.StackObject* get_Instance_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            var appDomain = __intp.AppDomain;
            // With zero arguments nothing is popped, so the return value goes into the slot at
            // __esp itself. A method with n arguments would start n slots lower.
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 0);


            // Reads the static field directly; if nothing has been stored there yet, the value is
            // null and null goes through the same push below.
            var result_of_this_method = Tiny.Utility.MonoSingleton<Tiny.AdManager>.Instance;

            object ___result_of_this_method = result_of_this_method;
            // A cross-binding adaptor is the CLR wrapper around an object defined in interpreted
            // code. For one, the interpreter receives the wrapped ILInstance, so scripts see their
            // own type rather than the adaptor.
            if (___result_of_this_method is ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)
            {
                return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, ((ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)___result_of_this_method).ILInstance);
            }
            // PushObject writes the result into __ret and returns the slot after it, which leaves
            // exactly one value on the stack.
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }

    /// <summary>
    /// Same redirection as the AdManager binding, but for MonoSingleton&lt;AppController&gt;. Each
    /// closed generic type has its own static Instance, so each one needs its own lookup and
    /// handler.
    /// </summary>
    internal class Tiny_Utility_MonoSingleton_1_AppController_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            var flag = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly;
            System.Reflection.MethodBase method;
            System.Type[] param;

            #region Type[] param, get_Instance_0

            param = new System.Type[] { };
            // The lookup has to name the exact closed type; a get_Instance method found on a
            // different T would redirect a different property.
            method = typeof(Tiny.Utility.MonoSingleton<Tiny.AppController>).GetMethod("get_Instance", flag, null, param, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);

            #endregion;
        }

        private static unsafe ILRuntime.Runtime.Stack.StackObject* get_Instance_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            var appDomain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 0);


            // Reads only the AppController singleton; an unset field pushes null.
            var result_of_this_method = Tiny.Utility.MonoSingleton<Tiny.AppController>.Instance;

            object ___result_of_this_method = result_of_this_method;
            if (___result_of_this_method is ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)
            {
                return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, ((ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)___result_of_this_method).ILInstance);
            }
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }

    /// <summary>
    /// Binding for MonoSingleton&lt;BuildManager&gt;, built the same way as the one above it.
    /// </summary>
    internal class Tiny_Utility_MonoSingleton_1_BuildManager_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            var flag = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly;
            System.Reflection.MethodBase method;
            System.Type[] param;

            #region Type[] param, get_Instance_0

            param = new System.Type[] { };
            method = typeof(Tiny.Utility.MonoSingleton<Tiny.BuildManager>).GetMethod("get_Instance", flag, null, param, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);

            #endregion;
        }

        private static unsafe ILRuntime.Runtime.Stack.StackObject* get_Instance_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            var appDomain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 0);


            // As in the other handlers, a value that is not an adaptor is pushed as the CLR object
            // itself.
            var result_of_this_method = Tiny.Utility.MonoSingleton<Tiny.BuildManager>.Instance;

            object ___result_of_this_method = result_of_this_method;
            if (___result_of_this_method is ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)
            {
                return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, ((ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)___result_of_this_method).ILInstance);
            }
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }

    /// <summary>
    /// Binding for MonoSingleton&lt;GameManager&gt;; its Register has to be called separately from
    /// the others.
    /// </summary>
    internal class Tiny_Utility_MonoSingleton_1_GameManager_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            var flag = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly;
            System.Reflection.MethodBase method;
            System.Type[] param;

            #region Type[] param, get_Instance_0

            param = new System.Type[] { };
            method = typeof(Tiny.Utility.MonoSingleton<Tiny.GameManager>).GetMethod("get_Instance", flag, null, param, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);

            #endregion;
        }

        private static unsafe ILRuntime.Runtime.Stack.StackObject* get_Instance_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            var appDomain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 0);


            // Reads the GameManager singleton field; nothing is popped, so the result takes the
            // slot at __esp.
            var result_of_this_method = Tiny.Utility.MonoSingleton<Tiny.GameManager>.Instance;

            object ___result_of_this_method = result_of_this_method;
            if (___result_of_this_method is ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)
            {
                return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, ((ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)___result_of_this_method).ILInstance);
            }
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }

    /// <summary>
    /// Binding for MonoSingleton&lt;MessageManager&gt;, following the same lookup, redirect and
    /// push steps.
    /// </summary>
    internal class Tiny_Utility_MonoSingleton_1_MessageManager_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            var flag = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly;
            System.Reflection.MethodBase method;
            System.Type[] param;

            #region Type[] param, get_Instance_0

            param = new System.Type[] { };
            method = typeof(Tiny.Utility.MonoSingleton<Tiny.MessageManager>).GetMethod("get_Instance", flag, null, param, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);

            #endregion;
        }

        private static unsafe ILRuntime.Runtime.Stack.StackObject* get_Instance_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            var appDomain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 0);


            // The value read here is handed back to interpreted code, unwrapped if it is an
            // adaptor.
            var result_of_this_method = Tiny.Utility.MonoSingleton<Tiny.MessageManager>.Instance;

            object ___result_of_this_method = result_of_this_method;
            if (___result_of_this_method is ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)
            {
                return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, ((ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)___result_of_this_method).ILInstance);
            }
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }

    /// <summary>
    /// Binding for MonoSingleton&lt;UIManager&gt;, which lives in the Tiny.UIFrame namespace unlike
    /// the other five types.
    /// </summary>
    internal class Tiny_Utility_MonoSingleton_1_UIManager_Binding
    {
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            var flag = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly;
            System.Reflection.MethodBase method;
            System.Type[] param;

            #region Type[] param, get_Instance_0

            param = new System.Type[] { };
            // The closed type here must use Tiny.UIFrame.UIManager, matching the type argument in
            // the handler below.
            method = typeof(Tiny.Utility.MonoSingleton<Tiny.UIFrame.UIManager>).GetMethod("get_Instance", flag, null, param, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);

            #endregion;
        }

        private static unsafe ILRuntime.Runtime.Stack.StackObject* get_Instance_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj)
        {
            var appDomain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* __ret = ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 0);


            // Reads the UIManager singleton, then returns it through the same adaptor check as the
            // other handlers.
            var result_of_this_method = Tiny.Utility.MonoSingleton<Tiny.UIFrame.UIManager>.Instance;

            object ___result_of_this_method = result_of_this_method;
            if (___result_of_this_method is ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)
            {
                return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, ((ILRuntime.Runtime.Enviorment.CrossBindingAdaptorType)___result_of_this_method).ILInstance);
            }
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }

}
