/*
 * The UI root, made on first use and kept across scene loads. Awake builds under itself the UI
 * and popup cameras, the five layer canvases (bottom to popup box, each a full-screen RectTransform
 * drawn above the one before), the event system and a hidden full-screen mask. It keeps the open
 * contexts by type and the shared view models, and each frame a press tells clickEvent whether it
 * landed on UI.
 */
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tiny.UIFrame
{
    public class UIManager : MonoEngine.MonoSingleton<UIManager>
    {
        public RectTransform bottomCanvas;
        public RectTransform middleCanvas;
        public RectTransform topCanvas;
        public RectTransform uiCanvas3DUp;
        public RectTransform uiCanvasPopupBox;

        public Camera uiCamera;
        public Camera popCamera;
        public EventSystem eventSystem;

        /// <summary>
        /// Screen aspect (height / width) over the 720x1280 design aspect: 1 on a design-shaped
        /// screen, above 1 on a taller one.
        /// </summary>
        public float screenRatio;

        /// <summary>
        /// Dispatched on each press, with whether it landed on UI.
        /// </summary>
        public Signal<bool> clickEvent = new Signal<bool>();

        /// <summary>
        /// Contexts of these types are only ever hidden, never destroyed.
        /// </summary>
        public List<Type> dontCloseContextList = new List<Type>();

        public Dictionary<Type, ViewModelBase> modelDic = new Dictionary<Type, ViewModelBase>();

        private readonly Dictionary<Type, IContext> m_ContextDic = new Dictionary<Type, IContext>();
        private readonly Dictionary<Type, Type> m_ViewTypeDic = new Dictionary<Type, Type>();
        private GameObject m_Mask;

        protected override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);

            uiCamera = CreateCamera("UICamera", 1);
            popCamera = CreateCamera("PopCamera", 2);

            bottomCanvas = CreateCanvas("BottomCanvas", uiCamera, 0);
            middleCanvas = CreateCanvas("MiddleCanvas", uiCamera, 100);
            topCanvas = CreateCanvas("TopCanvas", uiCamera, 200);
            uiCanvas3DUp = CreateCanvas("UICanvas3DUp", uiCamera, 300);
            uiCanvasPopupBox = CreateCanvas("UICanvasPopupBox", popCamera, 400);

            GameObject eventSystemGo = new GameObject("EventSystem");
            eventSystemGo.transform.SetParent(transform, false);
            eventSystem = eventSystemGo.AddComponent<EventSystem>();

            m_Mask = new GameObject("Mask");
            RectTransform maskRect = m_Mask.AddComponent<RectTransform>();
            maskRect.SetParent(uiCanvasPopupBox, false);
            Stretch(maskRect);
            m_Mask.AddComponent<Image>().color = Color.clear;
            m_Mask.SetActive(false);

            screenRatio = ((float)Screen.height / Screen.width) / (1280f / 720f);

            // The service screen closes the map and the main city's views and opens them again
            // when it hides; the map keeps the tenant and house HUDs, so these are only hidden.
            dontCloseContextList.Add(typeof(Gamelogic.MapContext));
            dontCloseContextList.Add(typeof(Gamelogic.MainCityContext));
            dontCloseContextList.Add(typeof(Gamelogic.MainCityTopContext));
        }

        protected override void Update()
        {
            base.Update();
            if (Input.GetMouseButtonDown(0))
            {
                clickEvent.Dispatch(IsClickUI());
            }
        }

        #region context

        /// <summary>
        /// Returns the open context of type T, active or not; otherwise creates it on a new
        /// full-screen object, whose Awake parents it under its layer canvas.
        /// </summary>
        public T Open<T>() where T : MonoBehaviour
        {
            T context = Get<T>();
            if (context == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                Stretch(go.AddComponent<RectTransform>());
                context = go.AddComponent<T>();
                if (!m_ContextDic.ContainsKey(typeof(T)))
                {
                    m_ContextDic.Add(typeof(T), context as IContext);
                }
            }

            return context;
        }

        public T Get<T>() where T : MonoBehaviour
        {
            IContext context;
            if (m_ContextDic.TryGetValue(typeof(T), out context) && context as UnityEngine.Object != null)
            {
                return context as T;
            }

            return null;
        }

        /// <summary>
        /// Hides the context (destroy false) or destroys it, at the end of the frame or, when
        /// immediate, at once, so that it can be opened anew in the same frame.
        /// </summary>
        public void Close<T>(bool destroy = false, bool immediate = false) where T : MonoBehaviour
        {
            T context = Get<T>();
            if (context != null)
            {
                CloseContext(typeof(T), context.gameObject, destroy, immediate);
            }
        }

        /// <summary>
        /// Destroys every open context at once, except those only ever hidden.
        /// </summary>
        public void CloseAllContext()
        {
            List<KeyValuePair<Type, IContext>> contexts = new List<KeyValuePair<Type, IContext>>(m_ContextDic);
            foreach (KeyValuePair<Type, IContext> pair in contexts)
            {
                if (pair.Value as UnityEngine.Object != null)
                {
                    CloseContext(pair.Key, pair.Value.gameObject, true, true);
                }
            }
        }

        public void AddContext(Type type, IContext context)
        {
            m_ContextDic[type] = context;
        }

        public void RemoveContext(Type type)
        {
            m_ContextDic.Remove(type);
        }

        public void AddViewType(Type viewType, Type contextType)
        {
            m_ViewTypeDic[viewType] = contextType;
        }

        public T GetModel<T>() where T : ViewModelBase
        {
            if (!modelDic.ContainsKey(typeof(T)))
            {
                modelDic.Add(typeof(T), Activator.CreateInstance<T>());
            }

            return modelDic[typeof(T)] as T;
        }

        private void CloseContext(Type type, GameObject go, bool destroy, bool immediate)
        {
            if (dontCloseContextList.Contains(type))
            {
                destroy = false;
            }

            if (!destroy)
            {
                go.SetActive(false);
            }
            else if (immediate)
            {
                DestroyImmediate(go);
            }
            else
            {
                Destroy(go);
            }
        }

        #endregion

        #region mask

        public void ShowMask()
        {
            m_Mask.SetActive(true);
            m_Mask.transform.SetAsLastSibling();
        }

        public void HideMask()
        {
            m_Mask.SetActive(false);
        }

        #endregion

        #region input

        public bool IsClickUI()
        {
            return eventSystem.IsPointerOverGameObject();
        }

        public bool IsPointerOverUI()
        {
            return eventSystem.IsPointerOverGameObject();
        }

        #endregion

        private Camera CreateCamera(string cameraName, float depth)
        {
            GameObject go = new GameObject(cameraName);
            go.transform.SetParent(transform, false);
            Camera camera = go.AddComponent<Camera>();
            camera.clearFlags = CameraClearFlags.Depth;
            camera.orthographic = true;
            camera.depth = depth;
            return camera;
        }

        private RectTransform CreateCanvas(string canvasName, Camera camera, int sortingOrder)
        {
            GameObject go = new GameObject(canvasName);
            RectTransform rect = go.AddComponent<RectTransform>();
            rect.SetParent(transform, false);
            rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            Canvas canvas = go.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = camera;
            canvas.sortingOrder = sortingOrder;
            return rect;
        }

        private static void Stretch(RectTransform rect)
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.sizeDelta = Vector2.zero;
        }
    }
}
