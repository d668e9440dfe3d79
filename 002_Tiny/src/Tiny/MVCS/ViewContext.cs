/*
 * Keeps a persistent root and one ContextNode, and lets the node open, hide and destroy
 * ContextViewRoot components, with at most one instance per concrete type. ContextManager.Init
 * creates both GameObjects once and marks them to survive scene loads. On the first request Open
 * creates a GameObject with a RectTransform and adds the component, then enables it on every call.
 * Close only disables a view, while Remove and RemoveAll destroy and forget instances, so the next
 * Open builds a new one.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace Tiny.MVCS
{
    public class ContextManager : Singleton<ContextManager>
    {
        public Transform Root { get; private set; }
        public ContextNode Node { get; private set; }

        public void Init()
        {
            // Guarded by Root, so repeat calls keep the objects made the first time.
            if (Root == null)
            {
                var root = new GameObject("ContextRoot");
                Root = root.transform;

                var node = new GameObject("CNdoe");
                Node = new ContextNode(node.transform);

                Object.DontDestroyOnLoad(Root);
                Object.DontDestroyOnLoad(node);
            }
        }
    }

    public class ContextNode
    {
        public Transform TransNode { get; private set; }
        public ContextNode(Transform node)
        {
            TransNode = node;
        }
        /// <summary>
        /// Keyed by the requested type; Open, Get, Has, Close and Remove all use typeof(T), so each
        /// type has at most one entry.
        /// </summary>
        protected Dictionary<Type, ContextViewRoot> m_contextViews = new Dictionary<Type, ContextViewRoot>();
        //-----------通常操作-----------------//
        public void Enable()
        {
            TransNode.gameObject.SetActive(true);
        }

        public void Disable()
        {
            TransNode.gameObject.SetActive(false);
        }

        public void Destroy()
        {
            // Every registered view is destroyed before the node's own GameObject.
            RemoveAll();
            UnityEngine.Object.Destroy(TransNode.gameObject);
        }

        //--------具体窗口管理接口-------------//
        protected virtual ContextViewRoot Enable(Type t)
        {
            ContextViewRoot contextView = Get(t);
            if (contextView != null)
            {
                contextView.Enable();
            }
            return contextView;
        }

        /// <summary>
        /// When the type is already open, contextName is ignored and the existing view is reused
        /// and enabled again.
        /// </summary>
        public virtual T Open<T>(string contextName) where T : ContextViewRoot
        {
            T contextView = Get<T>();
            if (contextView == null)
            {
                GameObject ctxView = new GameObject(contextName, typeof(RectTransform));
                ctxView.transform.position = Vector3.zero;
                ctxView.transform.rotation = Quaternion.identity;

                contextView = ctxView.AddComponent<T>();
                m_contextViews.Add(typeof(T), contextView);
            }

            //Enable
            contextView.Enable();
            return contextView;
        }

        public virtual T Open<T>(string contextName, Transform parent, Vector3 localPos, Quaternion localRot) where T : ContextViewRoot
        {
            T contextView = Open<T>(contextName);
            // Reparented with worldPositionStays false, then given the local position and
            // rotation, which replace the zero position set when the view was created.
            contextView.gameObject.transform.SetParent(parent, false);
            contextView.gameObject.transform.localPosition = localPos;
            contextView.gameObject.transform.localRotation = localRot;
            return contextView;
        }

        /// <summary>
        /// Returns null when the type is not registered, which Enable, Get, Close and Remove all
        /// treat as nothing to do.
        /// </summary>
        private ContextViewRoot Get(Type t)
        {
            ContextViewRoot contextView;
            m_contextViews.TryGetValue(t, out contextView);
            return contextView;
        }

        public virtual T Get<T>() where T : ContextViewRoot
        {
            return (T)Get(typeof(T));
        }

        public virtual bool Has<T>() where T : ContextViewRoot
        {
            return m_contextViews.ContainsKey(typeof(T));
        }

        public virtual void Close<T>() where T : ContextViewRoot
        {
            T contextView = Get<T>();
            if (contextView != null)
            {
                contextView.Disable();
            }
        }

        public virtual void Remove<T>() where T : ContextViewRoot
        {
            T contextView = Get<T>();
            if (contextView != null)
            {
                contextView.Destroy();
                m_contextViews.Remove(typeof(T));
            }
        }

        public virtual void RemoveAll()
        {
            // The dictionary is cleared only after the loop, because removing entries while
            // enumerating it would throw.
            foreach (var it in m_contextViews)
            {
                it.Value.Destroy();
            }
            m_contextViews.Clear();
        }
    }
}
