using System.Collections.Generic;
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
    // The views as their prefabs hold them (002_Tiny/Assets/Layouts) and the scene objects the Player
    // creates, in the running game with the server stand-in.
    [Collection("Game")]
    public class ViewTests
    {
        private readonly GameFixture fixture;

        public ViewTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // The top menu wires every child of MainMenu/Grid in Awake; tab 0 opens the research tree.
        [Fact]
        public void TopMenuTabZeroOpensTheResearchTree()
        {
            Player.Game game = fixture.Game;
            MainCityTopView top = Object.FindObjectOfType<MainCityTopView>();
            Assert.Equal(5, top.mainMenuGrid.transform.childCount);

            PointerInput.Click(top.mainMenuGrid.transform.Find("0").gameObject);
            game.Wait(1);
            Assert.True(ContextBase<DevelopContext>.Instance.GetView<DevelopView>().gameObject.activeInHierarchy);
            Singleton<DevelopDataManager>.Instance.CloseView();
        }

        // The vitality icon plays the effect under the scene's FXCamera and recruits a tenant for one vitality.
        [Fact]
        public void VitalityIconRecruitsATenant()
        {
            Player.Game game = fixture.Game;
            int vitality = Singleton<GameData>.Instance.Vitality;
            int tenants = MonoEngine.MonoSingleton<AIManager>.Instance.tenantRoot.childCount;
            MainCityView city = ContextBase<MainCityContext>.Instance.GetView<MainCityView>();

            PointerInput.Click(city.vitality.transform.Find("Icon").gameObject);
            game.Wait(4);
            Assert.Equal(vitality - 1, Singleton<GameData>.Instance.Vitality);
            Assert.Equal(tenants + 1, MonoEngine.MonoSingleton<AIManager>.Instance.tenantRoot.childCount);
        }

        // A gold reward flies to the player info bar's UIGold object and unlocks the gold label after it.
        [Fact]
        public void GoldFlyUnlocksTheGoldLabelWhenItLands()
        {
            Player.Game game = fixture.Game;
            List<bool> locks = new List<bool>();
            System.Action<bool> onLock = locks.Add;
            Singleton<SignalManager>.Instance.lockUpdateGold.AddListener(onLock);

            Singleton<EffectManager>.Instance.GoldFly(Vector3.one);
            game.Wait(2);
            Singleton<SignalManager>.Instance.lockUpdateGold.RemoveListener(onLock);
            Assert.Equal(new[] { true, false }, locks);
        }

        // ChestView's chestPopupBox field names no child of the prefab, so the only popup box is the one
        // Awake adds to ChestPopupBoxObj.
        [Fact]
        public void ChestViewHasOnlyItsOwnPopupBox()
        {
            Player.Game game = fixture.Game;
            ChestView chest = MonoEngine.MonoSingleton<UIManager>.Instance.Open<ChestContext>().GetView<ChestView>();
            chest.Reveal();
            game.Wait(0.5f);
            Assert.Same(chest.ChestPopupBoxObj, chest.chestPopupBox.gameObject);
            Assert.Single(chest.GetComponentsInChildren<ChestPopupBox>(true));
            MonoEngine.MonoSingleton<UIManager>.Instance.Close<ChestContext>(true);
        }

        // BusinessView's talkView names no child of its prefab, so the view builds the talk view itself;
        // each of the talk view's staff slots takes taps.
        [Fact]
        public void BusinessViewBuildsTheTalkViewWithItsStaffSlots()
        {
            Player.Game game = fixture.Game;
            BusinessView business = MonoEngine.MonoSingleton<UIManager>.Instance.Open<BusinessContext>().GetView<BusinessView>();
            business.Reveal();
            game.Wait(0.5f);
            Assert.Null(business.talkView);

            business.ShowTalkView(1);
            game.Wait(0.5f);
            Transform slots = business.talkView.transform.Find("AnchorBottom/BottomUI/PersonList");
            Assert.Equal(3, slots.childCount);
            Assert.All(slots.Cast<Transform>(), slot => Assert.NotNull(slot.GetComponent<PointerClickListener>()));
            business.CloseTalkView();
            MonoEngine.MonoSingleton<UIManager>.Instance.Close<BusinessContext>(true);
        }

        // Each building slot of BattleScene has its own place: a tap on a building, seen through the 2D
        // camera, reports that building.
        [Fact]
        public void TapOnEachBuildingReportsThatBuilding()
        {
            Player.Game game = fixture.Game;
            Camera mapCamera = GameObject.FindGameObjectWithTag("2DCamera").GetComponent<Camera>();
            List<int> clicked = new List<int>();
            System.Action<int> onClick = clicked.Add;
            BattlesSignal.onClickHouse.AddListener(onClick);
            List<House2D> houses = MonoEngine.MonoSingleton<AIManager>.Instance.buildRoot.GetComponentsInChildren<House2D>(true).ToList();

            foreach (House2D house in houses)
            {
                game.Wait(1.1f);
                PointerInput.Click(house.GetComponentInChildren<Collider2D>(true).gameObject, mapCamera);
                game.Wait(0.1f);
            }
            BattlesSignal.onClickHouse.RemoveListener(onClick);
            Assert.Equal(houses.Select(h => h.buildData.typeId), clicked);
        }
    }
}
