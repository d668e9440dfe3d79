// Stands in for Unity's InputField: setting text (as the Player's typing does) raises
// onValueChanged when it changes, then onEndEdit.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string m_Text = string.Empty;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                bool changed = value != m_Text;
                m_Text = value;
                if (changed)
                {
                    onValueChanged.Invoke(m_Text);
                }
                onEndEdit.Invoke(m_Text);
            }
        }
    }
}
