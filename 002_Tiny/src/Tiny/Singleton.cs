/*
 * Lazy singleton base for classes in the Tiny namespaces. Its Instance is the one of
 * Tiny.Utility.Singleton<T>, declared again here so that lookups of Tiny.Singleton<T>'s own members
 * (the hot-fix bindings) find it: Tiny.Singleton<T>.Instance and Tiny.Utility.Singleton<T>.Instance
 * return the same object for a given T.
 */
namespace Tiny
{
    public abstract class Singleton<T> : Utility.Singleton<T> where T : class, new()
    {
        public static new T Instance => Utility.Singleton<T>.Instance;
    }
}
