/*
 * Keeps a static registry of every Pool. Init creates a persistent PoolRoot with a PoolMono, whose
 * Update drives UpdatePool each frame. UpdatePool runs two timers: every 300 seconds it sweeps
 * destroyed entries from all pools, and, if a positive check interval was given, it passes the
 * accumulated time to every pool so that free instances count down their delayed hide. FreeObject
 * wraps one pooled instance together with its state flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.Asset
{
    public class PoolManager
    {
        public static GameObject PoolRoot { get; private set; }
        /// <summary>
        /// Guards Init against running twice and makes UpdatePool a no-op before Init.
        /// </summary>
        public static bool Initialized { get; private set; } = false;

        static float m_clearNullObjectInterval = 300f; // 每5分钟删除一次空对象
        static float m_clearNullObjectTimeCounter = 0f;

        /// <summary>
        /// Zero or less turns off hide checks, so free instances with a delay are never hidden by
        /// timer.
        /// </summary>
        static float m_checkHideInteval = 0f; // 检测间隔时间(秒，小于等于0则不检测)
        static float m_checkHideTimeCounter = 0f;

        public static Action OnClearPoolCompleted;

        private static readonly List<Pool> m_pools = new List<Pool>();

        public static void Init(float checkHideInterval = 0f)
        {
            if (Initialized) return;
            PoolRoot = new GameObject("PoolRoot");
            PoolRoot.transform.position = Vector3.zero;
            PoolRoot.transform.localRotation = Quaternion.identity;
            GameObject.DontDestroyOnLoad(PoolRoot);
            m_checkHideInteval = checkHideInterval;
            Initialized = true;
            // The component is added last; its Update calls UpdatePool, which needs Initialized to
            // be true.
            PoolRoot.AddComponent<PoolMono>();
        }

        /// <summary>
        /// The Pool constructor registers itself through Add, so the returned pool is already
        /// updated by the manager.
        /// </summary>
        public static Pool Create()
        {
            Pool p = new Pool();
            return p;
        }

        public static void Add(Pool p)
        {
            m_pools.Add(p);
        }

        /// <summary>
        /// Walks backwards so RemoveAt keeps the remaining indices valid; every matching entry is
        /// cleared and removed.
        /// </summary>
        public static void Remove(Pool p)
        {
            for (int i = m_pools.Count - 1; i >= 0; --i)
            {
                if (m_pools[i] == p)
                {
                    p.Clear();
                    m_pools.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Pools still referenced elsewhere are cleared and no longer receive updates once the list
        /// is emptied.
        /// </summary>
        public static void ClearPool()
        {
            for (int i = m_pools.Count - 1; i >= 0; --i)
            {
                m_pools[i].Clear();
            }
            m_pools.Clear();
            OnClearPoolCompleted?.Invoke();
        }

        public static void UpdatePool(float delteTime)
        {
            if (!Initialized) return;
            if (m_pools.Count <= 0) return;

            // The sweep timer runs even when hide checks are disabled.
            m_clearNullObjectTimeCounter += delteTime;
            if (m_clearNullObjectTimeCounter >= m_clearNullObjectInterval)
            {
                for (int i = 0; i < m_pools.Count; i++)
                {
                    m_pools[i].DeleteNullObject();
                }
                m_clearNullObjectTimeCounter = 0f;
            }

            if (m_checkHideInteval <= 0) return;
            m_checkHideTimeCounter += delteTime;
            if (m_checkHideTimeCounter >= m_checkHideInteval)
            {
                for (int i = 0; i < m_pools.Count; i++)
                {
                    // Passes the accumulated time rather than the frame delta. For example, with a
                    // 1 s interval and 0.4 s frames, the counter reaches 1.2 on the third frame,
                    // pools receive 1.2, and the 0.2 excess is dropped when the counter resets.
                    m_pools[i].UpdatePool(m_checkHideTimeCounter);
                }
                m_checkHideTimeCounter = 0f;
            }
        }
    }

    /// <summary>
    /// 将对象池绑定到场景对象上，通过mono周期管理对象池是否过期
    /// </summary>
    public class PoolMono : MonoBehaviour
    {
        private void Update()
        {
            PoolManager.UpdatePool(Time.deltaTime);
        }
    }

    /// <summary>
    /// IsFree is true while the instance sits in a free stack, IsNull is true once it is destroyed,
    /// and Active mirrors the last SetActive call.
    /// </summary>
    public class FreeObject
    {
        public string Key;
        public float DelayHideTime;
        public GameObject ActiveObject;
        public Transform ActiveTransform;
        public bool IsFree;
        public bool IsNull;
        public bool Active;

        public void SetParent(Transform parent)
        {
            ActiveTransform.SetParent(parent);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            ActiveTransform.SetParent(parent, worldPositionStays);
        }

        /// <summary>
        /// Reparents without keeping the world pose, so the given value is applied in the parent's
        /// local space.
        /// </summary>
        public void SetParent(Transform parent, Vector3 localPosition)
        {
            ActiveTransform.SetParent(parent, false);
            ActiveTransform.localPosition = localPosition;
        }

        public void SetParent(Transform parent, Vector3 localPosition, Quaternion rotation)
        {
            ActiveTransform.SetParent(parent, false);
            ActiveTransform.localPosition = localPosition;
            ActiveTransform.localRotation = rotation;
        }

        public void SetPosition(Vector3 position)
        {
            ActiveTransform.position = position;
        }

        public void SetPosition(Vector3 position, Quaternion rotation)
        {
            ActiveTransform.position = position;
            ActiveTransform.rotation = rotation;
        }

        public void SetRotation(Quaternion rotation)
        {
            ActiveTransform.rotation = rotation;
        }

        public void SetActive(bool active)
        {
            // Calls SetActive only when activeSelf differs, avoiding redundant activation changes.
            if (ActiveObject.activeSelf != active)
            {
                ActiveObject.SetActive(active);
            }
            Active = active;
        }

        /// <summary>
        /// Safe to call twice: the second call sees IsNull and does nothing.
        /// </summary>
        public void Destroy()
        {
            if (!IsNull)
            {
                UnityEngine.Object.Destroy(ActiveObject);
                IsNull = true;
            }
        }

        /// <summary>
        /// Counts down only while the instance is both active and free. For example, with
        /// DelayHideTime 2 and ticks of 1.5, 0.5 remains after the first tick and the second tick
        /// hides it. PushFreeObject resets the countdown.
        /// </summary>
        public void UpdateFreeObject(float deltaTime)
        {
            if (Active && IsFree && DelayHideTime > 0f)
            {
                DelayHideTime -= deltaTime;
                if (DelayHideTime <= 0.0f)
                {
                    SetActive(false);
                }
            }
        }
    }
}
