/*
 * A one-to-one map that can be looked up from either side. Each first key maps to one second key
 * and back; removing by the first key removes the pair from both sides.
 */
using System.Collections.Generic;

namespace Tiny.Utility
{
    public class DictionaryOneToOne<TFirst, TSecond>
    {
        private readonly Dictionary<TFirst, TSecond> m_FirstToSecond = new Dictionary<TFirst, TSecond>();
        private readonly Dictionary<TSecond, TFirst> m_SecondToFirst = new Dictionary<TSecond, TFirst>();

        public void Add(TFirst first, TSecond second)
        {
            m_FirstToSecond.Add(first, second);
            m_SecondToFirst.Add(second, first);
        }

        public TSecond GetByFirst(TFirst first)
        {
            return m_FirstToSecond[first];
        }

        public TFirst GetBySecond(TSecond second)
        {
            return m_SecondToFirst[second];
        }

        public bool ContainsByFirst(TFirst first)
        {
            return m_FirstToSecond.ContainsKey(first);
        }

        public bool ContainsBySecond(TSecond second)
        {
            return m_SecondToFirst.ContainsKey(second);
        }

        public void RemoveByFirst(TFirst first)
        {
            TSecond second;
            if (m_FirstToSecond.TryGetValue(first, out second))
            {
                m_FirstToSecond.Remove(first);
                m_SecondToFirst.Remove(second);
            }
        }
    }
}
