// Stands in for the pointer side of Unity's input module: the Player's taps. Click is a touch as the
// EventSystem sees it: the coming frame presses (Input's mouse-down, pointer down to the nearest object at
// or above the target with an active, enabled down handler, else the nearest click handler's object), a
// later frame releases (Input's mouse-up, pointer up to that object, click when that object is also the
// nearest click handler). A disabled EventSystem lets no tap through.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public static class PointerInput
    {
        // the press went down over UI (the click may close that UI before the release frame's Update asks)
        private static bool overUI;
        private static int overUIFrame = -1;

        // The tap's screen point is returned; an object outside any canvas is seen through worldCamera (else Camera.main).
        public static Vector2 Click(GameObject target, Camera worldCamera = null)
        {
            var system = EventSystem.current;
            if (target == null || (system != null && !system.isActiveAndEnabled))
            {
                return Vector2.zero;
            }
            var canvas = target.GetComponentInParent<Canvas>();
            Vector2 screen = ScreenPoint(target, canvas, worldCamera);
            var eventData = new PointerEventData(system);
            GameObject pressed = null;
            GameObject clickHandler = null;
            Input.Tap(screen, () =>
            {
                if (target == null)
                {
                    return;
                }
                overUI = canvas != null;
                overUIFrame = Time.frameCount + 1;
                var down = Handler<IPointerDownHandler>(target);
                clickHandler = Handler<IPointerClickHandler>(target);
                pressed = down ?? clickHandler;
                Send<IPointerDownHandler>(down, h => h.OnPointerDown(eventData));
            }, () =>
            {
                Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(eventData));
                if (pressed != null && pressed == clickHandler)
                {
                    Send<IPointerClickHandler>(pressed, h => h.OnPointerClick(eventData));
                }
            });
            return screen;
        }

        internal static bool IsOverUI()
        {
            return overUI && Time.frameCount <= overUIFrame;
        }

        private static Vector2 ScreenPoint(GameObject target, Canvas canvas, Camera worldCamera)
        {
            Vector3 world = target.transform.position;
            Camera camera = canvas != null ? canvas.worldCamera : worldCamera ?? Camera.main;
            if (canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay)
            {
                camera = null;
            }
            return camera != null ? (Vector2)camera.WorldToScreenPoint(world) : new Vector2(world.x, world.y);
        }

        private static GameObject Handler<T>(GameObject target) where T : class, IEventSystemHandler
        {
            for (var t = target.transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy && Handlers<T>(t.gameObject).Any())
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static T[] Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            return go.GetComponents<Component>()
                .Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled))
                .Cast<T>().ToArray();
        }

        private static void Send<T>(GameObject go, System.Action<T> send) where T : class, IEventSystemHandler
        {
            if (go == null)
            {
                return;
            }
            foreach (var handler in Handlers<T>(go))
            {
                send(handler);
            }
        }
    }
}
