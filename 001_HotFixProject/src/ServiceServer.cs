/*
 * Static handlers for building and tenant-service events that share state through static fields.
 * Opening a building enters house build mode for galleries, and otherwise stores the id and opens
 * ServiceView. When a tenant's service ends, its staged furniture is saved, and the save callback
 * reports a tenant to finish fit-up. OverServiceEvent then decides whether to request the next
 * step or raise an extra-demand prompt.
 */
using Tiny;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Utility;
using Tiny.UIFrame;
using UnityEngine;
using ProtoVO;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using Tiny.Gamelogic;
using MonoEngine;

namespace HotFix_Project
{
    public class ServiceServer
    {
        /// <summary>
        /// Set before ServiceView opens; sltServiceId changes only in OpenBuildingWithServiceEvent
        /// and otherwise keeps its last value.
        /// </summary>
        public static int openBuildingId = 0;
        public static int sltServiceId = 0;
        /// <summary>
        /// Staged furniture per tenant id, read when that tenant's service ends and when a save
        /// completes.
        /// </summary>
        public static Dictionary<int, FitUpFurnData> fitUpFurnDic = new Dictionary<int, FitUpFurnData>();
        public static Signal<int> OverFitUpSignal = new Signal<int>();
        public static Signal ExtraSignal = new Signal();
        /// <summary>
        /// Pending extra demands keyed by tenant id; Add throws if a tenant already has an entry.
        /// </summary>
        public static Dictionary<int, ExtraData> extraDic = new Dictionary<int, ExtraData>();

        public static void OpenBuildingEvent(int buildingId)
        {
            BuildingBaseConfig buildingConfig = Tiny.Singleton<ConfigManager>.Instance.Get<BuildingBaseConfig>(buildingId);
            if (buildingConfig.Type == (int)BuildType.Gallery)
            {
                ContextBase<MainCityTopContext>.Instance.CloseView<MainCityTopView>();
                Tiny.Utility.MonoSingleton<BuildManager>.Instance.buildType = InBuildType.House;
                House house = Tiny.Utility.MonoSingleton<BuildManager>.Instance.CreateHouse(buildingConfig.Prefabs, true, true, false);
                Tiny.Utility.MonoSingleton<BuildManager>.Instance.OnEnterBuildState(house);
            }
            else
            {
                openBuildingId = buildingId;
                MainEntrance.InitView("ServiceView", true);
            }
        }

		public static void OpenBuildingWithServiceEvent(int buildingId, int serviceId)
		{
			openBuildingId = buildingId;
			sltServiceId = serviceId;
			MainEntrance.InitView("ServiceView", true);
		}

		public static void TenantOperateEvent(int tenantId, int serviceId, int state, int sTime)
		{
			if (state != 2) return;//只判断服务结束
			if (!fitUpFurnDic.ContainsKey(tenantId)) return;
			//服务结束，存储布置家具数据
			FitUpFurnData fitUpFurnData = fitUpFurnDic[tenantId];
			ProtoVO.FurnitureData data = new ProtoVO.FurnitureData();
			data.typeId = fitUpFurnData.typeId;
			data.position = fitUpFurnData.nId;
			MonoEngine.MonoSingleton<BattleModel>.Instance.SaveFurnitureDataToServer(fitUpFurnData.buildingId, new List<ProtoVO.FurnitureData> { data });
		}

		/// <summary>
		/// Picks the first staged tenant in this building that is not currently being serviced, or
		/// -1 if there is none. Dictionary order decides which tenant is picked when several
		/// qualify.
		/// </summary>
		public static void SaveFurnitureCallBackEvent(int buildingId)
		{
			int reTenantId = -1;
			foreach (var item in fitUpFurnDic)
			{
				if (item.Value.buildingId.Equals(buildingId) && !Tiny.Utility.Singleton<CountDown>.Instance.ServicingTenant(item.Key))
				{
					reTenantId = item.Key;
					break;
				}
			}
			OverFitUpSignal.Dispatch(reTenantId);
		}

		public static void OverServiceEvent(int tenantId, int serviceId)
		{
			var serverDemand = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerDemandData(tenantId, serviceId);
			if (serverDemand.demandCount > 0)//无需逻辑判断，直接执行循环服务
			{
				MonoEngine.MonoSingleton<BattleModel>.Instance.ReqTenantOperateDemand(tenantId, serviceId, 2, 1);
				return;
			}

			ProtoVO.TenantDemand curTenantDemand = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerTenantData(tenantId);
			ProtoVO.DemandDetail curDemand = null;
			// Finds the demand matching serviceId, then checks only the one after it. With demands
			// [A, B] and serviceId A, an extra B stores ExtraData and signals, and a plain B
			// requests directly. If A is last, the request goes out at the match. A non-zero state
			// on B only logs, and no match does nothing.
			for (int i = 0; i < curTenantDemand.demands.Count; i++)
			{
				ProtoVO.DemandDetail demand = curTenantDemand.demands[i];
				if (curDemand == null)
				{
					if (demand.demandId.Equals(serviceId))
					{
						curDemand = demand;
						if (i == curTenantDemand.demands.Count - 1)//最后一个
						{
							MonoEngine.MonoSingleton<BattleModel>.Instance.ReqTenantOperateDemand(tenantId, serviceId, 2, 1);
						}
					}
				}
				else
				{
					if (demand.state != 0)
					{
						UnityEngine.Debug.Log("服务异常 TenantId：" + tenantId);
						break;
					}
					if (demand.extraDemand)
					{
						ExtraData data = new ExtraData();
						data.tenantId = tenantId;
						data.serviceIndexId = serviceId;
						// oldServiceId and extraServiceId hold config ids, while serviceIndexId
						// holds the matched demandId.
						data.oldServiceId = curDemand.demandConfId;
						data.extraServiceId = demand.demandConfId;
						extraDic.Add(data.tenantId, data);
						ExtraSignal.Dispatch();
					}
					else MonoEngine.MonoSingleton<BattleModel>.Instance.ReqTenantOperateDemand(tenantId, serviceId, 2, 1);
					break;
				}
			}
		}
	}
}
