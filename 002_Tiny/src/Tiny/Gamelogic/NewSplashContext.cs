/*
 * Context for the splash screen. It loads the prefab at UI/Splash/SplashUI from Resources rather
 * than a bundle, builds a NewSplashView on it and places it on the bottom UI layer.
 */
using System;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class NewSplashContext : ContextBase<NewSplashContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "UI/Splash/SplashUI"; }
        }

        protected override bool loadFromBundle
        {
            get { return false; }
        }

        protected override Type viewType
        {
            get { return typeof(NewSplashView); }
        }

        protected override UILayer canvasLayer
        {
            get { return UILayer.UIBottom; }
        }

        /// <summary>
        /// The explicit IContext members forward to the MonoBehaviour's own gameObject and
        /// transform.
        /// </summary>
        GameObject IContext.gameObject
        {
            get { return base.gameObject; }
        }

        Transform IContext.transform
        {
            get { return base.transform; }
        }
    }
}
