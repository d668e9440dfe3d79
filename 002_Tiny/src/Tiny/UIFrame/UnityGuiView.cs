/*
 * Base of a view bound to a view model of type TModel. Awake finds the context above the view
 * (unless one was set) and fills the view's UI fields through InjectorFactory. The model is the
 * one shared through UIManager.modelDic. On the first Reveal the view's OnInitialize runs and the
 * handlers it added to Binder are attached to the model; every Reveal shows the view and then
 * tells the model (OnStartReveal). Hide deactivates the view and runs HiddenAction. Each view owns
 * a ResourceLoader, disposed with the view.
 */
using System;
using System.Collections.Generic;
using Tiny.Asset;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.UIFrame
{
    public abstract class UnityGuiView<TModel> : MonoBehaviourBase, IView, InjectInterface where TModel : ViewModelBase
    {
        protected readonly PropertyBinder<TModel> Binder = new PropertyBinder<TModel>();

        private readonly ResourceLoader m_ResourceLoader = new ResourceLoader();
        private TModel m_BindingContext;
        private bool m_IsInitialized;

        public ResourceLoader resourceLoader => m_ResourceLoader;

        public GameObject obj { get; set; }

        public IContext context { get; set; }

        /// <summary>
        /// Runs each time the view has been hidden.
        /// </summary>
        public Action HiddenAction { get; set; }

        public TModel BindingContext
        {
            get
            {
                if (m_BindingContext == null)
                {
                    m_BindingContext = MonoSingleton<UIManager>.Instance.GetModel<TModel>();
                }

                return m_BindingContext;
            }
        }

        protected virtual void Awake()
        {
            if (context == null)
            {
                context = GetComponentInParent<IContext>();
            }

            InjectorFactory.Instance.AutoInjectUi(this);
        }

        protected virtual void OnInitialize()
        {
        }

        public virtual void OnInjectComplete(List<object> components)
        {
        }

        public virtual void Reveal(bool immediate = true, Action action = null)
        {
            gameObject.SetActive(true);
            if (!m_IsInitialized)
            {
                m_IsInitialized = true;
                OnInitialize();
                Binder.Bind(BindingContext);
            }

            BindingContext.OnStartReveal();
            action?.Invoke();
        }

        public virtual void Hide(bool immediate = true, Action action = null)
        {
            gameObject.SetActive(false);
            action?.Invoke();
            HiddenAction?.Invoke();
        }

        public virtual void OnDestroy()
        {
            if (m_IsInitialized)
            {
                Binder.Unbind(BindingContext);
            }

            resourceLoader.Dispose();
        }
    }
}
