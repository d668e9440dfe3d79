// Stands in for Unity's Canvas: render mode, camera, sorting order, root canvas lookup; draws nothing.
// Lookups use GetComponents, which adds nothing to placeholder objects.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2
    }

    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
        public Camera worldCamera;
        public int sortingOrder;

        public bool isRootCanvas
        {
            get { return rootCanvas == this; }
        }

        public Canvas rootCanvas
        {
            get
            {
                Canvas root = this;
                for (var t = transform.parent; t != null; t = t.parent)
                {
                    var canvases = t.GetComponents<Canvas>();
                    if (canvases.Length > 0)
                    {
                        root = canvases[0];
                    }
                }
                return root;
            }
        }
    }
}
