/*
 * Extension methods that read and write fields and properties and invoke methods through their
 * reflection info, with arguments and results passed as object.
 */
using System.Reflection;

namespace FastReflectionLib
{
    public static class FastReflectionExtensions
    {
        public static object FastInvoke(this MethodInfo methodInfo, object instance, params object[] parameters)
        {
            return methodInfo.Invoke(instance, parameters);
        }

        public static object FastGetValue(this FieldInfo fieldInfo, object instance)
        {
            return fieldInfo.GetValue(instance);
        }

        public static void FastSetValue(this PropertyInfo propertyInfo, object instance, object value)
        {
            propertyInfo.SetValue(instance, value);
        }
    }
}
