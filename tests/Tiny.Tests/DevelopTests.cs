using System;
using System.IO;
using System.Linq;
using Tiny.Battle;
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
    // The research tree, in the running game with the server stand-in.
    [Collection("Game")]
    public class DevelopTests
    {
        private readonly GameFixture fixture;

        public DevelopTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // Taps a ready node of the open tree, then the detail's "Activate", and closes the detail.
        private static void ActivateFromTree(Player.Game game, DevelopNode node)
        {
            PointerInput.Click(node.NodeObject.Find("imgHalfLockbg").gameObject);
            game.Wait(0.2f);
            DevelopBindData activate = UnityEngine.Object.FindObjectsOfType<DevelopBindData>()
                .First(d => d.Node == node && d.transform.parent.name.StartsWith("NodeCanActive"));
            PointerInput.Click(activate.gameObject);
            game.Wait(1);
            PointerInput.Click(Player.Game.Find("AppController/UIManager/TopCanvas/DevelopContext/DevelopBg(Clone)/NodeDetaile(Clone)/pneClose"));
            game.Wait(0.2f);
        }

        // The tree opens on the active root node; activating the ready node below it in the tree makes
        // the server activate it, readies its child, and opens the module gated on it (technology:
        // DevelopPointUnlock 102) and the module under it (cards: FID technology). With its child 103
        // active too, activating stage two retitles the player at once.
        [Fact]
        public void ActivatingANodeInTheTreeOpensTheModuleItGates()
        {
            Player.Game game = fixture.Game;
            DevelopDataManager develop = DevelopDataManager.Instance;
            BattleModel battle = MonoEngine.MonoSingleton<BattleModel>.Instance;
            Assert.False(ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.technology, false));
            Assert.False(ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.technology_technology, false));
            develop.OpenViewFromMainUI();
            game.Wait(0.5f);
            Assert.True(develop.Nodes[101].Actived);
            Assert.True(develop.Nodes[102].CanActive);
            Assert.False(develop.Nodes[103].CanActive);

            ActivateFromTree(game, develop.Nodes[102]);
            Assert.True(battle.DevelopIsActive(102));
            Assert.True(develop.Nodes[103].CanActive);
            Assert.True(ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.technology, false));
            Assert.True(ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.technology_technology, false));

            ActivateFromTree(game, develop.Nodes[103]);
            battle.ReqActiveDevelopStage(2);
            game.Wait(1);
            Assert.Equal(ConfigManager.Instance.Get<DevelopStageConfig>(2).Name,
                Player.Game.Find("AppController/UIManager/TopCanvas/PlayerInfoContext/PlayerInfoUI(Clone)/PlayerInfo/LevelInfo/PlayerTitle").GetComponent<Text>().text);
        }

        // A card with enough pieces and a coin cost (the ad income of 2022 gives three card items: the
        // card at level 1 and the 2 pieces its level needs): its level-up button asks the server, which
        // takes the 50 coins and raises the level.
        [Fact]
        public void PaidCardLevelUpSpendsCoinsAndRaisesTheLevel()
        {
            Player.Game game = fixture.Game;
            game.Wait(2);
            TechnologyContext tech = ContextBase<TechnologyContext>.Instance;
            Singleton<GlobalServer>.Instance.Req_C2SAdvertisingIncome(2022, 401001, 3);
            game.Wait(1);
            Assert.Equal(1, tech.GetNetCardInfo(1001).level);
            long coins = Singleton<GameData>.Instance.playerInfo.coin;
            TechnologyView view = tech.GetView<TechnologyView>();
            view.Reveal(true, null);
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
