/*
 * Runs the trade tutorial, steps 50001 to 50006, as a chain in which each step sets up the next.
 * Guide starts a coroutine on AppController for the requested step. That step subscribes a
 * listener for the action that should end it, waits briefly, finds its target in the business view
 * and shows a GuideTipData through GuideManager. When the action happens, the listener removes
 * itself and calls Guide with the next id. From 50002 on, a step that cannot find its target drops
 * its own listener and calls Guide for the next step itself, so a missing element skips ahead
 * instead of stalling. The last step ends by switching the guide and its view off.
 */
namespace Tiny.Gamelogic
{
    using System.Collections;
    using Tiny.UIFrame;
    using UnityEngine;
    using UnityEngine.UI;

    public class TradeGuide : Singleton<TradeGuide>
    {
        /// <summary>
        /// Removes every listener that any step may still hold, so the chain can be cut off at any
        /// point; it does not switch the guide or its view off.
        /// </summary>
        public void Destroy()
        {
            SignalManager.Instance.MainMenuBtnClick.RemoveListener(OnMainMenuBtnClick);
            SignalManager.Instance.TradeStageBtnClick.RemoveListener(OnTradeStageBtnClick);
            SignalManager.Instance.TradeAddPersonClick.RemoveListener(OnTradeAddPersonClick);
            SignalManager.Instance.TradeBigItemClick.RemoveListener(OnTradeBigItemClick);
            UIManager.Instance.clickEvent.RemoveListener(OnTradeGuide50005Click2);
            UIManager.Instance.clickEvent.RemoveListener(OnTradeGuide50006Click2);
        }

        /// <summary>
        /// Each id from 50001 to 50006 starts its own coroutine on AppController, which runs the
        /// step up to its first wait right away; any other id matches no case and is ignored.
        /// </summary>
        public void Guide(int guideId)
        {
            switch (guideId)
            {
                case GuideId.stepFive_50001:
                    AppController.Instance.StartCoroutine(StepFive_50001());
                    break;
                case GuideId.stepFive_50002:
                    AppController.Instance.StartCoroutine(StepFive_50002());
                    break;
                case GuideId.stepFive_50003:
                    AppController.Instance.StartCoroutine(StepFive_50003());
                    break;
                case GuideId.stepFive_50004:
                    AppController.Instance.StartCoroutine(StepFive_50004());
                    break;
                case GuideId.stepFive_50005:
                    AppController.Instance.StartCoroutine(StepFive_50005());
                    break;
                case GuideId.stepFive_50006:
                    AppController.Instance.StartCoroutine(StepFive_50006());
                    break;
            }
        }

        /// <summary>
        /// Any main-menu press advances, since OnMainMenuBtnClick ignores the index. The tip
        /// targets child "3" of the menu grid, with the finger 40 units above the button's centre.
        /// Unlike the later steps, this one has no branch for a missing target.
        /// </summary>
        private IEnumerator StepFive_50001()
        {
            Debug.Log("开始引导步骤" + GuideId.stepFive_50001);
            SignalManager.Instance.MainMenuBtnClick.AddListener(OnMainMenuBtnClick);

            GuideTipData data = new GuideTipData();
            Transform tran = ContextBase<MainCityTopContext>.Instance.GetView<MainCityTopView>().mainMenuGrid.transform.Find("3");
            data.tarPos = data.ToUIPos(tran.position);
            data.hollowedArea = new Vector2(140, 120);
            data.finger = true;
            data.fingerPos = data.ToUIPos(tran.position) + new Vector2(0, 40);
            data.fingerDir = FingerDir.down;
            GuideManager.Instance.ShowGuide(GuideId.stepFive_50001, data);
            yield return null;
        }

        private IEnumerator StepFive_50002()
        {
            Debug.Log("开始引导步骤" + GuideId.stepFive_50002);
            // Subscribing before the wait means a stage press during the 0.02 s delay still
            // advances the chain; later steps follow the same order.
            SignalManager.Instance.TradeStageBtnClick.AddListener(OnTradeStageBtnClick);

            yield return new WaitForSeconds(0.02f);
            BusinessView view = ContextBase<BusinessContext>.Instance.GetView<BusinessView>();
            GameObject btnClose = null;
            // A null view leaves btnClose null, which takes the skip branch; otherwise the target
            // is the first child of "Stages". The hole is centred 20 units above it, and the
            // finger sits 50 right and 60 below, pointing norLeft.
            if (view != null)
            {
                btnClose = view.content.transform.Find("Stages").gameObject.transform.GetChild(0).gameObject;
            }
            if (btnClose != null)
            {
                GuideTipData data = new GuideTipData();
                data.tarPos = data.ToUIPos(btnClose.transform.position) + new Vector2(0, 20);
                data.hollowedArea = new Vector2(200, 240);
                data.finger = true;
                data.fingerPos = data.ToUIPos(btnClose.transform.position) + new Vector2(50, -60);
                data.fingerDir = FingerDir.norLeft;
                GuideManager.Instance.ShowGuide(GuideId.stepFive_50002, data);
            }
            else
            {
                // The skip removes this step's listener first, so a late stage press cannot call
                // Guide for 50003 a second time.
                SignalManager.Instance.TradeStageBtnClick.RemoveListener(OnTradeStageBtnClick);
                Debug.Log("数据不存在，跳到下一步" + GuideId.stepFive_50003);
                Guide(GuideId.stepFive_50003);
            }
            yield return null;
        }

        /// <summary>
        /// Waits 0.2 s, longer than the other steps, before looking for the merchant. The first
        /// child of the talk view's content qualifies only if the talk view is active, the content
        /// has children, and that child is active and not named "-1"; any failed check skips to
        /// 50004.
        /// </summary>
        private IEnumerator StepFive_50003()
        {
            Debug.Log("开始引导步骤" + GuideId.stepFive_50003);
            SignalManager.Instance.TradeAddPersonClick.AddListener(OnTradeAddPersonClick);

            yield return new WaitForSeconds(0.2f);

            // 手指 商人NPC
            BusinessView view = ContextBase<BusinessContext>.Instance.GetView<BusinessView>();
            GameObject talkNPC = null;
            if (view != null && view.talkView.gameObject.activeSelf
                && view.talkView.content.transform.childCount > 0)
            {
                GameObject temp = view.talkView.content.transform.GetChild(0).gameObject;
                if (temp.activeSelf && temp.name != "-1")
                {
                    talkNPC = temp;
                }
            }

            if (talkNPC != null)
            {
                // Scrolling is frozen so the merchant stays under the hole. OnTradeAddPersonClick
                // turns it back on; on the skip path it is never turned off.
                view.talkView.scrollView.enabled = false;

                GuideTipData data = new GuideTipData();
                data.tarPos = data.ToUIPos(talkNPC.transform.position);
                data.hollowedArea = new Vector2(198.47f, 273.68f);
                data.finger = true;
                data.fingerPos = data.ToUIPos(talkNPC.transform.position) + new Vector2(0, 120);
                data.fingerDir = FingerDir.down;
                GuideManager.Instance.ShowGuide(GuideId.stepFive_50003, data);
            }
            else
            {
                SignalManager.Instance.TradeAddPersonClick.RemoveListener(OnTradeAddPersonClick);
                Debug.Log("数据不存在，跳到下一步" + GuideId.stepFive_50004);
                Guide(GuideId.stepFive_50004);
            }
            yield return null;
        }

        /// <summary>
        /// The target is the "AnchorBottom/ItemBg" object under an active talk view, and a missing
        /// or inactive view skips to 50005. The finger sits 50 right and 50 below the centre.
        /// </summary>
        private IEnumerator StepFive_50004()
        {
            Debug.Log("开始引导步骤" + GuideId.stepFive_50004);
            SignalManager.Instance.TradeBigItemClick.AddListener(OnTradeBigItemClick);

            // 手指 道具小手指
            yield return new WaitForSeconds(0.02f);
            BusinessView view = ContextBase<BusinessContext>.Instance.GetView<BusinessView>();
            GameObject talkItem = null;
            if (view != null && view.talkView.gameObject.activeSelf)
            {
                talkItem = view.talkView.transform.Find("AnchorBottom/ItemBg").gameObject;
            }
            if (talkItem != null)
            {
                GuideTipData data = new GuideTipData();
                data.tarPos = data.ToUIPos(talkItem.transform.position);
                data.hollowedArea = new Vector2(200, 200);
                data.finger = true;
                data.fingerPos = data.ToUIPos(talkItem.transform.position) + new Vector2(50, -50);
                data.fingerDir = FingerDir.norLeft;
                GuideManager.Instance.ShowGuide(GuideId.stepFive_50004, data);
            }
            else
            {
                SignalManager.Instance.TradeBigItemClick.RemoveListener(OnTradeBigItemClick);
                Debug.Log("数据不存在，跳到下一步" + GuideId.stepFive_50005);
                Guide(GuideId.stepFive_50005);
            }
            yield return null;
        }

        /// <summary>
        /// Advances on any click UIManager reports, not only on the highlighted button. The target
        /// is the talk view's guide_50005 object, under a 680 by 90 hole.
        /// </summary>
        private IEnumerator StepFive_50005()
        {
            Debug.Log("开始引导步骤" + GuideId.stepFive_50005);
            UIManager.Instance.clickEvent.AddListener(OnTradeGuide50005Click2);

            yield return new WaitForSeconds(0.02f);

            // 手指 确认按钮
            BusinessView view = ContextBase<BusinessContext>.Instance.GetView<BusinessView>();
            GameObject talkBtn = null;
            if (view != null && view.talkView.gameObject.activeSelf)
            {
                talkBtn = view.talkView.guide_50005;
            }
            if (talkBtn != null)
            {
                GuideTipData data = new GuideTipData();
                data.tarPos = data.ToUIPos(talkBtn.transform.position);
                data.hollowedArea = new Vector2(680, 90);
                data.finger = true;
                data.fingerPos = data.ToUIPos(talkBtn.transform.position) + new Vector2(100, -30);
                data.fingerDir = FingerDir.norLeft;
                GuideManager.Instance.ShowGuide(GuideId.stepFive_50005, data);
            }
            else
            {
                UIManager.Instance.clickEvent.RemoveListener(OnTradeGuide50005Click2);
                Debug.Log("数据不存在，跳到下一步" + GuideId.stepFive_50006);
                Guide(GuideId.stepFive_50006);
            }
            yield return null;
        }

        /// <summary>
        /// Last step: the talk view's guide_50006 object under a 96 by 96 hole, with the finger 30
        /// left and 30 below. With no target there is no next step, so the skip path ends the guide
        /// directly.
        /// </summary>
        private IEnumerator StepFive_50006()
        {
            Debug.Log("开始引导步骤" + GuideId.stepFive_50006);
            UIManager.Instance.clickEvent.AddListener(OnTradeGuide50006Click2);

            yield return new WaitForSeconds(0.02f);

            // 手指 关闭按钮
            BusinessView view = ContextBase<BusinessContext>.Instance.GetView<BusinessView>();
            GameObject closeButton = null;
            if (view != null && view.talkView.gameObject.activeSelf)
            {
                closeButton = view.talkView.guide_50006;
            }
            if (closeButton != null)
            {
                GuideTipData data = new GuideTipData();
                data.tarPos = data.ToUIPos(closeButton.transform.position);
                data.hollowedArea = new Vector2(96, 96);
                data.finger = true;
                data.fingerPos = data.ToUIPos(closeButton.transform.position) + new Vector2(-30, -30);
                data.fingerDir = FingerDir.norLeft;
                GuideManager.Instance.ShowGuide(GuideId.stepFive_50006, data);
            }
            else
            {
                UIManager.Instance.clickEvent.RemoveListener(OnTradeGuide50006Click2);
                GuideManager.Instance.SwitchGuide(false);
                GuideManager.Instance.SwitchGuideView(false);
            }
            yield return null;
        }

        /// <summary>
        /// The index is not checked, so whichever menu button is pressed moves the chain to 50002.
        /// </summary>
        private void OnMainMenuBtnClick(int index)
        {
            SignalManager.Instance.MainMenuBtnClick.RemoveListener(OnMainMenuBtnClick);

            Guide(GuideId.stepFive_50002);
        }

        private void OnTradeStageBtnClick()
        {
            SignalManager.Instance.TradeStageBtnClick.RemoveListener(OnTradeStageBtnClick);

            Guide(GuideId.stepFive_50003);
        }

        /// <summary>
        /// Turns back on the scrolling that StepFive_50003 froze, fetching the view again, before
        /// moving to 50004.
        /// </summary>
        private void OnTradeAddPersonClick()
        {
            // 打开滑动
            BusinessView view = ContextBase<BusinessContext>.Instance.GetView<BusinessView>();
            view.talkView.scrollView.enabled = true;

            SignalManager.Instance.TradeAddPersonClick.RemoveListener(OnTradeAddPersonClick);

            Guide(GuideId.stepFive_50004);
        }

        private void OnTradeBigItemClick()
        {
            SignalManager.Instance.TradeBigItemClick.RemoveListener(OnTradeBigItemClick);

            Guide(GuideId.stepFive_50005);
        }

        private void OnTradeGuide50005Click2(bool value)
        {
            // 监听玩家是否确认，然后进行下一步
            UIManager.Instance.clickEvent.RemoveListener(OnTradeGuide50005Click2);
            // The argument is ignored; unsubscribing first keeps further clicks from starting step
            // 50006 again.
            Guide(GuideId.stepFive_50006);
        }

        private void OnTradeGuide50006Click2(bool value)
        {
            // 监听玩家是否点击玩了，然后结束
            UIManager.Instance.clickEvent.RemoveListener(OnTradeGuide50006Click2);
            // A click here ends the trade guide the same way the skip path of StepFive_50006 does.
            GuideManager.Instance.SwitchGuide(false);
            GuideManager.Instance.SwitchGuideView(false);
        }
    }
}
