/*
 * Contracts for reflection helpers: invokers for constructors and methods, accessors for fields
 * and properties, and a cache and a factory keyed by TKey. Arguments and results are passed as
 * object, so value types are boxed.
 */
namespace FastReflectionLib
{
    public interface IConstructorInvoker
    {
        object Invoke(params object[] parameters);
    }

    public interface IFastReflectionCache<TKey, TValue>
    {
        TValue Get(TKey key);
    }

    public interface IFastReflectionFactory<TKey, TValue>
    {
        TValue Create(TKey key);
    }

    public interface IFieldAccessor
    {
        object GetValue(object instance);
    }

    public interface IMethodInvoker
    {
        object Invoke(object instance, params object[] parameters);
    }

    public interface IPropertyAccessor
    {
        object GetValue(object instance);

        void SetValue(object instance, object value);
    }
}
