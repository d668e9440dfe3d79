/*
 * Ties the guide UI to the framework: a GuideView loaded from the "GuideView" resource onto the
 * popup-box layer, with its object and transform exposed through IContext.
 */
namespace Tiny.Gamelogic
{
    using System;
    using Tiny.UIFrame;
    using UnityEngine;

    public class GuideContext : ContextBase<GuideContext>, IContext
    {
        protected override string resourceskey => "GuideView";
        protected override Type viewType => typeof(GuideView);
        protected override UILayer canvasLayer => UILayer.UIPopupBox;

        GameObject IContext.gameObject => gameObject;

        Transform IContext.transform => transform;
    }
}
