// Stands in for Unity's UI Image: sprite and fill amount; draws nothing.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        private float m_FillAmount = 1f;

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }
}
