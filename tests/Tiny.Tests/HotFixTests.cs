using System;
using System.IO;
using Tiny.Battle;
using Tiny.Gamelogic;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tiny.Tests
{
    [Collection("Game")]
    public class HotFixTests
    {
        private readonly GameFixture fixture;

        public HotFixTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // The run loads the hot-fix assembly from streaming assets; when the main city has loaded,
        // MainGameState's InitView call builds the hidden service screen, and the handlers OnRegister
        // put on the game's signals open it on a building tap.
        [Fact]
        public void MainGameCallsReachHotFixEntry()
        {
            Player.Game game = fixture.Game;
            Assert.True(File.Exists(Path.Combine(Application.streamingAssetsPath, "HotFix_Project.dll")));
            GameObject context = GameObject.Find("ServiceContext");
            for (int i = 0; i < 300 && context == null; i++)
            {
                game.Tick();
                context = GameObject.Find("ServiceContext");
            }
            Assert.Equal(GameState.MainGame, MonoSingleton<GameManager>.Instance.curGameState);
            Assert.NotNull(context);
            Transform view = context.transform.Find("ServiceView(Clone)");

            // A level-1 player sees the level the Cafe's next level asks for (2), not an upgrade it can't make.
            int level = GameData.Instance.playerInfo.level;
            GameData.Instance.playerInfo.level = 1;
            BattleServerSignal.OpenBuildingSignal.Dispatch(151001);
            game.Wait(0.5f);
            GameData.Instance.playerInfo.level = level;
            Assert.True(view.gameObject.activeSelf);
            Assert.Equal("Cafe", view.Find("Top/BuildName").GetComponent<Text>().text);
            Transform upgrade = view.Find("ScrollView/Mask/Content/Building/ServiceLevel(Clone)/LevelUpBtn/Nor");
            Assert.True(upgrade.gameObject.activeSelf);
            Assert.Equal("等级 2", upgrade.Find("Lv").GetComponent<Text>().text);
        }
    }
}
