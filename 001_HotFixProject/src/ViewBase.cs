using Tiny.Asset;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// Base of the hot-fix views: the view's transform, its Context and the Context's loader, set in
    /// the view's Awake. Show and hide switch the view on and off; OnDispose lets a view drop its
    /// listeners before its Context is destroyed.
    /// </summary>
    public class ViewBase : MonoBehaviour
    {
        public Transform tran;
        public Context context;
        public ResourceLoader loader;

        public virtual void ShowViewEvent()
        {
            gameObject.SetActive(true);
        }

        public virtual void HideViewEvent()
        {
            gameObject.SetActive(false);
        }

        public virtual void OnDispose()
        {
        }
    }
}
