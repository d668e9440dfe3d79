/*
 * Describes one owned house: its building config, rent accumulated so far, rent earned per cycle,
 * the ad-bonus share of both, and rent from the last offline period. Monthly rent and tenant count
 * are derived live from TenantDataManager.
 */
using Tiny.Config;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 房子
    /// </summary>
    public class HouseData
    {
        public int Id;
        public CityBuildingConfig ConfigData;
        private int m_rentSum;
        public int RentSum 
        { 
            get => m_rentSum; 
            set => m_rentSum = value; 
        }
        public int RentUnit;
        public int RentAdSum;
        public int RentAdUnit;
        public int OfflineRentSum = 0;

        /// <summary>
        /// 获取月租金
        /// </summary>
        public int MonthRen
        {
            // Scans every tenant on each read and sums Rent for those whose HouseId equals this
            // Id, so the value is never cached and is 0 when no tenant matches.
            get
            {
                int monthRen = 0;
                foreach (var tvKV in Singleton<TenantDataManager>.Instance.MyTenants)
                {
                    TenantData tv = tvKV.Value;
                    if (tv.HouseId == Id)
                    {
                        monthRen += tv.Rent;
                    }
                }
                return monthRen;
            }
        }

        /// <summary>
        /// 租客数量
        /// </summary>
        public int TenantCount
        {
            get
            {
                int tenantCount = 0;
                foreach (var tvKV in Singleton<TenantDataManager>.Instance.MyTenants)
                {
                    TenantData tv = tvKV.Value;
                    if (tv.HouseId == Id)
                    {
                        tenantCount++;
                    }
                }
                return tenantCount;
            }
        }
    }
}
