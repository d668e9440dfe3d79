/*
 * Registers a redirection so that script calls to CLRBindingTestClass.DoSomeTest(int, float) are
 * routed to the DoSomeTest_0 handler.
 */
using System;
using System.Reflection;
using ILRuntime.Runtime.Enviorment;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    internal partial class CLRBindingTestClass_Binding
    {
        public static unsafe void Register(AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            Type type = typeof(global::CLRBindingTestClass);

            Type[] args = new Type[] { typeof(int), typeof(float) };
            // Matches only a public method declared on this type, static or instance, whose
            // parameters are exactly (int, float); GetMethod returns null when none matches.
            MethodBase method = type.GetMethod("DoSomeTest", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, DoSomeTest_0);
        }
    }
}
