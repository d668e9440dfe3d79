/*
 * Lazily creates one shared T on first Instance access, with a double-checked lock around
 * creation. Despose clears it, so the next access builds a fresh instance.
 */
namespace HotFix_Project
{
    public class Singleton<T> where T : new()
    {
        private static T m_instance = default(T);
        private static object m_object = new object();
        protected Singleton()
        {
        }
        public static void Despose()
        {
            m_instance = default(T);
        }
        public static T Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (m_object)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new T();
                        }
                    }
                }
                return m_instance;
            }
        }
    }
}
