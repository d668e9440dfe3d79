using System.Collections.Generic;
using System.Linq;
using ProtoVO;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.Utility;
using Xunit;

namespace Tiny.Tests
{
    // The server stand-in's answers to the game's tenant and chest requests, in the running game.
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

        // Ends a tenant's demands and collects its rent: its bed is free again.
        private void Leave(TenantDemand tenant)
        {
            tenant.demands.ForEach(d => BattleModel.Instance.ReqTenantOperateDemand(tenant.tenantId, d.demandId, 2));
            fixture.Game.Wait(1);
            BattleModel.Instance.ReqCompleteTenantDemand(tenant.tenantId);
            fixture.Game.Wait(1);
        }

        // One unit served: the start the service screen sends, then the round's end as the service timer gives it
        // (ServiceServer.OverServiceEvent answers it).
        private void ServeUnit(TenantDemand tenant, DemandDetail demand)
        {
            BattleModel.Instance.ReqTenantOperateDemand(tenant.tenantId, demand.demandId, 1, 1);
            fixture.Game.Wait(1);
            Assert.Equal(1, demand.state);
            CountDown.Instance.ServiceTime(tenant.tenantId, new RunTimeData { serviceId = demand.demandId, buildingId = demand.buildingId });
            fixture.Game.Wait(1);
        }

        // A demand of two units: the round's end with a unit left puts it back in its building's queue with that
        // unit (as the service screen lists it), and the second round pays again and ends the demand.
        [Fact]
        public void DemandOfTwoUnitsIsServedToItsEnd()
        {
            UnityEngine.Transform walking = MonoEngine.MonoSingleton<AIManager>.Instance.tenantRoot;
            int tenants = walking.childCount;
            if (BattleModel.Instance.CountCurTenantsNum() >= BattleModel.Instance.CountMaxTenantsNum())
            {
                Leave(BattleModel.Instance.GetServerTenantDatas().Last(t => t.tenantId != 1));
            }
            TenantDemand tenant = Recruit();
            DemandDetail demand;
            for (int i = 0; (demand = tenant.demands.Find(d => d.demandCount == 2 && BattleModel.Instance.GetServerServiceData(d.demandConfId) != null
                && !tenant.demands.Exists(x => x.extraDemand))) == null && i < 20; i++)
            {
                if (tenant.tenantId != 1)
                {
                    Leave(tenant);
                }
                tenant = Recruit();
            }
            PlayerInfo info = GameData.Instance.playerInfo;
            long coin = info.coin;

            ServeUnit(tenant, demand);
            Assert.Equal(0, demand.state);
            Assert.Equal(1, demand.demandCount);
            Assert.True(info.coin > coin);
            coin = info.coin;
            ServeUnit(tenant, demand);
            Assert.Equal(2, demand.state);
            Assert.True(info.coin > coin);
            Leave(tenant);
            for (int i = 0; i < 900 && walking.childCount > tenants; i++)
            {
                fixture.Game.Tick();
            }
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

        // A card chest (as the card-chest ad pays it) unlocked, sped up to its end and opened: the card popup, hidden
        // until then, shows the card of each of its pieces, with that card's own buff; with the chest guide ended, its
        // confirm brings no guide step.
        [Fact]
        public void OpenedCardChestShowsItsCards()
        {
            ChestManager chests = Singleton<ChestManager>.Instance;
            ChestView view = UIFrame.UIManager.Instance.Open<ChestContext>().GetView<ChestView>();
            view.Reveal();
            Assert.False(view.chestCardPopupBox.gameObject.activeSelf);
            // The guide's wooden chest leaves the card popup hidden: 30005 goes on to 30006; then its last step, ended.
            Singleton<ChestGuide>.Instance.Guide(30005);
            fixture.Game.Wait(1);
            TechnologyContext.Instance.OpenView<TechnologyView>();
            Singleton<ChestGuide>.Instance.Guide(30009);
            fixture.Game.Wait(0.5f);
            UnityEngine.EventSystems.PointerInput.Click(Player.Game.Find("AppController/UIManager/UICanvasPopupBox/GuideContext/GuideClickArea(Clone)"));
            fixture.Game.Wait(0.5f);
            TechnologyContext.Instance.CloseView<TechnologyView>(false);
            Singleton<GlobalServer>.Instance.Req_C2SAdvertisingIncome(GameConst.AD_MAIN_TIME_LIMIT_GET_CHEST_TECHNOLOGY, 301002, 1);
            fixture.Game.Wait(1);
            BagBoxData box = chests.bagBoxDic.Values.Last(b => b.boxTypeId == 301002);
            chests.Req_C2SBoxUnlockAdd(box.boxId, Enumerable.Range(1, 3).First(c => !chests.unlockBoxDic.ContainsKey(c)), GameConst.AD_UNLOCK_MORE_CHEST);
            fixture.Game.Wait(1);
            chests.Req_C2SBoxUnlockSpeedUp(box.boxId, GameConst.AD_SPEED_UP_CHEST);
            chests.Req_C2SBoxUnlockSpeedUp(box.boxId, GameConst.AD_SPEED_UP_CHEST);
            fixture.Game.Wait(1);

            chests.Req_C2SBoxOpen(box.boxId, 2);
            fixture.Game.Wait(1);
            UnityEngine.Transform grid = view.chestCardPopupBox.transform.Find("CardGrid");
            Assert.Equal(new[] { "1002", "1003" }, grid.Cast<UnityEngine.Transform>().Select(t => t.name));
            Assert.EndsWith(TechnologyContext.Instance.GetBuffValueTex(1002), grid.Find("1002/BackInfo/InfoText").GetComponent<UnityEngine.UI.Text>().text);
            // The card's line and its next level's each carry one sign before the value.
            Assert.EndsWith(" +" + TechnologyContext.Instance.GetBuffValueTex(1002), grid.Find("1002/Front/Info").GetComponent<UnityEngine.UI.Text>().text);
            Assert.StartsWith("下一级+", grid.Find("1002/BackInfo/InfoNext").GetComponent<UnityEngine.UI.Text>().text);
            UnityEngine.EventSystems.PointerInput.Click(view.chestCardPopupBox.confirmBtn);
            fixture.Game.Wait(0.5f);
            Assert.DoesNotContain("Guide step 3000", fixture.Game.Screen());
            UIFrame.UIManager.Instance.Close<ChestContext>(true);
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
