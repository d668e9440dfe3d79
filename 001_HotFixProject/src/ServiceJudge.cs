/*
 * Restores countdowns for services already running when the game loads. For every demand in
 * Executing state across all tenants, it builds a RunTimeData with the service duration (the
 * config's finish time after the technology buff) and the seconds already elapsed. It then hands
 * that data to CountDown under the tenant's id.
 */
using System;
using System.Collections.Generic;
using ProtoVO;
using Tiny;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using DemandState = Tiny.Gamelogic.DemandState;

namespace HotFix_Project
{
    public class ServiceJudge
    {
        public static void ServiceJudging()
        {
            List<TenantDemand> tenantDemands = BattleModel.Instance.GetServerTenantDatas();
            foreach (TenantDemand tenantDemand in tenantDemands)
            {
                foreach (ProtoVO.DemandDetail demand in tenantDemand.demands)
                {
                    if (demand.state != (int) DemandState.Executing) continue;
                    RunTimeData temp = new RunTimeData();
                    temp.buildingId = demand.buildingId;
                    temp.serviceId = demand.demandId;
                    temp.serviceConfigId = demand.demandConfId;
                    temp.decorationId = demand.decorationId;
                    temp.inServicing = true;
                    RentRequireConfig serviceConfig =
                        ConfigManager.Instance.Get<RentRequireConfig>(demand.demandConfId);
                    temp.toBuildingTime = 0f;
                    temp.serviceTime =
                        ContextBase<TechnologyContext>.Instance.ServiceTimeBuffVal((float) serviceConfig.FinishTime,
                            BuffTarget.Demand, BuffEffectType.WorkTime, (int) serviceConfig.TypeId);
                    // Local now minus the local-time Unix epoch gives seconds since 1970;
                    // subtracting startTime yields seconds already run, assuming startTime uses
                    // the same unit.
                    temp.runingTime = (long) (DateTime.Now -
                                              TimeZone.CurrentTimeZone.ToLocalTime(
                                                  new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalSeconds -
                                      demand.startTime;

                    // Registered per tenant id, so a tenant with several executing demands passes
                    // each one in turn.
                    CountDown.Instance.ServiceTime(tenantDemand.tenantId, temp);
                }
            }
        }
    }
}
