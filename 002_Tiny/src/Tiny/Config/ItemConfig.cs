/*
 * A serializable config row for items with a lazily loaded icon; BoxConfig reaches these rows by
 * TypeId.
 */
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Config
{
    [System.Serializable]
    public class ItemConfig : ConfigBase
    {
        public int TypeId;
        public string Name;
        public string Icon;
        public string Icon2;

        private Sprite m_iconSprite;
        public Sprite iconSprite
        {
            get
            {
                // Only Icon is loaded here; the result is cached once it is non-null.
                if (m_iconSprite == null)
                {
                    m_iconSprite = MonoSingleton<GameManager>.Instance.LoadSprite(Icon);
                }
                return m_iconSprite;
            }
        }
    }
}
