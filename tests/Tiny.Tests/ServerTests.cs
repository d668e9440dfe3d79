using System.Collections.Generic;
using System.Linq;
using ProtoVO;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Gamelogic;
using Xunit;

namespace Tiny.Tests
{
    // The server stand-in's answers to the game's tenant requests, in the running game.
    [Collection("Game")]
    public class ServerTests
    {
        private readonly GameFixture fixture;

        public ServerTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        private TenantDemand Recruit()
        {
            List<TenantDemand> tenants = BattleModel.Instance.GetServerTenantDatas();
            int before = tenants.Count;
            BattleModel.Instance.ReqRecruitTenant();
            for (int i = 0; i < 90 && tenants.Count == before; i++)
            {
                fixture.Game.Tick();
            }
            return tenants.Last();
        }

        // The intro guide sends a new player's first tenant to the first service of its first business
        // building (step 20005 taps Content/Building/0) and then collects the rent: that tenant has
        // one demand, that service, there.
        [Fact]
        public void FirstRecruitIsTheIntroGuidesTenant()
        {
            TenantDemand first = BattleModel.Instance.GetServerTenantData(1) ?? Recruit();
            Assert.Equal(1, first.tenantId);

            BusinessBuildingData building = BattleModel.Instance.GetServerBuildDatas().OrderBy(b => b.buildingId)
                .First(b => ConfigManager.Instance.Get<BuildingBaseConfig>(b.buildingId).Type == (int)BuildType.Business);
            BuildingUpgradeConfig row = ConfigManager.Instance.Get<BuildingUpgradeConfig>(building.lvId);
            int firstService = row.UnlockServiceId.Split(',').Concat(row.NextUnlockServiceId.Split(','))
                .Where(s => s.Length > 0).Select(int.Parse).Min();
            DemandDetail demand = Assert.Single(first.demands);
            Assert.Equal(firstService, demand.demandConfId);
            Assert.Equal(building.buildingId, demand.buildingId);
            Assert.Equal(DemandType.PRO, demand.demandType);
        }

        // Starting a demand pays every entry of its row's reward, each at least once.
        [Fact]
        public void ServingADemandPaysEveryRewardEntry()
        {
            TenantDemand tenant = Recruit();
            DemandDetail demand = tenant.demands[0];
            PlayerInfo info = GameData.Instance.playerInfo;
            long coin = info.coin;
            int exp = info.exp, level = info.level;

            BattleModel.Instance.ReqTenantOperateDemand(tenant.tenantId, demand.demandId, 1, 1);
            for (int i = 0; i < 90 && BattleModel.Instance.GetServerDemandData(tenant.tenantId, demand.demandId).state == 0; i++)
            {
                fixture.Game.Tick();
            }

            foreach (string entry in ConfigManager.Instance.Get<RentRequireConfig>(demand.demandConfId).RequireReward.Split(','))
            {
                int id = int.Parse(entry.Split('_')[0]);
                if (id == GameConst.ITEM_TYPE_ID_GOLD)
                {
                    Assert.True(info.coin > coin, "coin " + coin + " -> " + info.coin);
                }
                else if (id == GameConst.ITEM_TYPE_ID_EXP)
                {
                    Assert.True(info.exp > exp || info.level > level, "exp " + exp + " -> " + info.exp);
                }
            }
        }
    }
}
