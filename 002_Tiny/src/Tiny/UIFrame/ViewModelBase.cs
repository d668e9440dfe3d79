/*
 * Base of a view model. One model of each type is shared by all views (UIManager.modelDic).
 * OnInitialize runs once, when a view bound to the model is first revealed; OnStartReveal runs on
 * every reveal of such a view.
 */
namespace Tiny.UIFrame
{
    public class ViewModelBase
    {
        private bool m_IsInitialized;

        protected virtual void OnInitialize()
        {
        }

        public virtual void OnStartReveal()
        {
            if (!m_IsInitialized)
            {
                m_IsInitialized = true;
                OnInitialize();
            }
        }

        public virtual void OnDestory()
        {
        }
    }
}
