/*
 * Full-screen guide mask with a hole: covers the whole canvas in its colour except the highlighted
 * rectangle (centre and size in the canvas).
 */
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Utility
{
    public class GuideHighlightMask : Image
    {
        /// <summary>
        /// 镂空中心
        /// </summary>
        public Vector2 hollowCenter;

        /// <summary>
        /// 镂空大小
        /// </summary>
        public Vector2 hollowSize;

        /// <summary>
        /// 铺满整个画布
        /// </summary>
        public void RefreshView()
        {
            RectTransform rect = GetComponent<RectTransform>();
            if (rect == null)
            {
                rect = gameObject.AddComponent<RectTransform>();
            }

            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.sizeDelta = Vector2.zero;
            rect.anchoredPosition = Vector2.zero;
        }

        public void SetHollow(Vector2 center, Vector2 size)
        {
            hollowCenter = center;
            hollowSize = size;
        }
    }
}
