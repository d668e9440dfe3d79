// Stands in for the game's server: tenants and their demands (list, recruit, operate, complete, rent); tenants rented into houses.
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoVO;
using Tiny.Config;

namespace GameServer
{
    internal sealed partial class Handlers
    {
        private void RegisterTenants()
        {
            On<C2STenantDemands>(Game.DEMAND_TENANTS_LIST, OnTenantList);
            On<C2SRecruitTenants>(Game.DEMAND_RECRUIT_TENANT, OnRecruitTenant);
            On<C2SOperateDemand>(Game.DEMAND_OPERATE_DEMAND, OnOperateDemand);
            On<C2SCompleteTenantDemands>(Game.DEMAND_COMPLETE_TENANT_DEMANDS, OnCompleteTenant);
            On<C2STenantDeal>(Game.BUILD_TENANT_DEAL, OnTenantDeal);
            On<C2STenantTerminate>(Game.BUILD_TENANT_TERMINATE, OnTenantTerminate);
            On<C2SResetTenant>(Game.BUILD_RESET_TENANT, OnResetTenant);
        }

        /// <summary>
        /// The rented tenants, their attributeVals in the order the client sends them (satisfaction, wealth,
        /// sport, art, natural, entertainment, technology), which are the keys CreateMyTenants reads 7 down to 1.
        /// </summary>
        private static S2CTenants RentedTenants(Player p)
        {
            S2CTenants tenants = new S2CTenants();
            tenants.tenantInfos.AddRange(p.RentedTenants);
            tenants.attributeKeys.AddRange(new[] { 7, 6, 5, 4, 3, 2, 1 });
            return tenants;
        }

        private void OnTenantDeal(Request req, C2STenantDeal msg)
        {
            TenantInfo info = msg.tenantInfo;
            req.Player.RentedTenants.RemoveAll(t => t.houseId == info.houseId && t.position == info.position);
            req.Player.RentedTenants.Add(info);
        }

        private void OnTenantTerminate(Request req, C2STenantTerminate msg)
        {
            req.Player.RentedTenants.RemoveAll(t => t.houseId == msg.houseId && t.position == msg.position);
        }

        /// <summary>
        /// The client sends all the tenants of a house in their new beds.
        /// </summary>
        private void OnResetTenant(Request req, C2SResetTenant msg)
        {
            req.Player.RentedTenants.RemoveAll(t => msg.tenantInfos.Exists(x => x.houseId == t.houseId));
            req.Player.RentedTenants.AddRange(msg.tenantInfos);
        }

        private void OnTenantList(Request req, C2STenantDemands msg)
        {
            S2CTenantDemands reply = new S2CTenantDemands();
            reply.tenantDemand.AddRange(req.Player.Tenants);
            req.Reply(Game.DEMAND_TENANTS_LIST, reply);
        }

        /// <summary>
        /// Tenants counted against the beds: every RentType but 3 (special) and 4.
        /// </summary>
        private int CountTenants(Player p)
        {
            int n = 0;
            foreach (TenantDemand t in p.Tenants)
            {
                RentTenantConfig cfg = m_tables.Get<RentTenantConfig>(t.tenantConfId);
                if (cfg != null && cfg.RentType != 3 && cfg.RentType != 4)
                {
                    n++;
                }
            }
            return n;
        }

        private int CountBeds(Player p)
        {
            int n = 0;
            foreach (ApartmentData a in p.Apartments.Values)
            {
                BuildingUpgradeConfig row = m_tables.Get<BuildingUpgradeConfig>(a.lvId);
                if (row != null)
                {
                    n += row.UnlockBed;
                }
            }
            return n;
        }

        /// <summary>
        /// Recruiting costs one vitality point and needs a free bed. The tenant is a RentTenantConfig
        /// the player's level allows; its demands are its FixRequire services, or one to three drawn
        /// from what the player can serve: unlocked services (in their business buildings) and the
        /// decorations of its apartment; each may bring a sudden demand after it (ExtraChoice). A new
        /// player's first tenant is the intro guide's (GuideChoice).
        /// </summary>
        private void OnRecruitTenant(Request req, C2SRecruitTenants msg)
        {
            Player p = req.Player;
            S2CRecruitTenants reply = new S2CRecruitTenants();
            TenantDemand tenant = null;
            if (CountTenants(p) < CountBeds(p) && p.Apartments.Count > 0)
            {
                tenant = NewTenant(p);
            }
            if (tenant == null || !SpendVitality(p))
            {
                req.Reply(Game.DEMAND_RECRUIT_TENANT, reply, -1);
                return;
            }
            p.Tenants.Add(tenant);
            reply.tenantDemand.Add(tenant);
            req.Reply(Game.DEMAND_RECRUIT_TENANT, reply);
        }

        private TenantDemand NewTenant(Player p)
        {
            //what this player can serve now: (require id, building, decoration or 0); decorations
            //are added per apartment once the apartment is drawn
            List<int[]> services = new List<int[]>();
            foreach (ServiceData s in p.Services.Values)
            {
                RentRequireConfig require = m_tables.Get<RentRequireConfig>(s.serviceId);
                if (require != null && p.Buildings.ContainsKey(require.BelongBuilding))
                {
                    services.Add(new[] { require.TypeId, require.BelongBuilding, 0 });
                }
            }
            int[] guide = p.NextTenantId == 1 ? GuideChoice(p, services) : null;

            List<RentTenantConfig> kinds = new List<RentTenantConfig>();
            foreach (RentTenantConfig cfg in m_tables.Rows<RentTenantConfig>())
            {
                if (cfg.RentType != 3 && cfg.RentType != 4 && cfg.UnlockLevel <= p.Level &&
                    (guide == null || string.IsNullOrEmpty(cfg.FixRequire) || Tables.Ints(cfg.FixRequire).Contains(guide[0])))
                {
                    kinds.Add(cfg);
                }
            }
            if (kinds.Count == 0)
            {
                return null;
            }
            RentTenantConfig kind = kinds[p.Random.Next(kinds.Count)];
            List<int> apartments = new List<int>(p.Apartments.Keys);
            int apartmentId = apartments[p.Random.Next(apartments.Count)];

            TenantDemand tenant = new TenantDemand();
            tenant.tenantId = p.NextTenantId++;
            tenant.tenantConfId = kind.TypeId;
            tenant.belongsBuilding = apartmentId;
            tenant.star = kind.FixStar > 0 ? kind.FixStar : 1;

            List<int[]> choices = new List<int[]>(services);
            foreach (BuildingDecorationConfig deco in m_tables.Rows<BuildingDecorationConfig>())
            {
                if (deco.BuildingId == apartmentId && m_tables.Get<RentRequireConfig>(deco.RequireId) != null
                    && (deco.RequireId != (int)Tiny.Gamelogic.DecorationType.Exchange || HasFurnitureToExchange(p.Apartments[apartmentId], deco)))
                {
                    choices.Add(new[] { deco.RequireId, apartmentId, deco.TypeId });
                }
            }
            List<int> fixedIds = Tables.Ints(kind.FixRequire);
            List<int[]> picked = new List<int[]>();
            if (guide != null)
            {
                picked.Add(guide);
            }
            else if (fixedIds.Count > 0)
            {
                foreach (int id in fixedIds)
                {
                    int[] c = choices.Find(x => x[0] == id);
                    if (c != null)
                    {
                        picked.Add(c);
                    }
                }
            }
            else
            {
                int want = 1 + p.Random.Next(3);
                while (picked.Count < want && choices.Count > 0)
                {
                    int i = p.Random.Next(choices.Count);
                    picked.Add(choices[i]);
                    choices.RemoveAt(i);
                }
            }
            if (picked.Count == 0)
            {
                return null;
            }
            foreach (int[] c in picked)
            {
                RentRequireConfig require = m_tables.Get<RentRequireConfig>(c[0]);
                tenant.demands.Add(NewDemand(p, require, c, false));
                if (guide != null)
                {
                    //the guide waits out one round of service
                    tenant.demands[0].totalCount = Math.Max(1, Tables.Ints(require.RequireCount).DefaultIfEmpty(1).Min());
                    tenant.demands[0].demandCount = tenant.demands[0].totalCount;
                    continue;
                }
                int[] extra = ExtraChoice(p, require, services);
                if (extra != null)
                {
                    tenant.demands.Add(NewDemand(p, m_tables.Get<RentRequireConfig>(extra[0]), extra, true));
                }
            }
            return tenant;
        }

        private DemandDetail NewDemand(Player p, RentRequireConfig require, int[] choice, bool extra)
        {
            DemandDetail d = new DemandDetail();
            d.demandId = p.NextDemandId++;
            d.demandConfId = require.TypeId;
            d.demandType = choice[2] != 0 ? Ids.DemandBuild : Ids.DemandPro;
            d.buildingId = choice[1];
            d.decorationId = choice[2];
            d.state = 0;
            d.startTime = 0;
            d.totalCount = RequireCount(p, require);
            d.demandCount = d.totalCount;
            d.extraDemand = extra;
            return d;
        }

        /// <summary>
        /// A sudden demand after the demand of this row: ExtraRequireRandom is its chance in percent;
        /// it is one of the services the player can serve, in ExtraBuildingId when the row names one.
        /// The client shows it once the demand before it is served
        /// (ServiceServer.ExtraSignal, TenantTriggerNowView with this row's Extra texts).
        /// </summary>
        private int[] ExtraChoice(Player p, RentRequireConfig require, List<int[]> services)
        {
            if (require.ExtraRequireRandom <= 0 || p.Random.Next(100) >= require.ExtraRequireRandom)
            {
                return null;
            }
            List<int[]> choices = services.FindAll(x => require.ExtraBuildingId == 0 || x[1] == require.ExtraBuildingId);
            return choices.Count == 0 ? null : choices[p.Random.Next(choices.Count)];
        }

        /// <summary>
        /// The intro guide's tenant (when GuideConfig holds the guide's service steps): step 20004 sends
        /// it from its demand to that building's service screen, step 20005 serves it at the first
        /// service there (Content/Building/0: the lowest service id the building's level row lists),
        /// and step 20008 collects its rent. So a new player's first recruit has one demand, that
        /// service of its first business building, when the player can serve it.
        /// </summary>
        private int[] GuideChoice(Player p, List<int[]> services)
        {
            if (m_tables.Get<GuideConfig>(Tiny.Gamelogic.GuideId.stepTwo_20004) == null ||
                m_tables.Get<GuideConfig>(Tiny.Gamelogic.GuideId.stepTwo_20005) == null)
            {
                return null;
            }
            List<int> buildingIds = new List<int>(p.Buildings.Keys);
            buildingIds.Sort();
            foreach (int buildingId in buildingIds)
            {
                BuildingBaseConfig building = m_tables.Get<BuildingBaseConfig>(buildingId);
                BuildingUpgradeConfig row = m_tables.Get<BuildingUpgradeConfig>(p.Buildings[buildingId].lvId);
                if (building == null || building.Type != (int)Tiny.Gamelogic.BuildType.Business || row == null)
                {
                    continue;
                }
                List<int> listed = Tables.Ints(row.UnlockServiceId);
                listed.AddRange(Tables.Ints(row.NextUnlockServiceId));
                if (listed.Count == 0)
                {
                    continue;
                }
                return services.Find(x => x[0] == listed.Min() && x[1] == buildingId);
            }
            return null;
        }

        /// <summary>
        /// An exchange decoration replaces a furniture at one of the positions of the apartment's
        /// decoration rows sharing its first position, as the client looks for one; without such a
        /// furniture there is nothing to exchange.
        /// </summary>
        private bool HasFurnitureToExchange(ApartmentData apartment, BuildingDecorationConfig deco)
        {
            if (deco.PositionId == null || deco.PositionId.Count == 0)
            {
                return false;
            }
            List<int> positions = new List<int>();
            foreach (BuildingDecorationConfig row in m_tables.Rows<BuildingDecorationConfig>())
            {
                if (row.BuildingId == deco.BuildingId && row.PositionId != null && row.PositionId.Contains(deco.PositionId[0]))
                {
                    positions.AddRange(row.PositionId);
                }
            }
            return apartment.furnitureList.Exists(f => positions.Contains(f.position));
        }

        /// <summary>
        /// RequireCount "min_max" (or one number); 1 when empty.
        /// </summary>
        private static int RequireCount(Player p, RentRequireConfig require)
        {
            List<int> range = Tables.Ints(require.RequireCount);
            if (range.Count == 0)
            {
                return 1;
            }
            int min = Math.Max(1, range[0]);
            int max = range.Count > 1 ? Math.Max(min, range[1]) : min;
            return p.Random.Next(min, max + 1);
        }

        /// <summary>
        /// A demand's rewards for one unit: every entry of RequireReward (SpecialReward for a
        /// special tenant, RentType 3) "type_value_add", coin being value × ExpConfig(level).RewardPer
        /// + add with the SERVICE coin card buffs on that service.
        /// </summary>
        private List<ShowItemInfo> DemandRewards(Player p, TenantDemand tenant, int demandConfId)
        {
            RentRequireConfig require = m_tables.Get<RentRequireConfig>(demandConfId);
            RentTenantConfig kind = m_tables.Get<RentTenantConfig>(tenant.tenantConfId);
            string text = require == null ? null : (kind != null && kind.RentType == 3 ? require.SpecialReward : require.RequireReward);
            List<ShowItemInfo> rewards = LevelRewards(p, text);
            foreach (ShowItemInfo reward in rewards)
            {
                if (reward.itemConfigId == Ids.Coin)
                {
                    reward.count = WithBuff(p, reward.count, BuffTargetService, BuffCoinAddition, demandConfId);
                }
            }
            return rewards;
        }

        /// <summary>
        /// In-service demands of a business building are limited by its level row's UnlockSeat.
        /// </summary>
        private bool SeatFree(Player p, int buildingId)
        {
            BusinessBuildingData building;
            if (!p.Buildings.TryGetValue(buildingId, out building))
            {
                return false;
            }
            BuildingUpgradeConfig row = m_tables.Get<BuildingUpgradeConfig>(building.lvId);
            if (row == null || row.UnlockSeat <= 0)
            {
                return true;
            }
            int busy = 0;
            foreach (TenantDemand t in p.Tenants)
            {
                foreach (DemandDetail d in t.demands)
                {
                    if (d.state == 1 && d.demandType == Ids.DemandPro && d.buildingId == buildingId)
                    {
                        busy++;
                    }
                }
            }
            return busy < row.UnlockSeat;
        }

        /// <summary>
        /// state 1 starts a demand: a service needs its service unlocked and a free seat, the
        /// RequireConsume items are taken and the demand's reward for the units served (count) is
        /// paid. state 2 ends a round: while demandCount remains the demand waits again (state 0) for
        /// its next unit, else the demand is done. state 3 resets it to waiting; state 4 marks it failed.
        /// </summary>
        private void OnOperateDemand(Request req, C2SOperateDemand msg)
        {
            Player p = req.Player;
            TenantDemand tenant = p.Tenants.Find(x => x.tenantId == msg.tenantId);
            DemandDetail d = tenant != null ? tenant.demands.Find(x => x.demandId == msg.demandId) : null;
            S2COperateDemand reply = new S2COperateDemand { tenantId = msg.tenantId, demandId = msg.demandId };
            bool ok = d != null;
            int units = Math.Max(1, msg.count);
            if (ok)
            {
                switch (msg.state)
                {
                    case 1:
                        ok = d.state == 0;
                        if (ok && d.demandType == Ids.DemandPro)
                        {
                            ok = p.Services.ContainsKey(d.demandConfId) && SeatFree(p, d.buildingId);
                        }
                        if (ok)
                        {
                            RentRequireConfig require = m_tables.Get<RentRequireConfig>(d.demandConfId);
                            ok = require == null || Pay(p, require.RequireConsume);
                        }
                        if (ok)
                        {
                            int served = Math.Min(units, d.demandCount);
                            d.state = 1;
                            d.startTime = Now;
                            d.demandCount -= served;
                            PayDemand(p, tenant, d, served);
                        }
                        break;
                    case 2:
                        ok = d.state == 0 || d.state == 1;
                        if (ok)
                        {
                            if (d.state == 1 && d.demandCount > 0)
                            {
                                //units left: back in the building's queue for the next unit, as the service screen lists it
                                d.state = 0;
                            }
                            else
                            {
                                d.state = 2;
                                d.demandCount = 0;
                            }
                        }
                        break;
                    case 3:
                        d.state = 0;
                        d.startTime = 0;
                        d.demandCount = d.totalCount;
                        break;
                    case 4:
                        d.state = 4;
                        break;
                    default:
                        ok = false;
                        break;
                }
            }
            if (d != null)
            {
                reply.state = d.state;
                reply.startTime = d.startTime;
                reply.count = d.demandCount;
            }
            req.Reply(Game.DEMAND_OPERATE_DEMAND, reply, (sbyte)(ok ? 0 : -1));
        }

        private void PayDemand(Player p, TenantDemand tenant, DemandDetail d, int units)
        {
            foreach (ShowItemInfo reward in DemandRewards(p, tenant, d.demandConfId))
            {
                Give(p, reward.itemConfigId, (long)reward.count * units);
            }
        }

        /// <summary>
        /// Collects a tenant's rent once every demand is done, and lets it leave. Rent: the special
        /// tenant's NowMoney, else its apartment's Rent, × ExpConfig(level).RewardPer + Constant, with
        /// the APARTMENT coin card buffs. The rent ad adds the demands' rewards × totalCount × the ad's
        /// Reward.
        /// </summary>
        private void OnCompleteTenant(Request req, C2SCompleteTenantDemands msg)
        {
            Player p = req.Player;
            TenantDemand tenant = p.Tenants.Find(x => x.tenantId == msg.tenantId);
            S2CCompleteTenantDemands reply = new S2CCompleteTenantDemands { tenantId = msg.tenantId };
            if (tenant == null || !tenant.demands.TrueForAll(x => x.state == 2))
            {
                req.Reply(Game.DEMAND_COMPLETE_TENANT_DEMANDS, reply, -1);
                return;
            }
            RentTenantConfig kind = m_tables.Get<RentTenantConfig>(tenant.tenantConfId);
            BuildingBaseConfig apartment = m_tables.Get<BuildingBaseConfig>(tenant.belongsBuilding);
            ExpConfig exp = ExpRow(p.Level);
            int rewardPer = exp != null ? exp.RewardPer : 1;
            int rent;
            if (kind != null && kind.RentType == 3)
            {
                rent = kind.NowMoney * rewardPer + kind.Constant;
            }
            else
            {
                rent = apartment != null ? apartment.Rent * rewardPer + apartment.Constant : 0;
            }
            float x, y;
            Buff(p, (int)Tiny.Gamelogic.BuffTarget.APARTMENT, BuffCoinAddition, tenant.belongsBuilding, out x, out y);
            long coins = (int)(rent * (1 + y) + x);
            if (msg.adTypeId > 0 && WatchedAd(p, msg.adTypeId))
            {
                long count = 0;
                foreach (DemandDetail d in tenant.demands)
                {
                    foreach (ShowItemInfo reward in DemandRewards(p, tenant, d.demandConfId))
                    {
                        if (reward.itemConfigId == Ids.Coin)
                        {
                            count += (long)reward.count * d.totalCount;
                        }
                    }
                }
                AdConfig ad = m_tables.Get<AdConfig>(msg.adTypeId);
                float times;
                if (float.TryParse(ad.Reward, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out times))
                {
                    coins += (long)(count * times);
                }
            }
            Give(p, Ids.Coin, coins);
            reply.rewardItems.Add(new ShowItemInfo { itemConfigId = Ids.Coin, count = (int)coins });
            p.Tenants.Remove(tenant);
            req.Reply(Game.DEMAND_COMPLETE_TENANT_DEMANDS, reply);
        }
    }
}
