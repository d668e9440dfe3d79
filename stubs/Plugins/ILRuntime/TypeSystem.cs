// Stand-in for ILRuntime's type system (ILRuntime.CLR.TypeSystem, ILRuntime.CLR.Method,
// ILRuntime.CLR.Utils): host types wrapped as CLRType, fields addressed by index.
using System;
using System.Reflection;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.CLR.TypeSystem
{
    /// <summary>
    /// Host types are described by reflection alone. CLRType fixes its field order once, when it is
    /// built, from GetFields, and positions in that array are the field ids that stack slots and
    /// bindings carry (GetFieldIndex gives -1 for a field not in it).
    /// </summary>
    public interface IType
    {
        Type TypeForCLR { get; }
    }

    public class CLRType : IType
    {
        private readonly FieldInfo[] fields;

        public Type TypeForCLR { get; }
        public AppDomain AppDomain { get; }
        public int TypeIndex { get; }
        public ValueTypeBinder ValueTypeBinder { get; set; }

        public CLRType(Type clrType, AppDomain appdomain, int typeIndex)
        {
            TypeForCLR = clrType;
            AppDomain = appdomain;
            TypeIndex = typeIndex;
            fields = clrType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        }

        public int GetFieldIndex(FieldInfo field)
        {
            return Array.IndexOf(fields, field);
        }

        public object GetFieldValue(int hash, object target)
        {
            return fields[hash].GetValue(target);
        }

        // A boxed value-type target is changed in place, so there is nothing to write back.
        public void SetFieldValue(int hash, ref object target, object value, bool skipWriteBack = false)
        {
            fields[hash].SetValue(target, value);
        }

        public void SetStaticFieldValue(int hash, object value)
        {
            fields[hash].SetValue(null, value);
        }
    }

    // A script type: instances keep their fields in ILTypeInstance.
    public class ILType : IType
    {
        private ILTypeInstance staticInstance;

        public Type TypeForCLR { get; }

        public ILType(Type type)
        {
            TypeForCLR = type;
        }

        public int FieldCount
        {
            get { return TypeForCLR.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Length; }
        }

        public ILTypeInstance StaticInstance
        {
            get
            {
                if (staticInstance == null)
                    staticInstance = new ILTypeInstance(this, TypeForCLR.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Length);
                return staticInstance;
            }
        }
    }
}

namespace ILRuntime.CLR.Method
{
    using ILRuntime.CLR.TypeSystem;

    public class CLRMethod
    {
        public MethodBase MethodInfo { get; }
        public IType[] GenericArguments { get; }

        public CLRMethod(MethodBase method, AppDomain domain)
        {
            MethodInfo = method;
            if (method.IsGenericMethod)
                GenericArguments = Array.ConvertAll(method.GetGenericArguments(), domain.GetType);
        }
    }
}

namespace ILRuntime.CLR.Utils
{
    using System.Reflection;

    public static class Extensions
    {
        // Turns a value read from a stack slot into the host type a binding expects.
        public static object CheckCLRTypes(this Type type, object obj)
        {
            if (obj == null)
                return null;
            if (obj is ILTypeInstance && type != typeof(ILTypeInstance) && type != typeof(object))
                return ((ILTypeInstance)obj).CLRInstance;
            if (type.IsInstanceOfType(obj))
                return obj;
            if (type.IsEnum)
                return Enum.ToObject(type, obj);
            if (type == typeof(bool))
                return Convert.ToInt32(obj) != 0;
            if (type.IsPrimitive)
                return Convert.ChangeType(obj, type);
            return obj;
        }

        // Whether the generic method, made with these type arguments, has this return type and
        // these parameter types.
        public static bool MatchGenericParameters(this MethodInfo m, Type[] genericArguments, Type returnType, params Type[] parameters)
        {
            if (!m.IsGenericMethodDefinition || m.GetGenericArguments().Length != genericArguments.Length)
                return false;
            MethodInfo made;
            try
            {
                made = m.MakeGenericMethod(genericArguments);
            }
            catch (ArgumentException)
            {
                // The type arguments break the method's constraints.
                return false;
            }
            ParameterInfo[] ps = made.GetParameters();
            if (made.ReturnType != returnType || ps.Length != parameters.Length)
                return false;
            for (int i = 0; i < ps.Length; i++)
            {
                if (ps[i].ParameterType != parameters[i])
                    return false;
            }
            return true;
        }
    }
}
