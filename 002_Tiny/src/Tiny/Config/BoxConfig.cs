/*
 * A serializable config row for boxes whose itemConfig property finds the ItemConfig with the same
 * TypeId on first read and caches it.
 */
using System.Collections.Generic;
using Tiny.Utility;

namespace Tiny.Config
{
    [System.Serializable]
    public class BoxConfig : ConfigBase
    {
        public int TypeId;
        public int BoxType;
        public int CDTIme;
        public List<List<string>> rewardList;

        private ItemConfig m_itemConfig;
        public ItemConfig itemConfig
        {
            get
            {
                // A null lookup result is not cached, so each read repeats the lookup until one is
                // found.
                if (m_itemConfig == null)
                {
                    m_itemConfig = Singleton<ConfigManager>.Instance.Get<ItemConfig>(TypeId);
                }
                return m_itemConfig;
            }
        }
    }
}
