/*
 * Base for a UI context, which is a per-subclass MonoBehaviour singleton. On Awake it parents
 * itself under the UIManager canvas chosen by canvasLayer and registers with UIManager. Views are
 * built lazily on the first GetView and cached in viewDic by type. A view's path is either the
 * main resourceskey or one recorded by RegisterView. OpenView activates the context, then gets and
 * reveals the view. CloseView and CloseAll destroy or hide views, but they only hide for contexts
 * on UIManager's dontCloseContextList.
 */
using System;
using System.Collections.Generic;
using Tiny.Asset;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.UIFrame
{
    public abstract class ContextBase<U> : MonoBehaviourBase where U : ContextBase<U>, IContext
    {
        private static U m_Instance;
        /// <summary>
        /// m_Instance is a separate static per closed type U. A destroyed Unity object compares
        /// equal to null, so after destruction the getter searches the scene again and otherwise
        /// falls back to UIManager.Open&lt;U&gt;().
        /// </summary>
        public static U Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = GameObject.FindObjectOfType(typeof(U)) as U;
                    if (m_Instance == null)
                    {
                        m_Instance = MonoSingleton<UIManager>.Instance.Open<U>();

                    }
                }

                return m_Instance;
            }
        }

        /// <summary>
        /// resourceskey is the path of the main view whose type is viewType. GetView uses it when
        /// the requested type equals viewType.
        /// </summary>
        protected abstract string resourceskey { get; }
        protected abstract Type viewType { get; }
        protected abstract UILayer canvasLayer { get; }

        /// <summary>
        /// When true, views load through resourceLoader; when false, AddView uses Resources.Load
        /// instead.
        /// </summary>
        protected virtual bool loadFromBundle
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// Each context owns its loader, and OnDestroy disposes it.
        /// </summary>
        private ResourceLoader m_ResourceLoader = new ResourceLoader();

        public ResourceLoader resourceLoader => m_ResourceLoader;
        /// <summary>
        /// viewDic maps a view type to its instantiated GameObject, and viewInfoDic maps a
        /// registered view type to its load path.
        /// </summary>
        protected volatile Dictionary<Type, GameObject> viewDic = new Dictionary<Type, GameObject>();
        protected Dictionary<Type, string> viewInfoDic = new Dictionary<Type, string>();
        protected virtual void Awake()
        {
            // SetParent with worldPositionStays false keeps the context's local layout. A layer
            // not listed here leaves the context where it was.
            switch (canvasLayer)
            {
                case UILayer.UIBottom:
                    transform?.SetParent(MonoSingleton<UIManager>.Instance?.bottomCanvas, false);
                    break;
                case UILayer.UIMiddle:
                    transform?.SetParent(MonoSingleton<UIManager>.Instance?.middleCanvas, false);
                    break;
                case UILayer.UITop:
                    transform?.SetParent(MonoSingleton<UIManager>.Instance?.topCanvas, false);
                    break;
                case UILayer.UI3DUp:
                    transform?.SetParent(MonoSingleton<UIManager>.Instance?.uiCanvas3DUp, false);
                    break;
                case UILayer.UIPopupBox:
                    transform?.SetParent(MonoSingleton<UIManager>.Instance?.uiCanvasPopupBox, false);
                    break;
                default:
                    break;
            }

            // The context is keyed by its runtime type, so RemoveContext in OnDestroy removes the
            // same entry.
            MonoSingleton<UIManager>.Instance?.AddContext(GetType(), this as IContext);
        }

        protected virtual void OnDestroy()
        {
            resourceLoader.Dispose();
            MonoSingleton<UIManager>.Instance?.RemoveContext(GetType());
        }

        public T OpenView<T>(bool immediate = true) where T : MonoBehaviour, IView
        {
            // Views are children of the context, and an inactive parent hides its children, so the
            // context is activated before the view is revealed.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            T view = GetView<T>();
            view.Reveal(immediate);

            return view;
        }

        public void CloseView<T>(bool destroy = true) where T : MonoBehaviour, IView
        {
            // Contexts on this list are only ever hidden, whatever the caller passes.
            if (MonoSingleton<UIManager>.Instance.dontCloseContextList.Contains(this.GetType()))
            {
                destroy = false;
            }

            // A view that was never created makes this a no-op.
            if (viewDic.ContainsKey(typeof(T)))
            {
                if (destroy)
                {
                    // The cache entry is dropped, so the next GetView builds a fresh instance.
                    resourceLoader.DestroyInstance(viewDic[typeof(T)]);
                    viewDic.Remove(typeof(T));
                }
                else
                {
                    T view = GetView<T>();
                    view.Hide();
                }
            }
        }

        public void RegisterView<T>(string uiPath) where T : MonoBehaviour, IView
        {
            // The first registered path for a type wins, and later ones are ignored.
            if (!viewInfoDic.ContainsKey(typeof(T)))
            {
                viewInfoDic.Add(typeof(T), uiPath);
            }
        }

        public T AddView<T>(string uiPath, Transform root = null, bool loadBundle = true) where T : MonoBehaviour, IView
        {
            // This tells UIManager which context owns this view type.
            MonoSingleton<UIManager>.Instance.AddViewType(typeof(T), this.GetType());

            if (loadBundle)
            {
                GameObject go = resourceLoader.Instantiate(uiPath, root, false);
                // The object is deactivated before AddComponent, so T's Awake waits until the view
                // is first activated.
                go.SetActive(false);
                var view = go.AddComponent<T>();
                // The view's Awake has not run yet, so its context is set here, as the non-generic
                // ContextBase does.
                view.context = this as IContext;

                // With a null root, the view is parented under the context itself.
                if (root == null)
                {
                    go.transform.SetParent(transform, false);
                }
                else
                {
                    go.transform.SetParent(root, false);
                }
                // Dictionary.Add throws for a type already cached, so AddView is only for uncached
                // types; GetView calls it only then.
                viewDic.Add(typeof(T), go);
                return view;
            }
            else
            {
                GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(uiPath));
                go.SetActive(false);
                var view = go.AddComponent<T>();
                view.context = this as IContext;
                if (root == null)
                {
                    go.transform.SetParent(transform, false);
                }
                else
                {
                    go.transform.SetParent(root, false);
                }

                viewDic.Add(typeof(T), go);
                return view;
            }
        }

        public T GetView<T>() where T : MonoBehaviour, IView
        {
            // The lookup order is the cache first, then the main view, then a registered path.
            if (!viewDic.ContainsKey(typeof(T)))
            {
                if (typeof(T) == viewType)
                {
                    AddView<T>(resourceskey, transform, loadFromBundle);
                }
                else
                {
                    if (viewInfoDic.ContainsKey(typeof(T)))
                    {
                        AddView<T>(viewInfoDic[typeof(T)], transform, loadFromBundle);
                    }
                    else
                    {
                        Debug.LogError("该Context下未发现界面T");
                        return null;
                    }
                }
            }

            // The lookup returns the T component that AddView attached.
            return viewDic[typeof(T)].GetComponent<T>();
        }

        /// <summary>
        /// 是否有正在显示状态的界面
        /// </summary>
        /// <returns></returns>
        public bool HasView<T>() where T : MonoBehaviour, IView
        {
            // Because activeSelf is checked, this ignores whether the context itself is active.
            return viewDic.ContainsKey(typeof(T)) && viewDic[typeof(T)].activeSelf;
        }


        /// <summary>
        /// Only the cache entry is dropped; the GameObject is not destroyed.
        /// </summary>
        public void RemoveView(Type type)
        {
            if (viewDic.ContainsKey(type))
            {
                viewDic.Remove(type);
            }
        }

        /// <summary>
        /// Models are shared across all contexts through UIManager.modelDic, one per type. Each is
        /// created on first request through its parameterless constructor.
        /// </summary>
        public T GetModel<T>() where T : ViewModelBase
        {
            if (!MonoSingleton<UIManager>.Instance.modelDic.ContainsKey(typeof(T)))
            {
                T model = Activator.CreateInstance<T>();
                MonoSingleton<UIManager>.Instance.modelDic.Add(typeof(T), model);
            }

            return MonoSingleton<UIManager>.Instance.modelDic[typeof(T)] as T;
        }

        public void CloseAll(bool destroy = true)
        {
            if (MonoSingleton<UIManager>.Instance.dontCloseContextList.Contains(this.GetType()))
            {
                destroy = false;
            }

            if (destroy)
            {
                // The destroy path uses GameObject.Destroy on each view and then clears the cache.
                foreach (var view in viewDic.Values)
                {
                    GameObject.Destroy(view);
                }

                viewDic.Clear();
            }
            else
            {
                foreach (var view in viewDic.Values)
                {
                    // This deactivates the object directly and does not call IView.Hide.
                    view.gameObject.SetActive(false);
                }
            }
        }
    }
}
