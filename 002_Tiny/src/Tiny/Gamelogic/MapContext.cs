/*
 * Names the "MapView" resource and MapView as the view type for the map, and places it on the
 * UIBottom canvas layer.
 */
using Tiny.UIFrame;
using Tiny.Utility;


namespace Tiny.Gamelogic
{
    public class MapContext : ContextBase<MapContext>, IContext
    {
        protected override string resourceskey => "MapView";
        protected override System.Type viewType => typeof(MapView);

        protected override UILayer canvasLayer => UILayer.UIBottom;
    }
}
