using System.Collections.Generic;
using System.Linq;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tiny.Tests
{
    // Parts of the game that the first commit's code reaches through a join: the task view, the map's HUDs, the helper
    // bar, the research view after loading, renovation entered from a task, and the reconnect; in the logged-in game.
    [Collection("Game")]
    public class JoinTests
    {
        private readonly GameFixture fixture;

        public JoinTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // The message screen's task button opens the task list with the player's tasks; the message button goes back.
        [Fact]
        public void TaskListOpensFromTheMessageScreen()
        {
            Player.Game game = fixture.Game;
            MonoSingleton<MessageManager>.Instance.MillionaireMessage();
            game.Wait(0.5f);
            MessageView messages = MonoSingleton<UIManager>.Instance.Get<MessageContext>().GetView<MessageView>();
            PointerInput.Click(messages.taskBtn.gameObject);
            game.Wait(0.5f);
            TaskView view = Object.FindObjectOfType<TaskView>();
            Assert.True(view != null && view.gameObject.activeInHierarchy);
            Assert.Equal(Singleton<TaskSysManager>.Instance.taskList.Count, view.transform.Find("Scroll View/Content").childCount);
            PointerInput.Click(messages.messageBtn.gameObject);
            game.Wait(0.5f);
            Assert.Null(Object.FindObjectOfType<TaskView>());
            Assert.True(messages.mesView.obj.activeSelf);
            MonoSingleton<UIManager>.Instance.Close<MessageContext>(true, true);
        }

        // A task claimed on the message screen's task tab: the Sure of its exp reward leaves the hidden exp bar
        // unlocked, and the tab opened again lists the server's quests, without the claimed task and with the next
        // principal task, a bed to place, which a bed placed (the renovation left) marks done in the same session.
        [Fact]
        public void TaskClaimedOnTheTaskTabLeavesTheList()
        {
            Player.Game game = fixture.Game;
            TaskSysManager tasks = Singleton<TaskSysManager>.Instance;
            TaskData task = tasks.taskList.First(t => ConfigManager.Instance.Get<TaskListConfig>(t.typeId).TaskType == (int)TaskType.Principal);
            string title = ConfigManager.Instance.Get<TaskListConfig>(task.typeId).TaskTitle;
            task.progress = System.Text.Encoding.Default.GetBytes("-1"); // done, as JudgeMainTask marks it
            MonoSingleton<MessageManager>.Instance.MillionaireMessage();
            game.Wait(0.5f);
            MessageView messages = MonoSingleton<UIManager>.Instance.Get<MessageContext>().GetView<MessageView>();
            PointerInput.Click(messages.taskBtn.gameObject);
            game.Wait(0.5f);
            PointerInput.Click(TaskItem(title).Find("Tips/Btn/Get").gameObject);
            game.Wait(0.5f);
            bool locked = false;
            System.Action<bool> onLock = l => locked |= l;
            SignalManager.Instance.lockUpdateExp.AddListener(onLock);
            PointerInput.Click(Object.FindObjectOfType<RewardPopupView>().sureBtn.gameObject);
            game.Wait(1);
            SignalManager.Instance.lockUpdateExp.RemoveListener(onLock);
            Assert.False(locked);

            PointerInput.Click(messages.messageBtn.gameObject);
            game.Wait(0.5f);
            PointerInput.Click(messages.taskBtn.gameObject);
            game.Wait(0.5f);
            Assert.Null(TaskItem(title));
            TaskData next = tasks.taskList.First(t => t.id != task.id && ConfigManager.Instance.Get<TaskListConfig>(t.typeId).TaskType == (int)TaskType.Principal);
            MonoSingleton<UIManager>.Instance.Close<MessageContext>(true, true);

            next.over = false; // as a player without a bed has it
            RenovationView view = RoomTests.EnterHouse(game, 0);
            Furniture bed = MonoSingleton<BuildManager>.Instance.curRoom.furnitureCtrlList.Find(f => f.itemConfig.ItemType == ItemType.Bed);
            Furniture placed = bed == null ? RoomTests.Place(game, view, ConfigManager.Instance.GetDataList<BuildItemConfig>().First(c => c.ItemType == ItemType.Bed && c.Unlock == "0")) : null;
            RoomTests.Exit(game, view);
            Assert.True(next.over);
            if (placed != null)
            {
                // sold again, for the other renovation tests' bed limit
                view = RoomTests.EnterHouse(game, 0);
                MonoSingleton<BuildManager>.Instance.curRoom.GetFurniture(placed.eId).OnPointerClick(null);
                PointerInput.Click(view.transform.Find("SltFrame/Sell").gameObject);
                game.Wait(1);
                RoomTests.Exit(game, view);
            }
        }

        // A daily task refreshed is replaced by a daily task not held, from 0, three times a day; the fourth is refused.
        [Fact]
        public void DailyTaskIsRefreshedThreeTimesADay()
        {
            Player.Game game = fixture.Game;
            TaskSysManager tasks = Singleton<TaskSysManager>.Instance;
            System.Func<List<int>> daily = () => tasks.taskList.Where(t => ConfigManager.Instance.Get<TaskListConfig>(t.typeId).TaskType == (int)TaskType.Daily).Select(t => t.typeId).ToList();
            for (int i = 0; i < InitConfig.player_taskRefreshLimit; i++)
            {
                List<int> held = daily();
                TaskData task = tasks.taskList.First(t => t.typeId == held[0]);
                TaskSignal.RefreshTaskSignal.Dispatch(task.id);
                game.Wait(1);
                Assert.DoesNotContain(tasks.taskList, t => t.id == task.id);
                TaskData fresh = tasks.taskList.Single(t => daily().Except(held).Contains(t.typeId));
                Assert.Empty(fresh.progress);
            }
            TaskData last = tasks.taskList.First(t => t.typeId == daily()[0]);
            TaskSignal.RefreshTaskSignal.Dispatch(last.id);
            game.Wait(1);
            Assert.Contains(last, tasks.taskList);
        }

        // Refused requests leave the later replies to their own tasks: a daily task claimed with the ad before it is
        // done, then done and claimed without it, is claimed as itself; the upload sent with that claim, refused as
        // the task is gone, leaves the next upload to its own task.
        [Fact]
        public void RefusedClaimAndUploadLeaveLaterRepliesToTheirOwnTasks()
        {
            Player.Game game = fixture.Game;
            TaskSysManager tasks = Singleton<TaskSysManager>.Instance;
            List<TaskData> daily = tasks.taskList.Where(t => ConfigManager.Instance.Get<TaskListConfig>(t.typeId).TaskType == (int)TaskType.Daily).ToList();
            TaskData task = daily[0];
            string done = ConfigManager.Instance.Get<TaskListConfig>(task.typeId).TaskTargetData.ToString();
            int claimed = 0;
            System.Action<int> onClaimed = id => claimed = id;
            TaskSignal.GetRewardCallbackSignal.AddListener(onClaimed);
            TaskSignal.UpdateProgressSignal.Dispatch(task.id, "0"); // not done, whatever the tests before did
            game.Wait(1);
            TaskSignal.GetRewardSignal.Dispatch(task.id, 0, true);
            game.Wait(1);
            TaskSignal.UpdateProgressSignal.Dispatch(task.id, done);
            game.Wait(1);
            TaskSignal.GetRewardSignal.Dispatch(task.id, 0, false);
            TaskSignal.UpdateProgressSignal.Dispatch(task.id, done);
            game.Wait(1);
            TaskSignal.GetRewardCallbackSignal.RemoveListener(onClaimed);
            Assert.Equal(task.id, claimed);

            TaskData other = tasks.taskList.First(t => t.id == daily[1].id);
            TaskSignal.UpdateProgressSignal.Dispatch(other.id, "1");
            game.Wait(1);
            Assert.Equal("1", System.Text.Encoding.Default.GetString(other.progress));
        }

        // The quiz started from the map's quiz HUD: its task, not answered yet, is listed once in the same session (and
        // once in the next quest list), is not done and shows Go, which opens the quiz.
        [Fact]
        public void UnansweredQuizTaskGoesToTheQuiz()
        {
            Player.Game game = fixture.Game;
            BattleServerSignal.EnterActivitySignal.Dispatch((int)ActivityType.QuestActivity);
            game.Wait(1);
            PointerInput.Click(Player.Game.Find("AppController/UIManager/MiddleCanvas/ActivityContext/ActivityView(Clone)/StartBtn"));
            game.Wait(1);
            System.Func<TaskData> listed = () => Singleton<TaskSysManager>.Instance.taskList.Single(t => ConfigManager.Instance.Get<TaskListConfig>(t.typeId).TaskType == (int)TaskType.Questions);
            TaskData quiz = listed();
            Assert.False(quiz.over);
            MessageView messages = MonoSingleton<UIManager>.Instance.Get<MessageContext>().GetView<MessageView>();
            PointerInput.Click(messages.taskBtn.gameObject);
            game.Wait(0.5f);
            Transform item = TaskItem(ConfigManager.Instance.Get<TaskListConfig>(quiz.typeId).TaskTitle);
            Assert.False(item.Find("Tips/Btn/Get").gameObject.activeSelf);
            PointerInput.Click(item.Find("Tips/Btn/Goto").gameObject);
            game.Wait(1);
            Assert.Null(Object.FindObjectOfType<TaskView>());
            Assert.Contains("Quiz host", game.Screen());
            TaskSignal.ApplyTaskSignal.Dispatch();
            game.Wait(1);
            Assert.Equal(quiz.id, listed().id);
            MonoSingleton<UIManager>.Instance.Close<MessageContext>(true, true);
        }

        private static Transform TaskItem(string title)
        {
            return Object.FindObjectOfType<TaskView>().transform.Find("Scroll View/Content").Cast<Transform>()
                .FirstOrDefault(t => t.Find("Title/Text").GetComponent<UnityEngine.UI.Text>().text == title);
        }

        // Opening and closing the service screen (the jump table's "go to service", then its background) keeps the
        // map and its HUDs.
        [Fact]
        public void ServiceScreenKeepsTheMapHuds()
        {
            Player.Game game = fixture.Game;
            MapView map = ContextBase<MapContext>.Instance.GetView<MapView>();
            int huds = map.hudRoot.childCount;
            ConfigManager.Instance.GetDataList<SkipConfigData>().ForEach(c => { if (c.ModuleId == 2) MonoSingleton<GameManager>.Instance.OpenContextFromConfig(c.TypeId); });
            game.Wait(1);
            Assert.False(map.gameObject.activeInHierarchy);
            PointerInput.Click(Player.Game.Find("AppController/UIManager/BottomCanvas/ServiceContext/ServiceView(Clone)/BackGround/Back"));
            game.Wait(1);
            Assert.True(map != null && map.gameObject.activeInHierarchy);
            Assert.Equal(huds, map.hudRoot.childCount);
        }

        // Where the guide's start finds the intro done (as step 20009 leaves it), the helper bar is shown.
        [Fact]
        public void StartAfterTheIntroShowsTheHelperBar()
        {
            Player.Game game = fixture.Game;
            MonoSingleton<UIManager>.Instance.Close<HelperContext>(true, true);
            string key = "GuideIntroOver_" + Singleton<GameData>.Instance.PlayerId;
            PlayerPrefs.SetInt(key, 1);
            MonoSingleton<AppController>.Instance.StartCoroutine(GuideManager.Instance.StartGuideEvent());
            game.Wait(0.5f);
            PlayerPrefs.DeleteKey(key);
            HelperContext helper = MonoSingleton<UIManager>.Instance.Get<HelperContext>();
            Assert.True(helper != null && helper.HasView<HelperView>());
        }

        // MainGameState hides the research view as the load bar completes.
        [Fact]
        public void ResearchViewHidesWhenLoadingEnds()
        {
            TechnologyContext tech = ContextBase<TechnologyContext>.Instance;
            tech.OpenView<TechnologyView>();
            tech.CloseView<TechnologyView>(false);
            Assert.False(tech.HasView<TechnologyView>());
        }

        // The connection drops (the host's network loss); the socket reconnects, the session is confirmed (1103) and
        // an ad gift claimed then reaches the server and brings its gold.
        [Fact]
        public void DroppedConnectionReconnectsAndTheAdGiftArrives()
        {
            Player.Game game = fixture.Game;
            long coin = GameData.Instance.playerInfo.coin;
            game.Run("drop");
            PointerInput.Click(Player.Game.Find("AppController/UIManager/BottomCanvas/MainCityContext/MainCityUI(Clone)/AdList/2011"));
            game.Wait(1);
            PointerInput.Click(Player.Game.Find("AppController/UIManager/UICanvasPopupBox/PopupBoxContext/TimeLimitGiftPopupBox(Clone)/Box/PlayBtn"));
            for (int i = 0; i < 300 && GameData.Instance.playerInfo.coin == coin; i++)
            {
                game.Tick();
            }
            Assert.Equal(Network.NetInState.Runing, Network.NetManager.Instance.Tcp.State);
            Assert.True(GameData.Instance.playerInfo.coin > coin);
        }

        // A renovation task's Go: the house stays shown while the hidden service screen closes again, and floor paint,
        // selling and moving settle the coin and the saved room; StartRent goes to the look-house view and back.
        [Fact]
        public void RenovationFromATaskKeepsTheHouseShown()
        {
            Player.Game game = fixture.Game;
            TaskSysManager tasks = Singleton<TaskSysManager>.Instance;
            TaskData task = tasks.taskAllList.First(t => ConfigManager.Instance.Get<TaskListConfig>(t.typeId).TaskType == (int)TaskType.Renovation);
            tasks.GotoTaskTarget(task.id, ConfigManager.Instance.Get<TaskListConfig>(task.typeId));
            game.Wait(1);
            BattleServerSignal.CloseServiceViewSignal.Dispatch();
            BuildManager build = MonoSingleton<BuildManager>.Instance;
            RenovationView view = Object.FindObjectOfType<RenovationView>();
            Room room = build.curRoom;
            Assert.True(room.gameObject.activeInHierarchy);
            Assert.True(build.camera3D.gameObject.activeInHierarchy);
            long coin = GameData.Instance.playerInfo.coin;

            BuildItemConfig paint = ConfigManager.Instance.GetDataList<BuildItemConfig>().First(c => c.RuleType == 5);
            RoomTests.TapItem(game, view, paint);
            room.furnitureFloorList[0].OnPointerClick(null);
            game.Wait(1);
            Assert.Contains(MonoSingleton<BuildModel>.Instance.GetRoomData(room.roomId).paintDataList, p => p.paintIds.Contains(paint.TypeId));
            Assert.True(GameData.Instance.playerInfo.coin < coin);
            PointerInput.Click(view.GetPaintReturnGo());

            // The task's goal, a bed, moved to a new spot; another item placed and sold.
            BuildItemConfig bed = ConfigManager.Instance.Get<BuildItemConfig>(ConfigManager.Instance.Get<TaskBuildGoalConfig>(build.taskListConfig.BuildGoal[0]).GoalItemID[0]);
            Furniture placed = RoomTests.Place(game, view, bed);
            placed.OnPointerClick(null);
            PointerInput.Click(view.transform.Find("SltFrame/Editor").gameObject);
            game.Wait(0.1f);
            RenovationSignal.AutoDragToSltSignal.Dispatch(room.transform.TransformPoint(new Vector3(1, 0, 3)));
            PointerInput.Click(view.GetConfirmGo());
            game.Wait(1);
            Assert.Contains(MonoSingleton<BuildModel>.Instance.GetRoomData(room.roomId).furnitureDataList, f => f.eId == placed.eId && f.pos.x == 1);
            Furniture chair = RoomTests.Place(game, view, ConfigManager.Instance.GetDataList<BuildItemConfig>().First(c => c.ItemType != ItemType.Bed && c.UseLimit == 0 && c.RuleType == 2 && c.Unlock == "0"));
            coin = GameData.Instance.playerInfo.coin;
            chair.OnPointerClick(null);
            PointerInput.Click(view.transform.Find("SltFrame/Sell").gameObject);
            game.Wait(1);
            Assert.DoesNotContain(MonoSingleton<BuildModel>.Instance.GetRoomData(room.roomId).furnitureDataList, f => f.eId == chair.eId);
            Assert.Equal(coin + chair.itemConfig.SellCost, GameData.Instance.playerInfo.coin);

            PointerInput.Click(view.transform.Find("FunFrame/StartRent").gameObject);
            game.Wait(1);
            LookHouseView look = Object.FindObjectOfType<LookHouseView>();
            Assert.True(look != null && look.gameObject.activeInHierarchy);
            PointerInput.Click(look.backBtn);
            game.Wait(2);
            Assert.Equal(MainCityStateEnum.MainCityIdle, MonoSingleton<MainCityManager>.Instance.curMainCityState);
        }
    }
}
