using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tiny.Tests
{
    // The renovation of an own house entered as the main city's house box does, through the renovation screen's taps.
    public class RoomTests
    {
        private static readonly string[] majorTabs = { "Wall", "Kitchen", "Bath", "Bedroom", "Common", "Rare" };

        // The game on its login screen with a player of 1000 coins (the renovation reads only the player's coin and level,
        // and saves go nowhere), then the main city's house box: its house is picked (roof opened), then "Build".
        private static Player.Game StartInHouse(out RenovationView view, Func<BuildItemConfig, bool> bought = null)
        {
            string runFolder = Path.Combine(Path.GetTempPath(), "tiny-rooms-" + Guid.NewGuid().ToString("N"));
            Player.Game game = new Player.Game(runFolder);
            game.Wait(1);
            GameData.Instance.playerInfo = new ProtoVO.PlayerInfo { coin = 1000, level = 1 };
            // Items free to use or bought are unlocked, as BuildModel marks them on the room list reply.
            foreach (BuildItemConfig config in ConfigManager.Instance.GetDataList<BuildItemConfig>())
            {
                config.unlock = config.Unlock == "0" || (bought != null && bought(config));
            }

            TaskListConfig task = ConfigManager.Instance.GetDataList<TaskListConfig>().First(t => t.TaskType == 1 && t.LinkHouse != 0);
            MonoSingleton<MainCityManager>.Instance.OpenHouseRoof(task.LinkHouse);
            MonoSingleton<MainCityManager>.Instance.Enter(MainCityStateEnum.Build);
            game.Wait(1);
            view = UnityEngine.Object.FindObjectOfType<RenovationView>();
            Assert.NotNull(view);
            return game;
        }

        private static BuildItemConfig Item(Func<BuildItemConfig, bool> match)
        {
            return ConfigManager.Instance.GetDataList<BuildItemConfig>().First(match);
        }

        // Opens the item's tab and sub tab, then taps its card.
        private static void TapItem(Player.Game game, RenovationView view, BuildItemConfig item)
        {
            int major = item.SortType1[0];
            List<BuildItemLabelConfig> subs = ConfigManager.Instance.GetDatas<BuildItemLabelConfig>().Values.Where(l => l.SortType1 == major).ToList();
            view.SetSubType(subs.FindIndex(l => l.SortType2 == item.SortType2[0]));
            PointerInput.Click(view.transform.Find("ItemFrame/Type/" + majorTabs[major - 1]).gameObject);
            game.Wait(0.2f);
            PointerInput.Click(view.GetItemCard(item.TypeId));
            game.Wait(0.2f);
        }

        private static Furniture Place(Player.Game game, RenovationView view, BuildItemConfig item)
        {
            TapItem(game, view, item);
            Furniture furniture = MonoSingleton<BuildManager>.Instance.curFurniture;
            Assert.NotNull(furniture);
            PointerInput.Click(view.GetConfirmGo());
            game.Wait(0.5f);
            Assert.Null(MonoSingleton<BuildManager>.Instance.curFurniture);
            return furniture;
        }

        [Fact]
        public void HouseBuildStateIsEnteredAndLeftBackToTheMainCity()
        {
            using (Player.Game game = StartInHouse(out RenovationView view))
            {
                Room room = MonoSingleton<BuildManager>.Instance.curRoom;
                Assert.True(room.gameObject.activeInHierarchy);
                Assert.Equal(MainCityStateEnum.Build, MonoSingleton<MainCityManager>.Instance.curMainCityState);

                PointerInput.Click(view.transform.Find("Exit").gameObject);
                game.Wait(2);

                Assert.Equal(MainCityStateEnum.MainCityIdle, MonoSingleton<MainCityManager>.Instance.curMainCityState);
                Assert.Null(UnityEngine.Object.FindObjectOfType<RenovationView>());
            }
        }

        [Fact]
        public void PlacingAnItemCostsItsPriceAndSellingItReturnsTheSellCost()
        {
            using (Player.Game game = StartInHouse(out RenovationView view))
            {
                BuildItemConfig bed = Item(c => c.ItemType == ItemType.Bed && c.Unlock == "0");
                Room room = MonoSingleton<BuildManager>.Instance.curRoom;
                RoomData data = MonoSingleton<BuildModel>.Instance.GetRoomData(room.roomId);
                int roomCost = data.cost;

                Furniture placed = Place(game, view, bed);
                Assert.Contains(placed, room.furnitureCtrlList);
                Assert.Equal(1, room.limitFurnitureDic[bed.TypeId]);
                Assert.Equal(bed.UseCost, room.totalCost);

                PointerInput.Click(placed.gameObject);
                PointerInput.Click(view.transform.Find("SltFrame/Sell").gameObject);
                game.Wait(0.5f);

                Assert.DoesNotContain(placed, room.furnitureCtrlList);
                Assert.Equal(0, room.limitFurnitureDic[bed.TypeId]);
                Assert.Equal(bed.UseCost - bed.SellCost, room.totalCost);
                Assert.Equal(roomCost + bed.UseCost - bed.SellCost, data.cost);
                Assert.DoesNotContain(data.furnitureDataList, f => f.eId == placed.eId);
            }
        }

        [Fact]
        public void BedLimitAndUseLimitAndCoinBlockAnItem()
        {
            Func<BuildItemConfig, bool> isLimited = c => c.UseLimit > 0 && c.RuleType == 2;
            using (Player.Game game = StartInHouse(out RenovationView view, isLimited))
            {
                BuildItemConfig limited = Item(isLimited);
                BuildManager build = MonoSingleton<BuildManager>.Instance;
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

                BuildItemConfig sofa = Item(c => c.ItemType != ItemType.Bed && c.UseLimit == 0 && c.RuleType == 2 && c.Unlock == "0");
                GameData.Instance.playerInfo.coin = build.curRoom.totalCost + sofa.UseCost - 1;
                TapItem(game, view, sofa);
                Assert.Null(build.curFurniture);
                GameData.Instance.playerInfo.coin = build.curRoom.totalCost + sofa.UseCost;
                TapItem(game, view, sofa);
                Assert.NotNull(build.curFurniture);
            }
        }

        [Fact]
        public void DoorNeedsAWallAndIsPutIntoIt()
        {
            using (Player.Game game = StartInHouse(out RenovationView view))
            {
                BuildManager build = MonoSingleton<BuildManager>.Instance;
                BuildItemConfig door = Item(c => c.ItemType == ItemType.Door);
                BuildItemConfig wallItem = Item(c => c.RuleType == 1);

                TapItem(game, view, door);
                Assert.Equal(RoomState.Norml, build.curRoom.roomState);
                Assert.Contains(ConfigManager.Instance.Get<TipsConfigData>(LanguageText.NeedWall).Dec, game.Screen());

                Furniture wall = Place(game, view, wallItem);
                TapItem(game, view, door);
                Assert.Equal(RoomState.Embed, build.curRoom.roomState);
                PointerInput.Click(wall.gameObject);
                game.Wait(0.5f);

                Assert.DoesNotContain(wall, build.curRoom.furnitureWallList);
                Assert.Same(build.curRoom.GetOutDoor(), build.curRoom.furnitureWallList.Single(f => f.itemConfig.TypeId == door.TypeId));
            }
        }

        // Logged in: the rooms come from the server (InitGameState waits for them), and each save settles the coin there.
        [Fact]
        public void SavedRoomSettlesBuyingAndSellingOnTheServer()
        {
            string runFolder = Path.Combine(Path.GetTempPath(), "tiny-rooms-" + Guid.NewGuid().ToString("N"));
            using (Player.Game game = new Player.Game(runFolder))
            {
                game.Wait(1);
                LoginView loginView = UnityEngine.Object.FindObjectOfType<LoginView>();
                game.Wait(3);
                loginView.accountInput.text = "rooms-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                PointerInput.Click(loginView.loginBtn);
                for (int i = 0; i < 600 && MonoSingleton<GameManager>.Instance.curGameState != GameState.MainGame; i++)
                {
                    game.Tick();
                }
                Assert.True(MonoSingleton<BuildModel>.Instance.hasLoadAllRoom);
                game.Wait(1);
                long coin = GameData.Instance.playerInfo.coin;

                TaskListConfig task = ConfigManager.Instance.GetDataList<TaskListConfig>().First(t => t.TaskType == 1 && t.LinkHouse != 0);
                MonoSingleton<MainCityManager>.Instance.OpenHouseRoof(task.LinkHouse);
                MonoSingleton<MainCityManager>.Instance.Enter(MainCityStateEnum.Build);
                game.Wait(1);
                RenovationView view = UnityEngine.Object.FindObjectOfType<RenovationView>();
                BuildItemConfig bed = Item(c => c.ItemType == ItemType.Bed && c.Unlock == "0");
                Furniture placed = Place(game, view, bed);
                game.Wait(0.5f);
                Room room = MonoSingleton<BuildManager>.Instance.curRoom;
                Assert.Equal(coin - bed.UseCost, GameData.Instance.playerInfo.coin);
                Assert.Equal(0, room.totalCost);

                PointerInput.Click(placed.gameObject);
                PointerInput.Click(view.transform.Find("SltFrame/Sell").gameObject);
                game.Wait(1);
                Assert.Equal(coin - bed.UseCost + bed.SellCost, GameData.Instance.playerInfo.coin);
                Assert.Equal(0, room.totalCost);
            }
        }
    }
}
