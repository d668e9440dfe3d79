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
    public class HotFixTests
    {
        // The run loads the hot-fix assembly from streaming assets; when the main city has loaded,
        // MainGameState's InitView call builds the hidden service screen, and the handlers OnRegister
        // put on the game's signals open it on a building tap.
        [Fact]
        public void MainGameCallsReachHotFixEntry()
        {
            string runFolder = Path.Combine(Path.GetTempPath(), "tiny-hotfix-" + Guid.NewGuid().ToString("N"));
            using (Player.Game game = new Player.Game(runFolder))
            {
                Assert.True(File.Exists(Path.Combine(Application.streamingAssetsPath, "HotFix_Project.dll")));
                game.Wait(1);
                LoginView loginView = UnityEngine.Object.FindObjectOfType<LoginView>();
                loginView.accountInput.text = "hotfix-test";
                PointerInput.Click(loginView.loginBtn);

                GameObject context = null;
                for (int i = 0; i < 900 && context == null; i++)
                {
                    game.Tick();
                    context = GameObject.Find("ServiceContext");
                }
                Assert.Equal(GameState.MainGame, MonoSingleton<GameManager>.Instance.curGameState);
                Assert.NotNull(context);
                Transform view = context.transform.Find("ServiceView(Clone)");
                Assert.False(view.gameObject.activeSelf);

                BattleServerSignal.OpenBuildingSignal.Dispatch(151001);
                game.Wait(0.5f);
                Assert.True(view.gameObject.activeSelf);
                Assert.Equal("Cafe", view.Find("Top/BuildName").GetComponent<Text>().text);
            }
        }
    }
}
