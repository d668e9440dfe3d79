/*
 * Holds per-building and per-tenant data for the 2D office scene. Config rows are looked up by id
 * on every read, and a building's level is taken from the server data that BattleModel keeps.
 */
using System;
using System.Collections.Generic;
using MonoEngine;
using ProtoVO;
using Tiny.Config;
using UnityEngine;

namespace Tiny.Battle
{
    #region 建筑
    [Serializable]
    public class BuildData2D
    {
        public int typeId;

        /// <summary>
        /// 建筑配表数据
        /// </summary>
        public BuildingBaseConfig cfgData => Singleton<ConfigManager>.Instance.Get<BuildingBaseConfig>(typeId);

        /// <summary>
        /// 等级
        /// </summary>
        public int level
        {
            get
            {
                // Types 1 and 3 take their level from server building data and type 2 from server
                // apartment data; in both cases the server lvId is mapped to
                // BuildingUpgradeConfig.Level. Any other type, or missing server data, gives level
                // 0.
                if (cfgData.Type == 1 || cfgData.Type == 3)
                {
                    var serverData = MonoSingleton<BattleModel>.Instance.GetServerBuildData(typeId);
                    if (serverData != null)
                    {
                        return Singleton<ConfigManager>.Instance.Get<BuildingUpgradeConfig>(serverData.lvId).Level;
                    }
                }

                if (cfgData.Type == 2)
                {
                    var serverData = MonoSingleton<BattleModel>.Instance.GetServerApartmentData(typeId);
                    if (serverData != null)
                    {
                        return Singleton<ConfigManager>.Instance.Get<BuildingUpgradeConfig>(serverData.lvId).Level;
                    }
                }
                return 0;
            }
        }

        
        /// <summary>
        /// 服务列表
        /// </summary>
        public List<int> serviceList => cfgData.ServiceId;

        /// <summary>
        /// 解锁的服务列表
        /// </summary>
        public List<int> unlockServiceList = new List<int>();
    }
    #endregion

    #region 租客
    [Serializable]
    public class TenantData2D
    {
        public int eId;//配置的房间账单Id 租客id 租客需求eId
        public TenantDemand serverData;

        /// <summary>
        /// 租客配置
        /// </summary>
        public RentTenantConfig cfg => Singleton<ConfigManager>.Instance.Get<RentTenantConfig>(serverData.tenantConfId);
    }
    #endregion
}
