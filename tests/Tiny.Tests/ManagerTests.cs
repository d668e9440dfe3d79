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
    // The ad, guide and message managers, in the running game with the server stand-in.
    [Collection("Game")]
    public class ManagerTests
    {
        private readonly GameFixture fixture;

        public ManagerTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        // The "get chest" ad: its chest and the views' ad result come only once the SDK has closed the
        // ad as watched; the watch is then counted and saved to the server.
        [Fact]
        public void AdRewardComesOnlyAfterTheAdClosesWatched()
        {
            Player.Game game = fixture.Game;
            AdManager ads = MonoSingleton<AdManager>.Instance;
            List<int> closed = new List<int>();
            Action<AdData> onClose = data => closed.Add(data.typeId);
            ads.adCloseCallback += onClose;
            AdData chestAd = ads.CreateAdData(GameConst.AD_GET_CHEST);
            int watched = chestAd.curShowCount;
            int chests = Singleton<ChestManager>.Instance.bagBoxDic.Count;

            ads.ShowAd(GameConst.AD_GET_CHEST);
            Assert.Empty(closed);
            Assert.Equal(watched, chestAd.curShowCount);
            Assert.Equal(chests, Singleton<ChestManager>.Instance.bagBoxDic.Count);

            game.Wait(1);
            Assert.Equal(new[] { GameConst.AD_GET_CHEST }, closed);
            Assert.Equal(watched + 1, chestAd.curShowCount);
            Assert.Equal(chests + 1, Singleton<ChestManager>.Instance.bagBoxDic.Count);
            ads.adCloseCallback -= onClose;
        }

        // Intro step 20001 (dialog, tap anywhere) moves to 20002 (finger on the vitality button) on a tap.
        [Fact]
        public void GuideStepAdvancesOnItsSignal()
        {
            Player.Game game = fixture.Game;
            GuideSignal.guideStepSignal.Dispatch(GuideId.stepTwo_20001);
            game.Wait(0.5f);
            Assert.True(Singleton<GuideManager>.Instance.guiding);
            GameObject finger = UnityEngine.Object.FindObjectOfType<GuideView>().transform.Find("Finger").gameObject;
            Assert.False(finger.activeSelf);

            PointerInput.Click(UnityEngine.Object.FindObjectOfType<GuideHighlightMask>().gameObject);
            game.Wait(0.5f);
            Assert.True(finger.activeSelf);
        }

        // Trade guide: the big item's tap moves 50004 on to the confirm step 50005, which then waits for its
        // own tap before the close step 50006 shows.
        [Fact]
        public void TradeGuideConfirmStepWaitsForItsOwnTap()
        {
            Player.Game game = fixture.Game;
            BusinessView business = MonoSingleton<UIManager>.Instance.Open<BusinessContext>().GetView<BusinessView>();
            business.CloseTalkView();
            business.ShowTalkView(1);
            TradeGuide.Instance.Guide(GuideId.stepFive_50004);
            game.Wait(0.5f);
            Text step = UnityEngine.Object.FindObjectOfType<GuideView>().transform.Find("BustL/ExplainFrame/Text").GetComponent<Text>();

            PointerInput.Click(business.talkView.transform.Find("AnchorBottom/ItemBg").gameObject);
            game.Wait(0.5f);
            Assert.Equal(ConfigManager.Instance.Get<GuideConfig>(GuideId.stepFive_50005).Dec, step.text);
            PointerInput.Click(business.talkView.guide_50005);
            game.Wait(0.5f);
            Assert.Equal(ConfigManager.Instance.Get<GuideConfig>(GuideId.stepFive_50006).Dec, step.text);
            PointerInput.Click(business.talkView.guide_50006);
            game.Wait(0.5f);
            MonoSingleton<UIManager>.Instance.Close<BusinessContext>(true);
        }

        // The quiz: the host's opening line offers the answers; a reply adds the player's line and the
        // host's next line, which ends the quiz with that line's id.
        [Fact]
        public void ReplyMovesConversationToItsNextMessage()
        {
            Player.Game game = fixture.Game;
            MessageManager messages = MonoSingleton<MessageManager>.Instance;
            List<int> ends = new List<int>();
            Action<int> onEnd = id => ends.Add(id);
            messages.onMillionaireEndSignal.AddListener(onEnd);

            messages.MillionaireMessage();
            game.Wait(3);
            MessageInfo quiz = messages.messageInfoList.Find(x => x.tenantId == 1109999);
            Assert.Equal(new[] { 710001 }, quiz.messageInfoList.Select(x => x.configId));
            ChatView chat = UnityEngine.Object.FindObjectOfType<MessageView>().chatView;
            Assert.Equal(new[] { 710002, 710003 }, chat.optionList.Select(x => x.messageConfig.TypeId));

            PointerInput.Click(chat.optionList[0].obj);
            game.Wait(3);
            Assert.Equal(new[] { 710001, 710002, 710004 }, quiz.messageInfoList.Select(x => x.configId));
            Assert.False(quiz.messageInfoList[1].isTenant);
            Assert.Equal(new[] { 710004 }, ends);
            messages.onMillionaireEndSignal.RemoveListener(onEnd);
        }
    }
}
