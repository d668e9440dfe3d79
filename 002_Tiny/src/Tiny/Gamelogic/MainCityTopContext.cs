/*
 * Names the "MainCityUITop" resource and MainCityTopView as the view type for the main city top
 * menu, and places it on the UITop canvas layer.
 */
using System;
using UnityEngine;
using Tiny.UIFrame;
using Object = System.Object;

namespace Tiny.Gamelogic
{
    public class MainCityTopContext : ContextBase<MainCityTopContext>, IContext
    {
        protected override string resourceskey => "MainCityUITop";

        protected override Type viewType => typeof(MainCityTopView);

        protected override UILayer canvasLayer => UILayer.UITop;
    }
}
