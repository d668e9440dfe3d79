/*
 * Binds the tenant demand window to TenantAllDemandView on the UITop layer; the resource key drops
 * the last seven characters of the class name, giving "TenantAllDemand".
 */
using System;
using UnityEngine;
using Tiny.UIFrame;


namespace Tiny.Gamelogic
{
    /// <summary>
    /// context
    /// </summary>
    public class TenantAllDemandContext : ContextBase<TenantAllDemandContext>, IContext
    {

        protected override string resourceskey { get { return this.GetType().Name.Substring(0, this.GetType().Name.Length - 7); } }
        protected override Type viewType { get { return typeof(TenantAllDemandView); } }

        protected override UILayer canvasLayer { get { return UILayer.UITop; } }

    }
}
