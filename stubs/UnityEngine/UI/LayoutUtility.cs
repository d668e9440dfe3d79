// Stands in for Unity's LayoutRebuilder and LayoutUtility: no layout pass; the preferred width is
// the object's Text's, the preferred height the larger of its Text's and its LayoutElement's
// minHeight, else 0.
namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }

    public static class LayoutUtility
    {
        private static T First<T>(Component c) where T : Component
        {
            var all = c.GetComponents<T>();
            return all.Length > 0 ? all[0] : null;
        }

        public static float GetPreferredWidth(RectTransform rect)
        {
            var text = First<Text>(rect);
            return text != null && text.enabled ? text.preferredWidth : 0;
        }

        public static float GetPreferredHeight(RectTransform rect)
        {
            var text = First<Text>(rect);
            var element = First<LayoutElement>(rect);
            float size = text != null && text.enabled ? text.preferredHeight : 0;
            if (element != null && element.enabled)
            {
                size = Mathf.Max(size, element.minHeight);
            }
            return size;
        }
    }
}
