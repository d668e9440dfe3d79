/*
 * Lazy singleton base: the first read of Instance creates T with its parameterless constructor
 * under a lock, so concurrent first reads share one object. Every later read also takes the lock
 * and then returns the stored instance.
 */
namespace Tiny.Utility
{
    public abstract class Singleton<T> where T : class, new()
    {
        private static T instance = null;
        public static T Instance
        {
            get
            {
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = new T();
                    }
                }
                return instance;
            }
        }

        protected Singleton()
        {
        }

        private static readonly object locker = new object();
    }
}
