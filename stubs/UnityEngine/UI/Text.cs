// Stands in for Unity's UI Text: text and font size; preferred size from a plain per-character
// width (half the font size for ASCII, the full size otherwise) and one font size per line.
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string m_Text = string.Empty;
        public int fontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public float preferredWidth
        {
            get { return m_Text.Split('\n').Max(line => line.Sum(c => c < 128 ? fontSize * 0.5f : fontSize)); }
        }

        public float preferredHeight
        {
            get { return m_Text.Split('\n').Length * fontSize; }
        }
    }
}
