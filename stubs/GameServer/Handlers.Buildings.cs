// Stands in for the game's server: buildings, apartments, furniture layout, services and proficiency.
using System;
using System.Collections.Generic;
using ProtoVO;
using Tiny.Config;

namespace GameServer
{
    internal sealed partial class Handlers
    {
        private void RegisterBuildings()
        {
            On<C2SBusinessBuildingList>(Game.BUILDING_BUSINESS_LIST, OnBusinessList);
            On<C2SBusinessBuildingUpgrade>(Game.BUILDING_BUSINESS_UPGRADE, OnBusinessUpgrade);
            On<C2SApartmentList>(Game.BUILDING_APARTMENT_LIST, OnApartmentList);
            On<C2SApartmentUpgrade>(Game.BUILDING_APARTMENT_UPGRADE, OnApartmentUpgrade);
            On<C2SApartmentLayout>(Game.BUILDING_APARTMENT_LAYOUT, OnApartmentLayout);
            On<C2SServiceInfoList>(Game.BUILDING_SERVICE_INFO_LIST, OnServiceList);
            On<C2SServiceSkillExp>(Game.BUILDING_SERVICE_SKILL_EXP, OnServiceSkillExp);
        }

        /// <summary>
        /// Buildings marked Initial start unlocked at level 1, with that level's services.
        /// </summary>
        private void InitBuildings(Player p)
        {
            foreach (BuildingBaseConfig cfg in m_tables.Rows<BuildingBaseConfig>())
            {
                if (cfg.Initial == 1)
                {
                    UnlockBuilding(p, cfg, new List<ServiceData>());
                }
            }
        }

        private BuildingUpgradeConfig LevelRow(int buildingId, int level)
        {
            foreach (BuildingUpgradeConfig row in m_tables.Rows<BuildingUpgradeConfig>())
            {
                if (row.BuildingId == buildingId && row.Level == level)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// The level-1 row becomes the building's level; types 1 and 3 are business buildings,
        /// type 2 apartments.
        /// </summary>
        private bool UnlockBuilding(Player p, BuildingBaseConfig cfg, List<ServiceData> newServices)
        {
            BuildingUpgradeConfig row = LevelRow(cfg.TypeId, 1);
            if (row == null)
            {
                return false;
            }
            if (cfg.Type == 2)
            {
                p.Apartments[cfg.TypeId] = new ApartmentData { buildingId = cfg.TypeId, lvId = row.TypeId };
                StartApartmentRoom(p, cfg);
            }
            else
            {
                p.Buildings[cfg.TypeId] = new BusinessBuildingData { buildingId = cfg.TypeId, lvId = row.TypeId };
            }
            S2CUnlockedHouse house = UnlockedHouses(new[] { cfg.TypeId });
            if (house.ownHouses.Count > 0)
            {
                p.PendingPushes.Add(r => r.Push(Game.BUILD_UNLOCKED_HOUSE, house));
            }
            UnlockServices(p, row, newServices);
            return true;
        }

        /// <summary>
        /// The house (CityBuildingConfig row) a building's Prefabs names ("..._houseId"): 0 for none.
        /// </summary>
        private int HouseOf(BuildingBaseConfig building)
        {
            string[] parts = (building.Prefabs ?? "").Split('_');
            int houseId;
            return int.TryParse(parts[parts.Length - 1], out houseId) && m_tables.Get<CityBuildingConfig>(houseId) != null ? houseId : 0;
        }

        /// <summary>
        /// The houses that come with these buildings: the player owns the house of each building or apartment it
        /// has (all of them at login, a new one as its building is built).
        /// </summary>
        private S2CUnlockedHouse UnlockedHouses(IEnumerable<int> buildingIds)
        {
            S2CUnlockedHouse houses = new S2CUnlockedHouse();
            foreach (int buildingId in buildingIds)
            {
                BuildingBaseConfig cfg = m_tables.Get<BuildingBaseConfig>(buildingId);
                int houseId = cfg != null ? HouseOf(cfg) : 0;
                if (houseId != 0)
                {
                    houses.ownHouses.Add(houseId);
                }
            }
            return houses;
        }

        /// <summary>
        /// The services a level row names that the player does not have yet, at their level 1.
        /// </summary>
        private void UnlockServices(Player p, BuildingUpgradeConfig row, List<ServiceData> newServices)
        {
            foreach (int serviceId in Tables.Ints(row.UnlockServiceId))
            {
                if (p.Services.ContainsKey(serviceId))
                {
                    continue;
                }
                BuildingServiceLevelUpConfig first = null;
                foreach (BuildingServiceLevelUpConfig s in m_tables.Rows<BuildingServiceLevelUpConfig>())
                {
                    if (s.ServiceID == serviceId && (first == null || s.Level < first.Level))
                    {
                        first = s;
                    }
                }
                ServiceData data = new ServiceData { serviceId = serviceId, lvId = first != null ? first.TypeId : 0, proficiency = 0 };
                p.Services[serviceId] = data;
                newServices.Add(data);
            }
        }

        /// <summary>
        /// A develop point named through SkipConfigData.Par is active (0 = no gate).
        /// </summary>
        private bool SkipUnlocked(Player p, int skipId)
        {
            if (skipId == 0)
            {
                return true;
            }
            SkipConfigData skip = m_tables.Get<SkipConfigData>(skipId);
            int pointId;
            if (skip == null || !int.TryParse(skip.Par, out pointId))
            {
                return false;
            }
            DevelopData d;
            return p.Develops.TryGetValue(pointId, out d) && d.state == 4;
        }

        private static bool Pay(Player p, string cost)
        {
            List<int[]> pairs = Tables.Pairs(cost, ',');
            foreach (int[] pair in pairs)
            {
                if (!p.Has(pair[0], pair[1]))
                {
                    return false;
                }
            }
            foreach (int[] pair in pairs)
            {
                p.Take(pair[0], pair[1]);
            }
            return true;
        }

        /// <summary>
        /// Unlock (action 1): BuildCost, UnlockLevel, the SkipID develop gate, and for type 3 the
        /// home pavilion entered (3), which building it finishes. Upgrade (action 0): the next row's UnlockLevel,
        /// SkipID gate and Cost, as the client's CheckBuildingLvUp. Returns the new level row, or null when refused.
        /// </summary>
        private BuildingUpgradeConfig Upgrade(Player p, int buildingId, int action, int currentLvId, List<ServiceData> newServices)
        {
            BuildingBaseConfig cfg = m_tables.Get<BuildingBaseConfig>(buildingId);
            if (cfg == null)
            {
                return null;
            }
            if (action == 1)
            {
                if (currentLvId != 0 || p.Level < cfg.UnlockLevel || !SkipUnlocked(p, cfg.SkipID))
                {
                    return null;
                }
                if ((cfg.Type == 3 && HomePavilionState(p) != 3) || LevelRow(buildingId, 1) == null)
                {
                    return null;
                }
                if (!Pay(p, cfg.BuildCost))
                {
                    return null;
                }
                UnlockBuilding(p, cfg, newServices);
                if (cfg.Type == 3)
                {
                    HomeBuilt(p);
                }
                return LevelRow(buildingId, 1);
            }
            BuildingUpgradeConfig current = m_tables.Get<BuildingUpgradeConfig>(currentLvId);
            if (current == null || current.LevelId == 0)
            {
                return null;
            }
            BuildingUpgradeConfig next = m_tables.Get<BuildingUpgradeConfig>(current.LevelId);
            if (next == null || p.Level < next.UnlockLevel || !SkipUnlocked(p, next.SkipID))
            {
                return null;
            }
            if (!Pay(p, next.Cost))
            {
                return null;
            }
            UnlockServices(p, next, newServices);
            return next;
        }

        private void OnBusinessList(Request req, C2SBusinessBuildingList msg)
        {
            S2CBusinessBuildingList reply = new S2CBusinessBuildingList();
            reply.businessBuildingList.AddRange(req.Player.Buildings.Values);
            req.Reply(Game.BUILDING_BUSINESS_LIST, reply);
        }

        private void OnBusinessUpgrade(Request req, C2SBusinessBuildingUpgrade msg)
        {
            Player p = req.Player;
            BusinessBuildingData data;
            p.Buildings.TryGetValue(msg.buildingId, out data);
            BuildingBaseConfig cfg = m_tables.Get<BuildingBaseConfig>(msg.buildingId);
            S2CBusinessBuildingUpgrade reply = new S2CBusinessBuildingUpgrade();
            reply.action = msg.action;
            BuildingUpgradeConfig row = cfg == null || cfg.Type == 2 ? null : Upgrade(p, msg.buildingId, msg.action, data != null ? data.lvId : 0, reply.newServiceList);
            if (row == null)
            {
                reply.resultData = Fail(1);
                reply.building = data ?? new BusinessBuildingData { buildingId = msg.buildingId };
                req.Reply(Game.BUILDING_BUSINESS_UPGRADE, reply);
                return;
            }
            data = p.Buildings[msg.buildingId];
            data.lvId = row.TypeId;
            reply.resultData = Ok();
            reply.building = data;
            req.Reply(Game.BUILDING_BUSINESS_UPGRADE, reply);
        }

        private void OnApartmentList(Request req, C2SApartmentList msg)
        {
            S2CApartmentList reply = new S2CApartmentList();
            reply.apartmentList.AddRange(req.Player.Apartments.Values);
            req.Reply(Game.BUILDING_APARTMENT_LIST, reply);
        }

        private void OnApartmentUpgrade(Request req, C2SApartmentUpgrade msg)
        {
            Player p = req.Player;
            ApartmentData data;
            p.Apartments.TryGetValue(msg.buildingId, out data);
            BuildingBaseConfig cfg = m_tables.Get<BuildingBaseConfig>(msg.buildingId);
            S2CApartmentUpgrade reply = new S2CApartmentUpgrade();
            reply.action = msg.action;
            BuildingUpgradeConfig row = cfg == null || cfg.Type != 2 ? null : Upgrade(p, msg.buildingId, msg.action, data != null ? data.lvId : 0, reply.newServiceList);
            if (row == null)
            {
                reply.resultData = Fail(1);
                reply.apartment = data ?? new ApartmentData { buildingId = msg.buildingId };
                req.Reply(Game.BUILDING_APARTMENT_UPGRADE, reply);
                return;
            }
            data = p.Apartments[msg.buildingId];
            data.lvId = row.TypeId;
            reply.resultData = Ok();
            reply.apartment = data;
            req.Reply(Game.BUILDING_APARTMENT_UPGRADE, reply);
        }

        /// <summary>
        /// Saves furniture into an apartment: each piece replaces the one at its position.
        /// </summary>
        private void OnApartmentLayout(Request req, C2SApartmentLayout msg)
        {
            Player p = req.Player;
            ApartmentData data;
            S2CApartmentLayout reply = new S2CApartmentLayout();
            if (!p.Apartments.TryGetValue(msg.buildingId, out data))
            {
                reply.resultData = Fail(1);
                reply.apartment = new ApartmentData { buildingId = msg.buildingId };
                req.Reply(Game.BUILDING_APARTMENT_LAYOUT, reply);
                return;
            }
            foreach (FurnitureData f in msg.layout)
            {
                data.furnitureList.RemoveAll(x => x.position == f.position);
                data.furnitureList.Add(f);
            }
            reply.resultData = Ok();
            reply.apartment = data;
            req.Reply(Game.BUILDING_APARTMENT_LAYOUT, reply);
        }

        private void OnServiceList(Request req, C2SServiceInfoList msg)
        {
            S2CServiceInfoList reply = new S2CServiceInfoList();
            reply.activeServiceList.AddRange(req.Player.Services.Values);
            req.Reply(Game.BUILDING_SERVICE_INFO_LIST, reply);
        }

        /// <summary>
        /// Adds proficiency; at the level row's Proficiency the service moves to NextTypeId and
        /// the rest carries over.
        /// </summary>
        private void OnServiceSkillExp(Request req, C2SServiceSkillExp msg)
        {
            Player p = req.Player;
            ServiceData data;
            S2CServiceSkillExp reply = new S2CServiceSkillExp();
            if (!p.Services.TryGetValue(msg.serviceId, out data) || msg.addProficiency < 0)
            {
                reply.resultData = Fail(1);
                reply.serviceData = data ?? new ServiceData { serviceId = msg.serviceId };
                req.Reply(Game.BUILDING_SERVICE_SKILL_EXP, reply);
                return;
            }
            data.proficiency += msg.addProficiency;
            bool upLv = false;
            while (true)
            {
                BuildingServiceLevelUpConfig row = m_tables.Get<BuildingServiceLevelUpConfig>(data.lvId);
                if (row == null || row.NextTypeId == 0 || row.Proficiency <= 0 || data.proficiency < row.Proficiency)
                {
                    break;
                }
                data.proficiency -= row.Proficiency;
                data.lvId = row.NextTypeId;
                upLv = true;
            }
            reply.resultData = Ok();
            reply.serviceData = data;
            reply.upLv = upLv;
            req.Reply(Game.BUILDING_SERVICE_SKILL_EXP, reply);
        }
    }
}
