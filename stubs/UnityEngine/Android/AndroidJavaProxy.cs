// Stands in for Unity's AndroidJavaProxy (a C# object implementing a Java interface) and the
// AndroidJavaRunnable delegate. With no Java side, a registered Java stand-in (see
// AndroidJavaObject) calls the proxy's methods through Invoke(methodName, args).
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        public object Invoke(string methodName, params object[] args)
        {
            args = args ?? new object[0];
            var method = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new System.MissingMethodException(GetType().Name, methodName);
            }
            return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, AndroidJavaObject.ToParameters(method.GetParameters(), args), null);
        }
    }
}
