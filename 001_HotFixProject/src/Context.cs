/*
 * Owns one UI layer: a full-stretch RectTransform under the given root, a ResourceLoader, and
 * views stored by type name. AddView instantiates a view's prefab once and reuses it afterwards,
 * while GetView and HideView toggle whether it is active. Dispose releases the loader, disposes
 * every view and destroys the layer.
 */
using System.Collections.Generic;
using Tiny.Asset;
using UnityEngine;

namespace HotFix_Project
{
    public class Context
    {
        public RectTransform rectTran;
        private ResourceLoader loader;
        private Dictionary<string, ViewBase> viewDic = new Dictionary<string, ViewBase>();

        public Context(string contextName, Transform root)
        {
            loader = new ResourceLoader();

            GameObject context = new GameObject(contextName);
            context.transform.SetParent(root, false);
            RectTransform rect = context.AddComponent<RectTransform>();
            // A zero sizeDelta with anchors from 0 to 1 makes the layer fill its parent exactly.
            rect.sizeDelta = Vector2.zero;
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rectTran = rect;
        }

        public T AddView<T>() where T : ViewBase
        {
            string viewName = typeof(T).Name;
            T view = GetView<T>();
            if (view != null) return view;

            // The prefab name must match the view class name.
            GameObject go = loader.Instantiate(viewName, rectTran);
            T t = go.AddComponent<T>();
            viewDic.Add(viewName, t);
            return t;
        }

        public T GetView<T>() where T : ViewBase
        {
            string viewName = typeof(T).Name;
            // Getting a view also reactivates it if it was hidden, so this is not a pure lookup;
            // an unknown type yields null.
            if (viewDic.ContainsKey(viewName))
            {
                if (!viewDic[viewName].gameObject.activeSelf) viewDic[viewName].gameObject.SetActive(true);
                return viewDic[viewName].GetComponent<T>();
            }
            else return default;
        }

        public void HideView(string name)
        {
            if (viewDic.ContainsKey(name)) viewDic[name].gameObject.SetActive(false);
        }

        public void Dispose()
        {
            loader.Dispose();
            foreach (var item in viewDic.Values)
            {
                item.OnDispose();
            }
            UnityEngine.Object.Destroy(rectTran.gameObject);
        }

        public ResourceLoader GetLoader()
        {
            return loader;
        }
    }
}
