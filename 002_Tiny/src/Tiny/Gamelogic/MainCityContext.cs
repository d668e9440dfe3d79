/*
 * Describes the main city screen to the UI framework: resource key "MainCityUI", MainCityView as
 * its view, drawn on the bottom UI layer.
 */
using System;
using Tiny;
using Tiny.UIFrame;
using UnityEngine;

namespace Tiny.Gamelogic
{
    public class MainCityContext : ContextBase<MainCityContext>, IContext
    {
        protected override string resourceskey
        {
            get { return "MainCityUI"; }
        }

        protected override Type viewType
        {
            get { return typeof(MainCityView); }
        }

        protected override UILayer canvasLayer
        {
            get { return UILayer.UIBottom; }
        }
    }
}
