/*
 * A serializable config row for buildable items: names, sort-type lists, placement fields such as
 * RuleType and Size, costs, score values, and a lazily loaded icon sprite.
 */
using System.Collections.Generic;
using Tiny.Utility;
using UnityEngine;

namespace Tiny.Config
{
    [System.Serializable]
    public class BuildItemConfig : ConfigBase
    {
        public int TypeId;
        public string Name;
        public string Icon;
        public string ItemType;
        public List<int> SortType1;
        public List<int> SortType2;
        public int RuleType;
        public string Size;
        public string Unlock;
        public int UseCost;
        public int UseLimit;
        public int SellCost;
        public bool IfSpin;
        public int Comfort;
        public int Interactive;
        public int Technology;
        public int Entertainment;
        public int Natural;
        public int Art;
        public int Sport;
        public bool unlock;

        private Sprite m_iconSprite;
        public Sprite iconSprite
        {
            get
            {
                // A Sprite that is null or destroyed compares equal to null under Unity's
                // operator, so GameManager.LoadSprite runs again on the next read.
                if (m_iconSprite == null)
                {
                    m_iconSprite = MonoSingleton<GameManager>.Instance.LoadSprite(Icon);
                }
                return m_iconSprite;
            }
        }
    }
}
