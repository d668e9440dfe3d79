/*
 * Context for the renovation screen: it loads the "Renovation" resource from an asset bundle, uses
 * RenovationView as its view and places it on the bottom UI layer; Awake adds nothing to the base
 * setup.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Utility;
using Tiny.Config;

namespace Tiny.Gamelogic
{
    public class RenovationContext : ContextBase<RenovationContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "Renovation"; }
        }

        protected override bool loadFromBundle
        {
            get { return true; }
        }

        protected override Type viewType
        {
            get { return typeof(RenovationView); }
        }

        protected override UILayer canvasLayer
        {
            get { return UILayer.UIBottom; }
        }

        protected override void Awake()
        {
            base.Awake();
        }
    }
}
