/*
 * A serializable config row for city buildings: size, rent, unlock prices, and tenant id lists and
 * percent lists, with PercentSum and ADPercentSum stored beside them.
 */
using System.Collections.Generic;

namespace Tiny.Config
{
    [System.Serializable]
    public class CityBuildingConfig : ConfigBase
    {
        public int TypeId;
        public string Icon;
        public int BuildingNums;
        public string Size;
        public string HouseResource;
        public float BuildingHigh;
        public int BaseRent;
        public List<int> unlockPriceList;
        public int StorageLimit;
        public List<int> LookHouseTenants;
        public List<int> TenantSpawnPercents;
        public int PercentSum;
        public List<int> ADRefreshTenants;
        public List<int> ADRefreshPercents;
        public int ADPercentSum;
    }
}
