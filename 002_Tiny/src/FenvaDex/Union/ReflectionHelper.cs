/*
 * Calls into SDK modules named by type name, so a caller compiles without a reference to them. A
 * module whose type or method is not there is skipped: the call returns null. InvokeStaticMethod
 * looks the method up among the static ones with the given flags; InvokeSingletonMethod reads the
 * type's static instance property (declared on the type or on a base class) and calls the method
 * on that instance.
 */
using System;
using System.Reflection;

namespace FenvaDex.Union
{
    public static class ReflectionHelper
    {
        public static object InvokeStaticMethod(string typeName, string methodName, BindingFlags flags)
        {
            Type type = FindType(typeName);
            if (type == null)
            {
                return null;
            }

            MethodInfo method = type.GetMethod(methodName, flags | BindingFlags.Static, null, Type.EmptyTypes, null);
            if (method == null)
            {
                return null;
            }

            return method.Invoke(null, null);
        }

        public static object InvokeSingletonMethod(string typeName, string methodName, string instanceProperty)
        {
            Type type = FindType(typeName);
            if (type == null)
            {
                return null;
            }

            PropertyInfo property = type.GetProperty(instanceProperty,
                BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (property == null)
            {
                return null;
            }

            object instance = property.GetValue(null);
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            if (instance == null || method == null)
            {
                return null;
            }

            return method.Invoke(instance, null);
        }

        private static Type FindType(string typeName)
        {
            Type type = Type.GetType(typeName);
            if (type != null)
            {
                return type;
            }

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }

            return null;
        }
    }
}
