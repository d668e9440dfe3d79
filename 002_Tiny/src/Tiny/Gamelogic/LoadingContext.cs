/*
 * Describes the loading screen to the UI framework: resource key "Loading", LoginView's
 * counterpart LoadingView as its view type, and the top UI layer for its canvas.
 */
using System;
using DG.Tweening;
using Tiny;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// Loading界面上下文
    /// </summary>
    public class LoadingContext : ContextBase<LoadingContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "Loading"; }
        }

        protected override Type viewType
        {
            get { return typeof(LoadingView); }
        }

        protected override UILayer canvasLayer
        {
            get { return UILayer.UITop; }
        }
    }
}
