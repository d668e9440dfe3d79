// Stands in for Unity's UI Graphic: color and material; draws nothing.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }
}
