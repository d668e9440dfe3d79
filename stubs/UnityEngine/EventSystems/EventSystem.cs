// Stands in for Unity's EventSystem: the current one, its enabled state (a disabled event system
// lets no tap through, see PointerInput), and whether this frame's tap is over a UI object.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        protected virtual void OnEnable()
        {
            current = this;
        }

        public bool IsPointerOverGameObject()
        {
            return PointerInput.IsOverUI();
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return PointerInput.IsOverUI();
        }
    }
}
