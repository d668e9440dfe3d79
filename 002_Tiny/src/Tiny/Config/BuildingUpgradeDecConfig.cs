/*
 * Plain data row with a building, a level range in BuildingLeveRange1 and BuildingLeveRange2,
 * texts and a Sort value; nothing is parsed here.
 */
using System;
namespace Tiny.Config
{
    [System.Serializable]
    public class BuildingUpgradeDecConfig : ConfigBase
    {
        public int TypeId;
        public int Type;
        public int BuildingId;
        public int RentRequireId;
        public int BuildingLeveRange1;
        public int BuildingLeveRange2;
        public string BUpgradeIcon;
        public string Name;
        public string BUpgradeDEC;
        public string AUpgradeDEC;
        public string UnlockDEC;
        public int Sort;
    }
}
