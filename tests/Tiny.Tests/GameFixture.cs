using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Tiny.Gamelogic;
using Tiny.Utility;
using UnityEngine.EventSystems;
using Xunit;
using Xunit.Abstractions;

[assembly: TestCollectionOrderer("Tiny.Tests.GameCollectionFirst", "Tiny.Tests")]

namespace Tiny.Tests
{
    // The engine and the game's singletons are one world a process, as in the Unity player, so the
    // tests that run the game share one run: started once from the boot objects, first asked to log
    // in with an empty account, then logged in with a typed one.
    public sealed class GameFixture : IDisposable
    {
        public readonly Player.Game Game;
        public readonly GameState StateOnLoginScreen;
        public readonly string ScreenAfterEmptyAccount;
        public readonly GameState StateAfterEmptyAccount;

        public GameFixture()
        {
            string runFolder = Path.Combine(Path.GetTempPath(), "tiny-tests-" + Guid.NewGuid().ToString("N"));
            Game = new Player.Game(runFolder);
            Game.Wait(1);
            StateOnLoginScreen = MonoSingleton<GameManager>.Instance.curGameState;
            LoginView loginView = UnityEngine.Object.FindObjectOfType<LoginView>();

            loginView.accountInput.text = "";
            PointerInput.Click(loginView.loginBtn);
            Game.Wait(1);
            ScreenAfterEmptyAccount = Game.Screen();
            StateAfterEmptyAccount = MonoSingleton<GameManager>.Instance.curGameState;

            Game.Wait(3);
            loginView.accountInput.text = "tests-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            PointerInput.Click(loginView.loginBtn);
            for (int i = 0; i < 600 && MonoSingleton<GameManager>.Instance.curGameState != GameState.MainGame; i++)
            {
                Game.Tick();
            }
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }

    // The game's run goes first, before the tests that reset the engine or fill singletons themselves.
    public class GameCollectionFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
        {
            return testCollections.OrderBy(c => c.DisplayName == "Game" ? 0 : 1).ThenBy(c => c.DisplayName);
        }
    }
}
