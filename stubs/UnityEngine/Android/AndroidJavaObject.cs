// Stands in for Unity's JNI bridge (AndroidJavaObject / AndroidJavaClass). There is no Java side:
// an unregistered Java class constructs, does nothing and answers default values. A Java class
// name registered with AndroidJavaClass.Register(name, type) is served by that C# type: the
// constructor builds an instance, Call/Get/Set reach its public instance methods, fields and
// properties by name, CallStatic/GetStatic its static ones. Plain C# objects the
// stand-in returns come back wrapped in an AndroidJavaObject. There is no JNI reference to
// release, so Dispose does nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Type> standIns = new Dictionary<string, Type>();

        internal Type standInType;
        internal object target;

        public AndroidJavaObject(string className, params object[] args)
        {
            if (className != null && standIns.TryGetValue(className, out standInType) && !(this is AndroidJavaClass))
            {
                target = Construct(standInType, args ?? new object[0]);
            }
        }

        AndroidJavaObject(object target)
        {
            this.target = target;
            standInType = target.GetType();
        }

        public void Dispose()
        {
        }

        internal static void RegisterStandIn(string className, Type standIn)
        {
            if (standIn == null) standIns.Remove(className);
            else standIns[className] = standIn;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(target, methodName, args, false);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(target, methodName, args, false));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args, true);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(null, methodName, args, true));
        }

        public T Get<T>(string fieldName)
        {
            return Convert<T>(GetMember(target, fieldName, false));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Convert<T>(GetMember(null, fieldName, true));
        }

        public void Set<T>(string fieldName, T val)
        {
            SetMember(target, fieldName, val);
        }

        bool Served(bool isStatic)
        {
            return standInType != null && (isStatic || target != null);
        }

        object Invoke(object on, string methodName, object[] args, bool isStatic)
        {
            if (!Served(isStatic)) return null;
            args = args ?? new object[0];
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            // Methods are matched by name and argument count only, and the first one found is
            // taken. Unity instead picks the Java method whose JNI signature fits the argument
            // types, so overloads with the same number of arguments are not told apart here.
            var method = standInType.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException(standInType.Name, methodName);
            }
            return method.Invoke(on, BindingFlags.DoNotWrapExceptions, null, ToParameters(method.GetParameters(), args), null);
        }

        object GetMember(object on, string name, bool isStatic)
        {
            if (!Served(isStatic)) return null;
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            var field = standInType.GetField(name, flags);
            if (field != null) return field.GetValue(on);
            var property = standInType.GetProperty(name, flags);
            if (property != null) return property.GetValue(on);
            throw new MissingFieldException(standInType.Name, name);
        }

        void SetMember(object on, string name, object value)
        {
            if (!Served(false)) return;
            var flags = BindingFlags.Public | BindingFlags.Instance;
            var field = standInType.GetField(name, flags);
            if (field != null)
            {
                field.SetValue(on, ToParameter(field.FieldType, value));
                return;
            }
            var property = standInType.GetProperty(name, flags);
            if (property == null) throw new MissingFieldException(standInType.Name, name);
            property.SetValue(on, ToParameter(property.PropertyType, value));
        }

        static object Construct(Type type, object[] args)
        {
            var ctor = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == args.Length);
            if (ctor == null) throw new MissingMethodException(type.Name, ".ctor");
            return ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, ToParameters(ctor.GetParameters(), args), null);
        }

        internal static object[] ToParameters(ParameterInfo[] parameters, object[] args)
        {
            var result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                result[i] = ToParameter(parameters[i].ParameterType, args[i]);
            }
            return result;
        }

        // A stand-in receives the C# object behind a wrapped handle unless it asks for the handle;
        // a proxy method asking for a handle gets a plain object wrapped.
        internal static object ToParameter(Type type, object arg)
        {
            if (arg is AndroidJavaObject handle && !type.IsInstanceOfType(handle) && handle.target != null)
            {
                return handle.target;
            }
            if (arg != null && !(arg is AndroidJavaObject) && type == typeof(AndroidJavaObject))
            {
                return new AndroidJavaObject(arg);
            }
            // When both types are IConvertible, the value is changed to the expected type: an int
            // given for a long parameter arrives as a long. Unity's bridge does no such
            // conversion; it looks for a Java method whose signature fits the types it is given.
            if (arg != null && !type.IsInstanceOfType(arg) && arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
            {
                return System.Convert.ChangeType(arg, type);
            }
            return arg;
        }

        static T Convert<T>(object value)
        {
            if (value == null) return default(T);
            return (T)ToParameter(typeof(T), value);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public static void Register(string className, Type standIn)
        {
            RegisterStandIn(className, standIn);
        }
    }
}
