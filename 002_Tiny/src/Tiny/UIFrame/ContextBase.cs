using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tiny.UIFrame
{
    public abstract class ContextBase : MonoBehaviour, IContext
    {
        protected readonly Dictionary<Type, GameObject> viewDic = new Dictionary<Type, GameObject>();

        public bool firstReveal = true;

        /// <summary>
        /// context唯一标识 必须重写
        /// </summary>
        protected abstract long crcKey { get; }
        protected abstract string resourceskey { get; }
        protected abstract Type viewType { get; }
        protected abstract UILayer canvasLayer { get; }
        protected virtual bool loadFromBundle { get {return true; } }

        protected virtual void Awake()
        {
            switch (canvasLayer)
            {
                case UILayer.UIBottom:
                    transform.SetParent(UIManager.Instance.bottomCanvas, false);
                    break;
                case UILayer.UIMiddle:
                    transform.SetParent(UIManager.Instance.middleCanvas, false);
                    break;
                case UILayer.UITop:
                    transform.SetParent(UIManager.Instance.topCanvas, false);
                    break;
                case UILayer.UI3DUp:
                    transform.SetParent(UIManager.Instance.uiCanvas3DUp, false);
                    break;
                case UILayer.UIPopupBox:
                    transform.SetParent(UIManager.Instance.uiCanvasPopupBox, false);
                    break;
            }
        }

        private void Start()
        {
            if (firstReveal)
            {
                SetMainView();
                if (viewDic[viewType].GetComponent(viewType) is IView view)
                    view.Reveal(true);
            }
        }

        public void OpenView<T>(bool immediate = false) where T : MonoBehaviour, IView
        {
            GetView<T>().Reveal(immediate);
        }

        public void CloseView<T>(bool destroy = false) where T : MonoBehaviour, IView
        {
            if (destroy)
            {
                if (viewDic.ContainsKey(typeof(T)))
                {
                    Destroy(GetView<T>().obj);
                }
                viewDic.Remove(typeof(T));
            }
            else
            {
                GetView<T>().Hide();
            }

        }

        /// <summary>
        /// 加载ui 并添加进contextViewDic中
        /// </summary>
        public T AddView<T>(string uiPath, Transform root=null, bool loadBundle = true) where T : MonoBehaviour, IView
        {
            if (loadBundle)
            {
                GameObject go = GameObject.Instantiate(Tiny.AB.AssetManager.Instance.LoadAssetFromCache<GameObject>(uiPath)) as GameObject;
                IView view = go.AddComponent<T>();
                view.context = this;
                go.SetActive(false);
                if (root == null)
                {
                    go.transform.SetParent(transform, false);
                }
                else
                {
                    go.transform.SetParent(root, false);
                }

                viewDic.Add(typeof(T), go);
                return go.GetComponent<T>();
            }
            else
            {
                GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(uiPath));
                IView view = go.AddComponent<T>();
                view.context = this;
                go.SetActive(false);
                if (root == null)
                {
                    go.transform.SetParent(transform, false);
                }
                else
                {
                    go.transform.SetParent(root, false);
                }

                viewDic.Add(typeof(T), go);
                return go.GetComponent<T>();
            }
        }

        public T AddView<T>(long crc, Transform root = null, bool loadBundle = true) where T : MonoBehaviour, IView
        {
            GameObject go = GameObject.Instantiate(Tiny.AB.AssetManager.Instance.LoadAssetFromCache<GameObject>(crc)) as GameObject;
            IView view = go.AddComponent<T>();
            view.context = this;
            go.SetActive(false);
            if (root == null)
            {
                go.transform.SetParent(transform, false);
            }
            else
            {
                go.transform.SetParent(root, false);
            }

            viewDic.Add(typeof(T), go);
            return go.GetComponent<T>();
        }

        public T GetView<T>() where T : MonoBehaviour, IView
        {
            if (typeof(T) == viewType)
            {
                SetMainView();
            }
            if (viewDic.ContainsKey(typeof(T)))
            {
                return viewDic[typeof(T)].GetComponent<T>();
            }

            Debug.LogError("该Context下未发现界面T");
            return null;
        }

        public bool HasView<T> () where T : MonoBehaviour, IView
        {
            if (viewDic.ContainsKey(typeof(T)))
            {
                return true;
            }

            return false;
        }

        private void SetMainView()
        {
            if (viewDic.ContainsKey(viewType))
            {
                return;
            }

            if (loadFromBundle)
            {
                GameObject go =
                    GameObject.Instantiate(Tiny.AB.AssetManager.Instance.LoadAssetFromCache<GameObject>(crcKey)) as
                        GameObject;
                IView view = go.AddComponent(viewType) as IView;
                view.context = this;
                go.transform.SetParent(transform, false);
                viewDic.Add(viewType, go);
            }
            else
            {
                GameObject go =
                    GameObject.Instantiate(Resources.Load<GameObject>(resourceskey)) as
                        GameObject;
                IView view = go.AddComponent(viewType) as IView;
                view.context = this;
                go.transform.SetParent(transform, false);
                viewDic.Add(viewType, go);
            }

        }

        public T GetModel<T>() where T : ViewModelBase
        {
            return UIManager.Instance.GetModel<T>();
        }
    }
}
