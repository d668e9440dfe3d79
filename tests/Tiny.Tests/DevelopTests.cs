using System;
using System.IO;
using System.Linq;
using Tiny.Battle;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tiny.Tests
{
    // The research tree, in the running game with the server stand-in.
    public class DevelopTests
    {
        private static Player.Game StartInMainGame(string name)
        {
            string runFolder = Path.Combine(Path.GetTempPath(), "tiny-" + name + "-" + Guid.NewGuid().ToString("N"));
            Player.Game game = new Player.Game(runFolder);
            game.Wait(1);
            LoginView loginView = UnityEngine.Object.FindObjectOfType<LoginView>();
            game.Wait(3);
            loginView.accountInput.text = name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            PointerInput.Click(loginView.loginBtn);
            for (int i = 0; i < 300 && MonoSingleton<GameManager>.Instance.curGameState != GameState.MainGame; i++)
            {
                game.Tick();
            }
            //TEMP Assert.Equal(GameState.MainGame, MonoSingleton<GameManager>.Instance.curGameState);
            return game;
        }

        // Taps a ready node of the open tree, then the detail's "Activate".
        private static void ActivateFromTree(Player.Game game, DevelopNode node)
        {
            PointerInput.Click(node.NodeObject.Find("imgHalfLockbg").gameObject);
            game.Wait(0.2f);
            DevelopBindData activate = UnityEngine.Object.FindObjectsOfType<DevelopBindData>()
                .First(d => d.Node == node && d.transform.parent.name.StartsWith("NodeCanActive"));
            PointerInput.Click(activate.gameObject);
            game.Wait(1);
        }

        // The tree opens on the active root node; activating the ready node below it in the tree makes
        // the server activate it, readies its child, and opens the module gated on it (technology:
        // DevelopPointUnlock 102).
        [Fact]
        public void ActivatingANodeInTheTreeOpensTheModuleItGates()
        {
            using (Player.Game game = StartInMainGame("develop"))
            {
                DevelopDataManager develop = DevelopDataManager.Instance;
                BattleModel battle = MonoEngine.MonoSingleton<BattleModel>.Instance;
                Assert.False(ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.technology, false));
                develop.OpenViewFromMainUI();
                game.Wait(0.5f);
                Assert.True(develop.Nodes[101].Actived);
                Assert.True(develop.Nodes[102].CanActive);
                Assert.False(develop.Nodes[103].CanActive);

                ActivateFromTree(game, develop.Nodes[102]);
                Assert.True(battle.DevelopIsActive(102));
                Assert.True(develop.Nodes[103].CanActive);
                Assert.True(ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.technology, false));
            }
        }

        // A card with enough pieces and a coin cost: its level-up button asks the server, which takes
        // the coins and raises the level.
        [Fact]
        public void PaidCardLevelUpSpendsCoinsAndRaisesTheLevel()
        {
            using (Player.Game game = StartInMainGame("techcard"))
            {
                TechnologyContext tech = ContextBase<TechnologyContext>.Instance;
                Singleton<GlobalServer>.Instance.Req_C2SAdvertisingIncome(2022, 401001, 3);
                game.Wait(1);
                Assert.Equal(1, tech.GetNetCardInfo(1001).level);
                long coins = Singleton<GameData>.Instance.playerInfo.coin;
                TechnologyView view = tech.OpenView<TechnologyView>();
                game.Wait(1);
                TechnologyItem item = view.GetTechnologyItem(1001);
                Assert.True(item.levelBtn.gameObject.activeSelf);

                PointerInput.Click(item.levelBtn.gameObject);
                game.Wait(1);
                Assert.Equal(2, tech.GetNetCardInfo(1001).level);
                Assert.Equal(coins - 50, Singleton<GameData>.Instance.playerInfo.coin);
            }
        }
    }
}
