using System;
using System.IO;
using Tiny.Gamelogic;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tiny.Tests
{
    public class StartTests
    {
        // From the boot objects through the login screen into the main city, with the server stand-in.
        [Fact]
        public void TypedAccountLogsInAndReachesMainGame()
        {
            string runFolder = Path.Combine(Path.GetTempPath(), "tiny-start-" + Guid.NewGuid().ToString("N"));
            using (Player.Game game = new Player.Game(runFolder))
            {
                game.Wait(1);
                Assert.Equal(GameState.Login, MonoSingleton<GameManager>.Instance.curGameState);
                LoginView loginView = UnityEngine.Object.FindObjectOfType<LoginView>();

                loginView.accountInput.text = "";
                PointerInput.Click(loginView.loginBtn);
                game.Wait(1);
                Assert.Contains("请输入账号", game.Screen());
                Assert.Equal(GameState.Login, MonoSingleton<GameManager>.Instance.curGameState);

                game.Wait(3);
                loginView.accountInput.text = "start-test";
                PointerInput.Click(loginView.loginBtn);
                for (int i = 0; i < 600 && MonoSingleton<GameManager>.Instance.curGameState != GameState.MainGame; i++)
                {
                    game.Tick();
                }
                Assert.Equal(GameState.MainGame, MonoSingleton<GameManager>.Instance.curGameState);
            }
        }
    }
}
