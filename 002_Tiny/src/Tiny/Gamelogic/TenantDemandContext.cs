/*
 * Registers the tenant demand screen with the UI framework: loaded from the TenantDemand resource
 * and shown as a TenantDemandView on the top canvas layer.
 */
using System;
using Tiny.Asset;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;



namespace Tiny.Gamelogic
{
    public class TenantDemandContext : ContextBase<TenantDemandContext>, IContext
    {
        protected override string resourceskey => "TenantDemand";

        protected override Type viewType => typeof(TenantDemandView);

        protected override UILayer canvasLayer => UILayer.UITop;

    }
}
