/*
 * A growable list that exposes its backing array (InnerArray) for loops over the first Count
 * items. RemoveAt keeps the order of the remaining items.
 */
using System;

namespace Tiny.FastCollection
{
    public class FastList<T>
    {
        private T[] m_Items;
        private int m_Count;

        public FastList() : this(4)
        {
        }

        public FastList(int capacity)
        {
            m_Items = new T[Math.Max(capacity, 1)];
        }

        public int Count => m_Count;

        public T[] InnerArray => m_Items;

        public T this[int index]
        {
            get { return m_Items[index]; }
            set { m_Items[index] = value; }
        }

        public void Add(T item)
        {
            if (m_Count == m_Items.Length)
            {
                Array.Resize(ref m_Items, m_Items.Length * 2);
            }

            m_Items[m_Count++] = item;
        }

        public void RemoveAt(int index)
        {
            m_Count--;
            if (index < m_Count)
            {
                Array.Copy(m_Items, index + 1, m_Items, index, m_Count - index);
            }

            m_Items[m_Count] = default(T);
        }

        public void Clear()
        {
            Array.Clear(m_Items, 0, m_Count);
            m_Count = 0;
        }
    }
}
