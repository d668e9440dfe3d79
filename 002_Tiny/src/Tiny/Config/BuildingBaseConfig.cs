/*
 * Holds one building's config row and builds, on first read of buildUpgradeCfgDic, a map from
 * upgrade level to the BuildingUpgradeConfig rows whose BuildingId equals this TypeId. The rows
 * come from the list ConfigManager holds at that moment. The map is then cached, even when empty,
 * and is never rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using Tiny.Utility;
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class BuildingBaseConfig : ConfigBase
    {
        public int TypeId;
        public int Type;
        public string Name;
        public int UnlockLevel;
        public int UnlockDevelopStage;
        public int UnlockDevelopPoint;
        public int SkipID;
        public string BuildCost;
        public List<int> ServiceId;
        public int Rent;
        public int Constant;
        public string PositionId;
        public int GatePoint;
        public int Initial;
        public string Prefabs;
        public string InitialImage;
        public int UnlockSequence;
        public string UnlockDec;
        public string Icon;
        public string PageDec;
        private Dictionary<int, BuildingUpgradeConfig> m_buildUpgradeCfgDic;
        public Dictionary<int, BuildingUpgradeConfig> buildUpgradeCfgDic
        {
            get
            {
                if (m_buildUpgradeCfgDic == null)
                {
                    m_buildUpgradeCfgDic = new Dictionary<int, BuildingUpgradeConfig>();
                    // Rows are matched on BuildingId equal to TypeId, in list order.
                    List<BuildingUpgradeConfig> temp = Singleton<ConfigManager>.Instance.GetDataList<BuildingUpgradeConfig>().FindAll((x) => { return x.BuildingId.Equals(TypeId); });
                    for (int i = 0; i < temp.Count; i++)
                    {
                        // Add throws if two matched rows share a Level, so each building needs
                        // unique levels.
                        m_buildUpgradeCfgDic.Add(temp[i].Level, temp[i]);
                    }
                }
                return m_buildUpgradeCfgDic;
            }
        }
    }
}
