// Stand-in for ILRuntime's AppDomain (ILRuntime.Runtime.Enviorment): the hot-fix assembly is loaded
// with System.Reflection and its methods are called by reflection; adaptors, redirections, field
// bindings and delegate registrations are kept but not needed to run the code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Mono.Cecil.Cil;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Enviorment
{
    /// <summary>
    /// Script code runs as ordinary reflected CLR code: assemblies load in call order, each host
    /// type gets one CLRType whose id is its position in typesById (given on its first GetType
    /// call), and the Register methods only fill the public maps and lists.
    /// </summary>
    public unsafe delegate StackObject* CLRRedirectionDelegate(ILIntepreter intp, StackObject* esp, IList<object> mStack, CLRMethod method, bool isNewObj);
    public delegate object CLRFieldGetterDelegate(ref object target);
    public delegate void CLRFieldSetterDelegate(ref object target, object value);
    public unsafe delegate StackObject* CLRFieldBindingDelegate(ref object target, ILIntepreter intp, StackObject* esp, IList<object> mStack);
    public delegate object CLRCreateDefaultInstanceDelegate();

    public class AppDomain
    {
        private readonly List<Assembly> assemblies = new List<Assembly>();
        private readonly Dictionary<Type, IType> typesByClr = new Dictionary<Type, IType>();
        private readonly List<IType> typesById = new List<IType>();

        public readonly Dictionary<Type, CrossBindingAdaptor> CrossBindingAdaptors = new Dictionary<Type, CrossBindingAdaptor>();
        public readonly Dictionary<MethodBase, CLRRedirectionDelegate> RedirectMap = new Dictionary<MethodBase, CLRRedirectionDelegate>();
        public readonly Dictionary<FieldInfo, CLRFieldGetterDelegate> FieldGetterMap = new Dictionary<FieldInfo, CLRFieldGetterDelegate>();
        public readonly Dictionary<FieldInfo, CLRFieldSetterDelegate> FieldSetterMap = new Dictionary<FieldInfo, CLRFieldSetterDelegate>();
        public readonly Dictionary<FieldInfo, KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>> FieldBindingMap = new Dictionary<FieldInfo, KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>>();
        public readonly Dictionary<Type, CLRCreateDefaultInstanceDelegate> CreateDefaultInstanceMap = new Dictionary<Type, CLRCreateDefaultInstanceDelegate>();

        public DelegateManager DelegateManager { get; }

        public AppDomain()
        {
            DelegateManager = new DelegateManager();
        }

        // The symbol stream (pdb) goes to the runtime with the code so stack traces show lines.
        public void LoadAssembly(Stream stream, Stream symbol, ISymbolReaderProvider symbolReader)
        {
            byte[] dll = ReadAll(stream);
            byte[] pdb = symbol != null ? ReadAll(symbol) : null;
            // The symbolReader argument is ignored in this stub, and the raw pdb bytes go to
            // Assembly.Load. ILRuntime reads the symbols through the provider it is given.
            assemblies.Add(pdb != null && pdb.Length > 0 ? Assembly.Load(dll, pdb) : Assembly.Load(dll));
        }

        private static byte[] ReadAll(Stream s)
        {
            MemoryStream ms = new MemoryStream();
            s.CopyTo(ms);
            return ms.ToArray();
        }

        // Calls the method named `method` with p.Length parameters on the type named `type` (full
        // name) of a loaded assembly; static when instance is null. Returns null when there is none.
        public object Invoke(string type, string method, object instance, params object[] p)
        {
            if (p == null)
                p = new object[0];
            foreach (Assembly a in assemblies)
            {
                Type t = a.GetType(type);
                if (t == null)
                    continue;
                BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy
                    | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != method || m.GetParameters().Length != p.Length)
                        continue;
                    try
                    {
                        return m.Invoke(instance, p);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
                return null;
            }
            return null;
        }

        public IType GetType(Type t)
        {
            IType it;
            if (!typesByClr.TryGetValue(t, out it))
            {
                it = new CLRType(t, this, typesById.Count);
                typesByClr[t] = it;
                typesById.Add(it);
            }
            return it;
        }

        // A type by the id (hash) that a stack slot carries.
        public IType GetType(int hash)
        {
            return hash >= 0 && hash < typesById.Count ? typesById[hash] : null;
        }

        public void RegisterCrossBindingAdaptor(CrossBindingAdaptor adaptor)
        {
            CrossBindingAdaptors[adaptor.BaseCLRType] = adaptor;
        }

        public void RegisterCLRMethodRedirection(MethodBase mi, CLRRedirectionDelegate func)
        {
            if (mi != null)
                RedirectMap[mi] = func;
        }

        public void RegisterCLRFieldGetter(FieldInfo f, CLRFieldGetterDelegate getter)
        {
            if (f != null)
                FieldGetterMap[f] = getter;
        }

        public void RegisterCLRFieldSetter(FieldInfo f, CLRFieldSetterDelegate setter)
        {
            if (f != null)
                FieldSetterMap[f] = setter;
        }

        public void RegisterCLRFieldBinding(FieldInfo f, CLRFieldBindingDelegate copyToStack, CLRFieldBindingDelegate assignFromStack)
        {
            if (f != null)
                FieldBindingMap[f] = new KeyValuePair<CLRFieldBindingDelegate, CLRFieldBindingDelegate>(copyToStack, assignFromStack);
        }

        public void RegisterCLRCreateDefaultInstance(Type t, CLRCreateDefaultInstanceDelegate create)
        {
            CreateDefaultInstanceMap[t] = create;
        }
    }

    // Base of the adaptors that let script classes derive from a host class.
    public abstract class CrossBindingAdaptor
    {
        public abstract Type BaseCLRType { get; }
        public abstract Type AdaptorType { get; }
        public abstract object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance);
    }

    // A host object standing for a script object.
    public interface CrossBindingAdaptorType
    {
        ILTypeInstance ILInstance { get; }
    }

    // Keeps the delegate shapes scripts may pass and the convertors to other delegate types.
    public class DelegateManager
    {
        public readonly List<Type> MethodDelegates = new List<Type>();
        public readonly List<Type> FunctionDelegates = new List<Type>();
        public readonly Dictionary<Type, Func<Delegate, Delegate>> Convertors = new Dictionary<Type, Func<Delegate, Delegate>>();

        public void RegisterDelegateConvertor<T>(Func<Delegate, Delegate> action)
        {
            Convertors[typeof(T)] = action;
        }

        public void RegisterMethodDelegate<T1>() { MethodDelegates.Add(typeof(Action<T1>)); }
        public void RegisterMethodDelegate<T1, T2>() { MethodDelegates.Add(typeof(Action<T1, T2>)); }
        public void RegisterMethodDelegate<T1, T2, T3>() { MethodDelegates.Add(typeof(Action<T1, T2, T3>)); }
        public void RegisterMethodDelegate<T1, T2, T3, T4>() { MethodDelegates.Add(typeof(Action<T1, T2, T3, T4>)); }
        public void RegisterFunctionDelegate<T1, TResult>() { FunctionDelegates.Add(typeof(Func<T1, TResult>)); }
        public void RegisterFunctionDelegate<T1, T2, TResult>() { FunctionDelegates.Add(typeof(Func<T1, T2, TResult>)); }
    }

    public abstract class ValueTypeBinder
    {
    }

    // Writes a value type into stack slots without boxing.
    public abstract class ValueTypeBinder<T> : ValueTypeBinder where T : struct
    {
        public abstract unsafe void PushValue(ref T ins, ILIntepreter intp, StackObject* ptr, IList<object> mStack);
    }
}

namespace ILRuntime.Runtime.CLRBinding
{
    // Binding initialisers registered before the domain exists.
    public static class CLRBindingUtils
    {
        public static readonly List<Action<ILRuntime.Runtime.Enviorment.AppDomain>> BindingActions = new List<Action<ILRuntime.Runtime.Enviorment.AppDomain>>();

        public static void RegisterBindingAction(Action<ILRuntime.Runtime.Enviorment.AppDomain> action)
        {
            BindingActions.Add(action);
        }
    }
}

namespace ILRuntime.Mono.Cecil.Cil
{
    public interface ISymbolReaderProvider
    {
    }
}

namespace ILRuntime.Mono.Cecil.Pdb
{
    // The pdb comes in as a stream; the runtime reads it itself.
    public class PdbReaderProvider : ILRuntime.Mono.Cecil.Cil.ISymbolReaderProvider
    {
    }
}
