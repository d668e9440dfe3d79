/*
 * A serializable config row for cards. Its cardUpgradeCfgDic property gathers the
 * CardUpgradeConfig rows whose CardId equals TypeId into a dictionary keyed by Level, built on
 * first read.
 */
using System.Collections.Generic;
using Tiny.Utility;

namespace Tiny.Config
{
    [System.Serializable]
    public class CardConfig : ConfigBase
    {
        public int TypeId;
        public int Type;
        public string TypeDec;
        public string Icon;
        public string IconMini;
        public int ItemId;
        public string Object;
        public int Sort;

        private Dictionary<int, CardUpgradeConfig> m_cardUpgradeCfgDic;
        public Dictionary<int, CardUpgradeConfig> cardUpgradeCfgDic
        {
            get
            {
                if (m_cardUpgradeCfgDic == null)
                {
                    // The dictionary is built once; even an empty one stays cached, because it is
                    // non-null after the first read.
                    m_cardUpgradeCfgDic = new Dictionary<int, CardUpgradeConfig>();
                    List<CardUpgradeConfig> temp = Singleton<ConfigManager>.Instance.GetDataList<CardUpgradeConfig>().FindAll((x) => { return x.CardId.Equals(TypeId); });
                    for (int i = 0; i < temp.Count; i++)
                    {
                        // Dictionary.Add throws ArgumentException if two upgrade rows for this
                        // card share a Level.
                        m_cardUpgradeCfgDic.Add(temp[i].Level, temp[i]);
                    }
                }
                return m_cardUpgradeCfgDic;
            }
        }
    }
}
