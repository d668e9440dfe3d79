// Stands in for Unity's ScrollRect: content and viewport, normalized positions that move the
// content by plain math (top/left = 0 offset); drags forwarded to it do nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public RectTransform viewport;

        public float horizontalNormalizedPosition
        {
            get
            {
                float range = Range(0);
                return range > 0 ? Mathf.Clamp01(-content.anchoredPosition.x / range) : 0;
            }
            set
            {
                float range = Range(0);
                if (range > 0)
                {
                    // Unlike Unity, which does not clamp, the value is clamped to 0–1 here, so the
                    // content never moves past either end.
                    content.anchoredPosition = new Vector2(-Mathf.Clamp01(value) * range, content.anchoredPosition.y);
                }
            }
        }

        public float verticalNormalizedPosition
        {
            get
            {
                float range = Range(1);
                return range > 0 ? 1 - Mathf.Clamp01(content.anchoredPosition.y / range) : 0;
            }
            set
            {
                float range = Range(1);
                if (range > 0)
                {
                    content.anchoredPosition = new Vector2(content.anchoredPosition.x, (1 - Mathf.Clamp01(value)) * range);
                }
            }
        }

        private float Range(int axis)
        {
            if (content == null)
            {
                return 0;
            }
            var view = viewport != null ? viewport : transform as RectTransform;
            float viewSize = view != null ? view.rect.size[axis] : 0;
            return Mathf.Max(0, content.rect.size[axis] - viewSize);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
