// Stands in for Unity's CanvasGroup: group alpha; draws nothing.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
