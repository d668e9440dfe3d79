/*
 * Groups per-key PoolObject sub-pools, hangs their holder objects under PoolManager.PoolRoot, and
 * registers itself with PoolManager on construction so it receives periodic updates.
 * PoolManager.Init must run first. SpawnOut builds a missing sub-pool on demand; SpawnIn returns
 * an instance to the sub-pool named by its Key; Destory destroys an instance without returning it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.Asset
{
    /// <summary>
    /// 对象池
    /// </summary>
    public class Pool
    {
        private Transform m_parent;
        private Dictionary<string, PoolObject> m_poolObjects = new Dictionary<string, PoolObject>();

        public Pool()
        {
            // Before PoolManager.Init, PoolRoot is null and reading transform throws a
            // NullReferenceException.
            m_parent = PoolManager.PoolRoot.transform;
            PoolManager.Add(this);
        }

        /// <summary>
        /// 根据key创建一个poolobject对象池
        /// </summary>
        /// <param name="key">资源路径</param>
        /// <param name="poolSize">池子容量</param>
        /// <param name="delayHideTime">延迟隐藏时间</param>
        /// <param name="autoIncrease">是否会自动增长，设置true，当池子满的时候会自动实例化一个对象添加到池子里</param>
        /// <param name="async">是否异步加载</param>
        /// <param name="completed">异步加载完成之后的回调</param>
        public void Create(string key, int poolSize, float delayHideTime = 0f, bool autoIncrease = false, bool async = false, Action<GameObject> completed = null)
        {
            // A second Create for an existing key does nothing, so its new size, delay or callback
            // are ignored.
            PoolObject po = Get(key);
            if (po == null)
            {
                PoolObject p = new PoolObject(key, m_parent, poolSize, delayHideTime, autoIncrease, async, completed);
                Add(key, p);
            }
        }

        private void Add(string key, PoolObject po)
        {
            if (!m_poolObjects.ContainsKey(key))
            {
                m_poolObjects.Add(key, po);
            }
        }

        public void Remove(string key)
        {
            PoolObject po = Get(key);
            if (po != null)
            {
                po.Clear();
                m_poolObjects.Remove(key);
            }
        }

        private PoolObject Get(string key)
        {
            PoolObject po = null;
            m_poolObjects.TryGetValue(key, out po);
            return po;
        }

        /// <summary>
        /// Forwards the elapsed time to each sub-pool, which counts down the hide delay of its free
        /// instances.
        /// </summary>
        public void UpdatePool(float delteTime)
        {
            foreach (var item in m_poolObjects)
            {
                item.Value.UpdatePoolObject(delteTime);
            }
        }

        public void DeleteNullObject()
        {
            foreach (var item in m_poolObjects)
            {
                item.Value.DeleteNullObject();
            }
        }

        /// <summary>
        /// 清除对象池
        /// </summary>
        public void Clear()
        {
            // Each sub-pool destroys its instances and holder object and disposes its loader
            // before the map is emptied.
            foreach (var item in m_poolObjects.Values)
            {
                item.Clear();
            }
            m_poolObjects.Clear();
        }

        public void SpawnIn(FreeObject fo)
        {
            // Destroyed instances, and instances whose key has no sub-pool here, are ignored and
            // stay where they are.
            if (fo.IsNull) return;
            PoolObject po = Get(fo.Key);
            if (po != null)
            {
                po.SpawnIn(fo);
            }
        }

        /// <summary>
        /// 从池子里取出一个对象，没有对应key的池子时会自动创建
        /// </summary>
        /// <param name="key"></param>
        /// <param name="active"></param>
        /// <returns></returns>
        public FreeObject SpawnOut(string key, bool active = true)
        {
            PoolObject po = Get(key);
            if (po == null)
            {
                // Creates a sub-pool with one instance, no hide delay, auto-growth and a
                // synchronous load, so later spawns for this key add one instance whenever the
                // stack is empty.
                Create(key, 1, 0, true);
                po = Get(key);
            }
            var fo = po.SpawnOut(active);
            return fo;
        }

        public FreeObject SpawnOut(string key, Vector3 pos, bool active)
        {
            var fo = SpawnOut(key, active);
            fo.SetPosition(pos);
            return fo;
        }

        public FreeObject SpawnOut(string key, Vector3 pos, Quaternion rotation, bool active = true)
        {
            var fo = SpawnOut(key, active);
            fo.SetPosition(pos, rotation);
            return fo;
        }

        public FreeObject SpawnOut(string key, Transform parent, bool worldPositionStays = false, bool active = true)
        {
            var fo = SpawnOut(key, active);
            fo.SetParent(parent, worldPositionStays);
            return fo;
        }

        /// <summary>
        /// pos is a local position relative to parent.
        /// </summary>
        public FreeObject SpawnOut(string key, Transform parent, Vector3 pos,
         bool active)
        {
            var fo = SpawnOut(key, active);
            fo.SetParent(parent, pos);
            return fo;
        }

        public FreeObject SpawnOut(string key, Transform parent, Vector3 pos, Quaternion rotation,
         bool active)
        {
            var fo = SpawnOut(key, active);
            fo.SetParent(parent, pos, rotation);
            return fo;
        }

        /// <summary>
        /// Only the GameObject is destroyed; the entry stays in the sub-pool's list until a
        /// DeleteNullObject sweep removes it.
        /// </summary>
        public void Destory(FreeObject fo)
        {
            if (fo.IsNull) return;
            PoolObject po = Get(fo.Key);
            if (po != null)
            {
                po.Destroy(fo);
            }
        }
    }
}
