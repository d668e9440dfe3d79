/*
 * Describes how the tip layer opens. Its view prefab is loaded from the UI/Tip/TipView resource
 * path rather than from a bundle, bound to TipView, and placed on the popup-box canvas layer.
 */
using UnityEngine;
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    public class TipContext : ContextBase<TipContext>, IContext
    {
        protected override string resourceskey
        {
            get
            {
                return "UI/Tip/TipView";
            }
        }
        protected override bool loadFromBundle
        {
            get
            {
                return false;
            }
        }
        protected override System.Type viewType
        {
            get
            {
                return typeof(TipView);
            }
        }

        protected override UILayer canvasLayer
        {
            get
            {
                return UILayer.UIPopupBox;
            }
        }

        protected override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// The IContext members are implemented explicitly and return this component's own
        /// GameObject and Transform.
        /// </summary>
        GameObject IContext.gameObject
        {
            get
            {
                return this.gameObject;
            }
        }

        Transform IContext.transform
        {
            get
            {
                return this.transform;
            }
        }
    }
}
