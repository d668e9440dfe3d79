/*
 * Wraps one UI branch: a node transform plus an optional camera, bottom canvas and top canvas.
 * Views open under the node or under either canvas, and each opened view is moved onto the
 * manager's UI layer. A back stack lets Push hide a view and Pop show it again in last-in
 * first-out order. A separate flag-close list collects views to be disabled or destroyed together
 * in one batch.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.MVCS
{
    public class UINode : ContextNode
    {
        public const string UIRootName = "UI";
        public const string UICameraName = "UICamera";
        public const string UICameraPrefabPath = "Prefabs/UI/UICamera";
        public const string UICanvasName = "UICanvas";
        public const string UICanvasPrefabPath = "Prefabs/UI/UICanvas";
        public const string UINodeName = "UINode";
        public const string UITopUIName = "UITop";

        private string m_layerName;
        public Camera UICamera
        {
            get;
            private set;
        }

        public Transform BottomCanvas
        {
            get;
            private set;
        }

        public Transform TopCanvas
        {
            get;
            private set;
        }

        private Stack<ContextViewRoot> m_viewBacks = new Stack<ContextViewRoot>();
        private List<ContextViewRoot> m_viewFlagCloses = new List<ContextViewRoot>();
        /// <summary>
        /// The null checks allow nodes built without a camera or bottom canvas, as the top node is.
        /// </summary>
        public UINode(string layerName, Transform node, Camera uicam, Transform botcan, Transform topcan) : base(node)
        {
            m_layerName = layerName;
            this.UICamera = uicam;
            this.BottomCanvas = botcan;
            this.TopCanvas = topcan;

            // Each existing part is marked to survive scene loads, matching the root it hangs
            // from.
            GameObject.DontDestroyOnLoad(TransNode);
            if (UICamera!=null)
            {
                GameObject.DontDestroyOnLoad(UICamera);
            }
            if (BottomCanvas!=null)
            {
                GameObject.DontDestroyOnLoad(BottomCanvas);
            }

            if (TopCanvas!=null)
            {
                GameObject.DontDestroyOnLoad(TopCanvas);
            }
        }

        public override T Open<T>(string contextName)
        {
            T context = base.Open<T>(contextName);
            context.gameObject.layer = LayerMask.NameToLayer(m_layerName);
            return context;
        }

        /// <summary>
        /// Clears the back stack and flag list as well, so neither keeps references to views the
        /// base has removed.
        /// </summary>
        public override void RemoveAll()
        {
            base.RemoveAll();
            m_viewFlagCloses.Clear();
            m_viewBacks.Clear();
        }

        private T Add<T>(string name, Transform parent) where T : ContextViewRoot
        {
            return Open<T>(name, parent, Vector3.zero, Quaternion.identity);
        }

        public T OpenToNode<T>(string name) where T:ContextViewRoot
        {
            return Add<T>(name, TransNode);
        }

        /// <summary>
        /// On a node built without a bottom canvas, the parent passed here is null.
        /// </summary>
        public T OpenToBottomCanvas<T>(string name) where T : ContextViewRoot
        {
            return Add<T>(name, BottomCanvas);
        }

        public T OpenToTopCanvas<T>(string name) where T : ContextViewRoot
        {
            return Add<T>(name, TopCanvas);
        }

        /// <summary>
        /// Duplicates are ignored, so each view is disabled or destroyed once per batch.
        /// </summary>
        public void AddFlagClose<T>(T view) where T : ContextViewRoot
        {
            if (!m_viewFlagCloses.Contains(view))
            {
                m_viewFlagCloses.Add(view);
            }
        }

        /// <summary>
        /// Views are only hidden and stay in the base view collection; the list empties either way.
        /// </summary>
        public void CloseFlagClose()
        {
            foreach (ContextViewRoot context in m_viewFlagCloses)
            {
                context.Disable();
            }
            m_viewFlagCloses.Clear();
        }

        /// <summary>
        /// Besides destroying each view, its entry is removed from m_contextViews by runtime type,
        /// so the base no longer finds it.
        /// </summary>
        public void RemoveFlagClose()
        {
            foreach (ContextViewRoot context in m_viewFlagCloses)
            {
                context.Destroy();
                m_contextViews.Remove(context.GetType());
            }
            m_viewFlagCloses.Clear();
        }

        /// <summary>
        /// Records the view before closing it by type, so Pop can bring it back later.
        /// </summary>
        public void Push<T>(T view) where T : ContextViewRoot
        {
            m_viewBacks.Push(view);
            Close<T>();
        }

        /// <summary>
        /// Re-enables the most recently pushed view; it returns null when the stack is empty.
        /// </summary>
        public ContextViewRoot Pop()
        {
            if (m_viewBacks.Count>0)
            {
                ContextViewRoot view = m_viewBacks.Pop();
                view.Enable();
                return view;
            }
            return null;
        }

        /// <summary>
        /// Reorders the view among its parent's children; in a UI canvas, later siblings draw on
        /// top. Nothing happens if no view of type T is open.
        /// </summary>
        public void SetSiblingIndex<T>(int index) where T : ContextViewRoot
        {
            T v = Get<T>();
            if (v!=null)
            {
                v.transform.SetSiblingIndex(index);
            }
        }

        public void SetFirstSibling<T>() where T : ContextViewRoot
        {
            T v = Get<T>();
            if (v != null)
            {
                v.transform.SetAsFirstSibling();
            }
        }

        public void SetLastSibling<T>() where T : ContextViewRoot
        {
            T v = Get<T>();
            if (v != null)
            {
                v.transform.SetAsLastSibling();
            }
        }
    }
}
