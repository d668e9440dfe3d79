/*
 * Binds the tenant recruit popup to its resource key "TenantRecruit", its view type
 * TenantRecruitView and the UITop canvas layer, and forwards the explicit IContext gameObject and
 * transform members to the component's own.
 */
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class TenantRecruitContext : ContextBase<TenantRecruitContext>, IContext
    {
        protected override string resourceskey { get { return "TenantRecruit"; } }
        protected override System.Type viewType { get { return typeof(TenantRecruitView); } }
        protected override UILayer canvasLayer { get { return UILayer.UITop; } }

        GameObject IContext.gameObject { get { return gameObject; } }

        Transform IContext.transform { get { return transform; } }
    }
}
