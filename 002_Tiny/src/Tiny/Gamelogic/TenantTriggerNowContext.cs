/*
 * Binds the tenant trigger popup to resource key "TenantTriggerNow", view type
 * TenantTriggerNowView and the UIPopupBox canvas layer, and forwards the explicit IContext
 * gameObject and transform members to the component's own.
 */
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class TenantTriggerNowContext : ContextBase<TenantTriggerNowContext>, IContext
    {
        protected override string resourceskey { get { return "TenantTriggerNow"; } }
        protected override System.Type viewType { get { return typeof(TenantTriggerNowView); } }
        protected override UILayer canvasLayer { get { return UILayer.UIPopupBox; } }

        GameObject IContext.gameObject { get { return gameObject; } }

        Transform IContext.transform { get { return transform; } }
    }
}
