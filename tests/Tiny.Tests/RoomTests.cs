using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tiny.Tests
{
    // The renovation of a house entered as the main city's house box does, through the renovation screen's taps, in the
    // logged-in game: the rooms come from the server (InitGameState waits for them) and each save settles the coin there.
    [Collection("Game")]
    public class RoomTests
    {
        private static readonly string[] majorTabs = { "Wall", "Kitchen", "Bath", "Bedroom", "Common", "Rare" };

        private readonly GameFixture fixture;

        public RoomTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // The main city's house box: the house of the n-th own-house row is picked (roof opened), then "Build".
        internal static RenovationView EnterHouse(Player.Game game, int house)
        {
            TaskListConfig task = ConfigManager.Instance.GetDataList<TaskListConfig>().Where(t => t.TaskType == 1 && t.LinkHouse != 0).ElementAt(house);
            MonoSingleton<MainCityManager>.Instance.OpenHouseRoof(task.LinkHouse);
            MonoSingleton<MainCityManager>.Instance.Enter(MainCityStateEnum.Build);
            game.Wait(1);
            RenovationView view = UnityEngine.Object.FindObjectOfType<RenovationView>();
            Assert.NotNull(view);
            return view;
        }

        private static BuildItemConfig Item(Func<BuildItemConfig, bool> match)
        {
            return ConfigManager.Instance.GetDataList<BuildItemConfig>().First(match);
        }

        // Opens the item's tab and sub tab, then taps its card.
        internal static void TapItem(Player.Game game, RenovationView view, BuildItemConfig item)
        {
            int major = item.SortType1[0];
            List<BuildItemLabelConfig> subs = ConfigManager.Instance.GetDatas<BuildItemLabelConfig>().Values.Where(l => l.SortType1 == major).ToList();
            view.SetSubType(subs.FindIndex(l => l.SortType2 == item.SortType2[0]));
            PointerInput.Click(view.transform.Find("ItemFrame/Type/" + majorTabs[major - 1]).gameObject);
            game.Wait(0.2f);
            PointerInput.Click(view.GetItemCard(item.TypeId));
            game.Wait(0.2f);
        }

        internal static Furniture Place(Player.Game game, RenovationView view, BuildItemConfig item)
        {
            TapItem(game, view, item);
            Furniture furniture = MonoSingleton<BuildManager>.Instance.curFurniture;
            Assert.NotNull(furniture);
            PointerInput.Click(view.GetConfirmGo());
            game.Wait(1);
            Assert.Null(MonoSingleton<BuildManager>.Instance.curFurniture);
            return furniture;
        }

        internal static void Exit(Player.Game game, RenovationView view)
        {
            for (int i = 0; i < 2 && MonoSingleton<MainCityManager>.Instance.curMainCityState == MainCityStateEnum.Build; i++)
            {
                PointerInput.Click(view.transform.Find("Exit").gameObject);
                game.Wait(2);
            }
        }

        [Fact]
        public void HouseBuildStateIsEnteredAndLeftBackToTheMainCity()
        {
            Player.Game game = fixture.Game;
            RenovationView view = EnterHouse(game, 0);
            Room room = MonoSingleton<BuildManager>.Instance.curRoom;
            Assert.True(room.gameObject.activeInHierarchy);
            Assert.Equal(MainCityStateEnum.Build, MonoSingleton<MainCityManager>.Instance.curMainCityState);

            PointerInput.Click(view.transform.Find("Exit").gameObject);
            game.Wait(2);

            Assert.Equal(MainCityStateEnum.MainCityIdle, MonoSingleton<MainCityManager>.Instance.curMainCityState);
            Assert.Null(UnityEngine.Object.FindObjectOfType<RenovationView>());
        }

        // Each save settles the coin on the server: buying an item takes its cost, selling returns its sell cost.
        [Fact]
        public void SavedRoomSettlesBuyingAndSellingOnTheServer()
        {
            Player.Game game = fixture.Game;
            RenovationView view = EnterHouse(game, 0);
            Room room = MonoSingleton<BuildManager>.Instance.curRoom;
            long coin = GameData.Instance.playerInfo.coin;
            BuildItemConfig bed = Item(c => c.ItemType == ItemType.Bed && c.Unlock == "0");
            Place(game, view, bed);
            room = MonoSingleton<BuildManager>.Instance.curRoom;
            Furniture placed = room.furnitureCtrlList.Last(f => f.itemConfig.TypeId == bed.TypeId);
            Assert.Equal(coin - bed.UseCost, GameData.Instance.playerInfo.coin);
            Assert.Equal(0, room.totalCost);

            // The tap on the 3D item reaches its click handler (the camera's raycast in the player).
            placed.OnPointerClick(null);
            PointerInput.Click(view.transform.Find("SltFrame/Sell").gameObject);
            game.Wait(1);
            Assert.DoesNotContain(placed, room.furnitureCtrlList);
            Assert.Equal(coin - bed.UseCost + bed.SellCost, GameData.Instance.playerInfo.coin);
            Exit(game, view);
        }

        // StartRent in a furnished house the player owns (the apartment's, from the server's owned-house list): the
        // look-house screen brings a tenant for each free bed, offering a rent worked out from the house's BaseRent;
        // confirming each rents them into the free beds and returns to the main city, and StartRent is then hidden;
        // the rent frame follows the furniture, a renter's bed can't be sold away (a login meanwhile finds the bed gone,
        // the task button opens the beds), and the next login brings them back from the server, each in a bed of the room.
        [Fact]
        public void FurnishedHouseIsRentedOutThroughTheLookHouseScreen()
        {
            Player.Game game = fixture.Game;
            RenovationView view = EnterHouse(game, 0);
            int houseId = MonoSingleton<BuildManager>.Instance.curRoom.roomId;
            int rented = TenantDataManager.Instance.GetTenantCount(houseId);
            Place(game, view, Item(c => c.ItemType == ItemType.Bed && c.Unlock == "0"));
            PointerInput.Click(view.transform.Find("FunFrame/StartRent").gameObject);
            game.Wait(1);

            LookHouseView look = UnityEngine.Object.FindObjectOfType<LookHouseView>();
            List<TenantData> lookers = TenantDataManager.Instance.GetLookHouseTenant(houseId).Values.ToList();
            int free = RoomDataManager.Instance.CurRoomData.GetFreeBedCount();
            Assert.True(free > 0);
            Assert.Equal(free, lookers.Count);
            int baseRent = ConfigManager.Instance.Get<CityBuildingConfig>(houseId).BaseRent;
            Assert.All(lookers, t => Assert.True(t.BaseRent > baseRent));
            Assert.All(lookers, t => Assert.Equal(Tools.MoneyChange(t.Rent),
                look.tenantListContent.transform.Find(t.Id + "/ExpectRentBg/ExpectRent").GetComponent<Text>().text));

            PointerInput.Click(look.talkRentBtn);
            for (int i = 0; i < free; i++)
            {
                PointerInput.Click(look.comfirmRentBtn);
            }
            game.Wait(2);
            Assert.Equal(rented + free, TenantDataManager.Instance.GetTenantCount(houseId));
            Assert.True(HouseDataManager.Instance.RentUnitSum > 0);
            Assert.Equal(MainCityStateEnum.MainCityIdle, MonoSingleton<MainCityManager>.Instance.curMainCityState);

            view = EnterHouse(game, 0);
            Assert.Equal(Vector3.zero, view.transform.Find("FunFrame/StartRent").localScale);
            // A sofa placed and sold changes the renters' rent at once.
            Text totalRent = view.transform.Find("RentFrame/TotalRent/Text").GetComponent<Text>();
            string rent = totalRent.text;
            Furniture sofa = Place(game, view, Item(c => c.ItemType != ItemType.Bed && c.Comfort > 0 && c.UseLimit == 0 && c.RuleType == 2 && c.Unlock == "0"));
            Assert.NotEqual(rent, totalRent.text);
            Assert.Contains("总租金 <color=#3cf822>+ ", game.Screen());
            sofa.OnPointerClick(null);
            PointerInput.Click(view.transform.Find("SltFrame/Sell").gameObject);
            game.Wait(1);
            Assert.Equal(rent, totalRent.text);

            // A renter's bed sold: leaving is refused until a bed is bought again.
            RoomGoodsData rentedBed = RoomDataManager.Instance.CurRoomData.GetAllBeds().First(b => b.RentedTenantId > 0);
            MonoSingleton<BuildManager>.Instance.curRoom.GetFurniture(rentedBed.Id).OnPointerClick(null);
            PointerInput.Click(view.transform.Find("SltFrame/Sell").gameObject);
            game.Wait(1);
            RoomDataManager.Instance.MyDatas.Clear(); // as a new start's login finds the room, the renter still on the sold bed
            RoomDataManager.Instance.InitData();
            Exit(game, view);
            Assert.Equal(MainCityStateEnum.Build, MonoSingleton<MainCityManager>.Instance.curMainCityState);
            Assert.Contains("你要让租客打地铺？", game.Screen());
            PointerInput.Click(Player.Game.Find("AppController/UIManager/UICanvasPopupBox/TipContext/TipView(Clone)/ConfirmView(Clone)/ConfirmBtn"));
            PointerInput.Click(view.transform.Find("FunFrame/Task").gameObject);
            game.Wait(0.2f);
            PointerInput.Click(view.GetItemCard(Item(c => c.ItemType == ItemType.Bed && c.Unlock == "0").TypeId));
            game.Wait(0.2f);
            PointerInput.Click(view.GetConfirmGo());
            game.Wait(1);
            Exit(game, view);
            Assert.Equal(MainCityStateEnum.MainCityIdle, MonoSingleton<MainCityManager>.Instance.curMainCityState);

            // The next login, to a game without the tenants and houses a new start does not have: the rent frame lists
            // them again.
            TenantDataManager.Instance.Dispose();
            HouseDataManager.Instance.Dispose();
            ContextBase<LoginContext>.Instance.GetModel<LoginModel>().Login(GameData.Instance.PlayerName);
            for (int i = 0; i < 300 && TenantDataManager.Instance.GetTenantCount(houseId) == 0; i++)
            {
                game.Tick();
            }
            Assert.Equal(rented + free, TenantDataManager.Instance.GetTenantCount(houseId));
            List<int> beds = RoomDataManager.Instance.GetMyRoomData(houseId).GetAllBeds().Select(b => b.Id).ToList();
            Assert.All(TenantDataManager.Instance.GetTenantDatas(houseId), t => Assert.Contains(t.BedId, beds));
            view = EnterHouse(game, 0);
            Assert.Equal(Vector3.zero, view.transform.Find("FunFrame/StartRent").localScale);
            Assert.Equal(rented + free, view.transform.Find("RentFrame/Renters/Content").childCount);
            Exit(game, view);
        }

        // A lamp bought for its unlock price can be placed in the same visit; the server takes both prices.
        [Fact]
        public void UnlockedItemIsPlacedInTheSameVisit()
        {
            Player.Game game = fixture.Game;
            BuildItemConfig lamp = Item(c => c.Unlock.StartsWith("2_"));
            lamp.unlock = false; // locked, as for a new player, though another test marks it bought
            RenovationView view = EnterHouse(game, 0);
            long coin = GameData.Instance.playerInfo.coin;
            TapItem(game, view, lamp);
            game.Wait(1);
            Assert.Equal(coin - int.Parse(lamp.Unlock.Substring(2)), GameData.Instance.playerInfo.coin);
            // The same card again, its tab not reopened.
            PointerInput.Click(view.GetItemCard(lamp.TypeId));
            game.Wait(0.2f);
            Assert.NotNull(MonoSingleton<BuildManager>.Instance.curFurniture);
            PointerInput.Click(view.GetConfirmGo());
            game.Wait(1);
            Assert.Equal(coin - int.Parse(lamp.Unlock.Substring(2)) - lamp.UseCost, GameData.Instance.playerInfo.coin);
            Exit(game, view);
        }

        // A door needs a wall; the bed limit, an item's use limit and the player's coin block an item.
        [Fact]
        public void DoorWallBedUseAndCoinLimitsBlockAnItem()
        {
            Player.Game game = fixture.Game;
            // Bought, as BuildModel marks it unlocked on the room list reply.
            BuildItemConfig limited = Item(c => c.UseLimit > 0 && c.RuleType == 2);
            limited.unlock = true;
            RenovationView view = EnterHouse(game, 1);
            BuildManager build = MonoSingleton<BuildManager>.Instance;
            Room room = build.curRoom;

            TapItem(game, view, Item(c => c.ItemType == ItemType.Door));
            Assert.Equal(RoomState.Norml, room.roomState);
            Assert.Contains(ConfigManager.Instance.Get<TipsConfigData>(LanguageText.NeedWall).Dec, game.Screen());

            BuildItemConfig bed = Item(c => c.ItemType == ItemType.Bed && c.Unlock == "0");
            for (int i = 0; i < build.taskListConfig.BedLimit; i++)
            {
                Place(game, view, bed);
            }
            TapItem(game, view, bed);
            Assert.Null(build.curFurniture);
            Assert.Contains(ConfigManager.Instance.Get<TipsConfigData>(LanguageText.UseLimit).Dec, game.Screen());

            for (int i = 0; i < limited.UseLimit; i++)
            {
                Place(game, view, limited);
            }
            TapItem(game, view, limited);
            Assert.Null(build.curFurniture);

            BuildItemConfig chair = Item(c => c.ItemType != ItemType.Bed && c.UseLimit == 0 && c.RuleType == 2 && c.Unlock == "0");
            long coin = GameData.Instance.playerInfo.coin;
            GameData.Instance.playerInfo.coin = room.totalCost + chair.UseCost - 1;
            TapItem(game, view, chair);
            Assert.Null(build.curFurniture);
            GameData.Instance.playerInfo.coin = room.totalCost + chair.UseCost;
            TapItem(game, view, chair);
            Assert.NotNull(build.curFurniture);
            GameData.Instance.playerInfo.coin = coin;
            PointerInput.Click(view.GetConfirmGo());
            game.Wait(1);
            Exit(game, view);
            Assert.Equal(MainCityStateEnum.MainCityIdle, MonoSingleton<MainCityManager>.Instance.curMainCityState);
        }
    }
}
