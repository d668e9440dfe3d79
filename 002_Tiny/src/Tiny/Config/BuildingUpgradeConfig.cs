/*
 * Plain data row for one upgrade level of a building. BuildingBaseConfig.buildUpgradeCfgDic
 * collects these rows by BuildingId and keys them by Level, so each building's rows must have
 * distinct Level values.
 */
using System.Collections.Generic;
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class BuildingUpgradeConfig : ConfigBase
    {
        public int TypeId;
        public int BuildingId;
        public int Level;
        public int LevelId;
        public int UnlockLevel;
        public int UnlockDevelopStage;
        public int UnlockDevelopPoint;
        public int SkipID;
        public string Cost;
        public string UnlockBUFFId;
        public int UnlockSeat;
        public string UnlockServiceId;
        public string NextUnlockServiceId;
        public int UnlockBed;
        public string UnlockImage;
        public List<int> UnlockSign;
        public string BuildingIcon;
    }
}
