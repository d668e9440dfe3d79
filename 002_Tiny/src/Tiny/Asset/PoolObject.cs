/*
 * Manages one pool per asset key. It loads the prefab through ResourceLoader, synchronously or
 * asynchronously, then instantiates Size copies under a holder object named after the key and
 * parks each one inactive at a fixed local position. Free instances sit in a LIFO stack, while
 * m_allObjects tracks every instance created. SpawnOut pops an instance, creating one first when
 * auto-growth is on and the stack is empty; SpawnIn parks it and pushes it back; Clear destroys
 * everything and disposes the loader.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.Asset
{
    public class PoolObject
    {
        /// <summary>
        /// Parking position, applied in the holder's local space.
        /// </summary>
        private static readonly Vector3 m_pos = new Vector3(1000, 0f, 0f);

        private int m_objectCapacity;
        private List<FreeObject> m_allObjects;
        private string m_key;
        private bool m_autoIncrease = false;
        private float m_delayHideTime;
        private Transform m_poolRoot;
        private Transform m_parent;

        private readonly Stack<FreeObject> m_freeObjects = new Stack<FreeObject>();

        private int m_size;
        //资源加载器
        private ResourceLoader m_assetOwner;
        private GameObject m_assetHandle;

        public System.Action<UnityEngine.GameObject> LoadCompleted;
        /// <summary>
        /// The number of instances made when the asset loads; growth through auto-increase does not
        /// change it.
        /// </summary>
        public int Size
        {
            get
            {
                return m_size;
            }
            private set
            {
                m_size = value;
            }
        }

        public bool Initialized { get; private set; } = false;

        /// <summary>
        /// 构造poolobject对象池的实例
        /// </summary>
        /// <param name="key">资源托管key</param>
        /// <param name="parent">依附的挂点</param>
        /// <param name="poolSize">池化大小</param>
        /// <param name="delayHideTime">延迟隐藏时间</param>
        /// <param name="autoIncrease">自动扩张</param>
        /// <param name="async">是否异步加载</param>
        /// <param name="completed">异步加载完成之后的回调</param>
        public PoolObject(string key, Transform parent, int poolSize, float delayHideTime, bool autoIncrease, bool async = false, Action<GameObject> completed = null)
        {
            // Stays false until the load callback has created the instances; with an async load,
            // LoadCompleted marks that point.
            Initialized = false;
            m_key = key;
            m_autoIncrease = autoIncrease;
            Size = poolSize;
            m_poolRoot = parent;
            m_parent = new GameObject(key).transform;
            m_parent.SetParent(m_poolRoot, false);
            m_parent.localPosition = Vector3.zero;
            m_parent.localRotation = Quaternion.identity;
            m_delayHideTime = delayHideTime;
            m_objectCapacity = Size;
            m_allObjects = new List<FreeObject>(m_objectCapacity);
            //完成对象的赋值
            m_assetOwner = new ResourceLoader();
            LoadCompleted = completed;
            LoadAsset(async);
        }

        private void LoadAsset( bool async)
        {
            // Skips loading once a prefab is already held.
            if (m_assetHandle != null) return;
            if (async)
            {
                m_assetOwner.LoadAssetAsync<GameObject>(m_key, LoadAssetCompleted);
            }
            else
            {
                GameObject go = m_assetOwner.LoadAsset<GameObject>(m_key);
                LoadAssetCompleted(go);
            }
        }

        private void LoadAssetCompleted(GameObject handle)
        {
            m_assetHandle = handle;
            for (int i = 0; i < Size; ++i)
            {
                Create();
            }
            Initialized = true;          
            LoadCompleted?.Invoke(handle);
        }

        private void Create()
        {
            GameObject obj = UnityEngine.Object.Instantiate(m_assetHandle);
            UnityEngine.GameObject.DontDestroyOnLoad(obj);
            FreeObject fo = new FreeObject();
            fo.ActiveObject = obj;
            fo.ActiveTransform = obj.transform;
            fo.IsNull = false;
            fo.IsFree = true;
            fo.Key = m_key;
            fo.SetParent(m_parent, m_pos);
            fo.SetActive(false);
            // Each new instance goes both onto the free stack and into the full list.
            PushFreeObject(fo);
            Add(fo);
        }

        private void Add(FreeObject fo)
        {
            m_allObjects.Add(fo);
        }

        private void PushFreeObject(FreeObject fo)
        {
            fo.IsFree = true;
            // Resets the hide countdown every time an instance is returned.
            fo.DelayHideTime = m_delayHideTime;
            m_freeObjects.Push(fo);
        }

        private FreeObject PopFreeObject()
        {
            FreeObject fo = null;
            if (m_freeObjects.Count > 0)
            {
                fo = m_freeObjects.Pop();
                fo.IsFree = false;
                fo.IsNull = false;
            }
            return fo;
        }

        public void SpawnIn(FreeObject fo)
        {
            // Instances from another key are ignored.
            if (fo.Key == m_key)
            {
                fo.SetParent(m_parent, m_pos);
                // With a positive delay the instance stays visible at the parking spot until its
                // countdown runs out; with no delay it is hidden at once.
                if (m_delayHideTime <= 0f)
                {
                    fo.SetActive(false);
                }
                PushFreeObject(fo);
            }
        }

        public FreeObject SpawnOut(bool active)
        {
            FreeObject fo = SpawnOut();
            fo.SetActive(active);
            return fo;
        }

        private FreeObject SpawnOut()
        {
            // Grows by exactly one instance, and only when the stack is empty.
            if (m_autoIncrease && m_freeObjects.Count <= 0)
            {
                Create();
            }
            return PopFreeObject();
        }

        /// <summary>
        /// The entry stays in m_allObjects, marked IsNull, until DeleteNullObject removes it.
        /// </summary>
        public void Destroy(FreeObject fo)
        {
            fo.Destroy();
        }

        public void UpdatePoolObject(float delteTime)
        {
            // Only free instances count down; spawned-out ones are left alone.
            foreach (var fo in m_freeObjects)
            {
                fo.UpdateFreeObject(delteTime);
            }
        }

        public void DeleteNullObject()
        {
            // Walks backwards for RemoveAt. The ActiveObject null test uses Unity's object
            // equality, so it also catches GameObjects destroyed outside the pool. Entries are
            // removed from m_allObjects only.
            for (int i = m_allObjects.Count - 1; i >= 0; --i)
            {
                FreeObject fo = m_allObjects[i];
                if (fo.ActiveObject == null || fo.IsNull)
                {
                    fo.IsNull = true;
                    m_allObjects.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Destroys every tracked instance, then the holder object, then empties both collections
        /// and disposes the loader.
        /// </summary>
        public void Clear()
        {
            var count = m_allObjects.Count;
            for (int i = 0; i < count; i++)
            {
                m_allObjects[i].Destroy();
            }

            if (m_parent != null)
            {
                UnityEngine.Object.Destroy(m_parent.gameObject);
            }
            m_freeObjects.Clear();
            m_allObjects.Clear();
            m_assetOwner.Dispose();
            m_assetHandle = null;
        }
    }
}
