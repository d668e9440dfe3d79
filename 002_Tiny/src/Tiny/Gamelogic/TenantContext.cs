/*
 * Registers the tenant screen with the UI framework: the TenantUI resource, shown as a TenantView
 * on the bottom layer. OpenTab forwards a tab index to the open view.
 */
using System;
using Tiny.Asset;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;



namespace Tiny.Gamelogic
{
    public class TenantContext : ContextBase<TenantContext>, IContext
    {
        protected override string resourceskey => "TenantUI";

        protected override Type viewType => typeof(TenantView);

        protected override UILayer canvasLayer => UILayer.UIBottom;

        public void OpenTab(int index)
        {
            viewDic[viewType].GetComponent<TenantView>().ShowTab(index);
        }

    }
}
