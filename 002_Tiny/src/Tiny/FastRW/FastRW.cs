/*
 * A pool of reusable data objects: CreateData hands out a recycled object (or a new one) and lists
 * it in DataList; RemoveData takes a listed object back for reuse, and ignores one not listed.
 */
using System.Collections.Generic;
using Tiny.FastCollection;

namespace Tiny.FastRW
{
    public class FastRW<T> where T : FastRWData, new()
    {
        private readonly FastList<T> m_DataList;
        private readonly Stack<T> m_FreeList = new Stack<T>();

        public FastRW(int initCacheCount)
        {
            m_DataList = new FastList<T>(initCacheCount);
        }

        public FastList<T> DataList => m_DataList;

        public int Count => m_DataList.Count;

        public T CreateData()
        {
            T data = m_FreeList.Count > 0 ? m_FreeList.Pop() : new T();
            m_DataList.Add(data);
            return data;
        }

        public void RemoveData(T data)
        {
            T[] items = m_DataList.InnerArray;
            for (int i = m_DataList.Count - 1; i >= 0; i--)
            {
                if (items[i] == data)
                {
                    m_DataList.RemoveAt(i);
                    m_FreeList.Push(data);
                    return;
                }
            }
        }

        public void Clear()
        {
            m_DataList.Clear();
            m_FreeList.Clear();
        }
    }
}
