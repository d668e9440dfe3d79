/*
 * Walks the player through the exhibition tutorial, steps 40001 to 40010, by reacting to signals.
 * Start subscribes four handlers. Step ids arriving on GuideSignal.guideStepSignal are routed by
 * OnGuide to a handler that finds a UI element and passes GuideManager.ShowGuide a GuideTipData:
 * the hole to cut, the finger position and its direction. Other signals advance the chain
 * directly: main-menu button 4, a click on exhibition 1001, and any UI click once the last two
 * steps are armed. Three flags carry state between these callbacks. Most handlers wait briefly
 * through vp_Timer or a coroutine so the target views exist before their positions are read.
 */
namespace Tiny.Gamelogic
{
    using System;
    using System.Collections;
    using Tiny.UIFrame;
    using UnityEngine;
    using UnityEngine.UI;
    using Tiny.Timers;
    using Tiny.Config;
    using Tiny.Utility;

    public class ExhibitionGuide : Singleton<ExhibitionGuide>
    {
        /// <summary>
        /// Set on the first press of main-menu button 4 and never cleared in this class, so every
        /// later press of that button dispatches step 40008 instead of opening the exhibition
        /// again.
        /// </summary>
        private bool isEnterExhibition;
        /// <summary>
        /// Armed by OnShowExhibitionOne only once the 40009 tip is on screen; the next UI click
        /// consumes it and dispatches 40010.
        /// </summary>
        private bool isClickExhibitionOne;
        /// <summary>
        /// Armed after the 40010 tip is shown; the next UI click then tears the guide down through
        /// Destroy.
        /// </summary>
        private bool isOver;

        /// <summary>
        /// These subscriptions are the only way any step gets to react, so this must run before the
        /// first step id is dispatched; Destroy removes the same four.
        /// </summary>
        public void Start()
        {
            SignalManager.Instance.MainMenuBtnClick.AddListener(OnClickExhibitionBtn);
            ExhibitionSignal.clickExhibition.AddListener(OnClickFistExhibition);
            GuideSignal.guideStepSignal.AddListener(OnGuide);
            UIManager.Instance.clickEvent.AddListener(OnClick);
        }

        /// <summary>
        /// Reached from OnClick once isOver is set. It drops the four listeners added in Start, so
        /// later signals no longer reach this guide, and switches the guide and its view off.
        /// </summary>
        void Destroy()
        {
            SignalManager.Instance.MainMenuBtnClick.RemoveListener(OnClickExhibitionBtn);
            ExhibitionSignal.clickExhibition.RemoveListener(OnClickFistExhibition);
            GuideSignal.guideStepSignal.RemoveListener(OnGuide);
            UIManager.Instance.clickEvent.RemoveListener(OnClick);
            GuideManager.Instance.SwitchGuide(false);
            GuideManager.Instance.SwitchGuideView(false);
            Debug.LogWarning("ExhibitionGuide Destroy!");
        }

        /// <summary>
        /// isClickUI is ignored, so any click UIManager reports counts. The 40010 check runs first,
        /// but one click cannot also trigger Destroy: dispatching 40010 reaches
        /// OnShowExhibitionTwo, which sets isOver only inside its 0.1 s timer, so isOver is still
        /// false at the second check.
        /// </summary>
        private void OnClick(bool isClickUI)
        {
            if(isClickExhibitionOne)
            {
                GuideSignal.guideStepSignal.Dispatch(GuideId.stepFour_40010);
                isClickExhibitionOne = false;
            }
            if (isOver)
            {
                Destroy();
                isOver = false;
            }
        }

        /// <summary>
        /// Only stepFour ids have cases and any other id falls to default, so other guides can
        /// share the signal. 40002 has no case because StartOpenExhibition shows that tip, so
        /// dispatching 40002 here does nothing.
        /// </summary>
        private void OnGuide(int guideId)
        {
            switch (guideId)
            {
                case GuideId.stepFour_40001:
                    OnExhibitionStart();
                    break;
                case GuideId.stepFour_40003:
                    OnClickTaskBtn();
                    break;
                case GuideId.stepFour_40004:
                    OnClickBathtub();
                    break;
                case GuideId.stepFour_40005:
                    OnClickConfirmGo();
                    break;
                case GuideId.stepFour_40006:
                    OnClcikTaskExit();
                    break;
                case GuideId.stepFour_40007:
                    OnClickTaskComplete();
                    break;
                case GuideId.stepFour_40008:
                    OnClickExhibition();
                    break;
                case GuideId.stepFour_40009:
                    OnShowExhibitionOne();
                    break;
                case GuideId.stepFour_40010:
                    OnShowExhibitionTwo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Child "4" of the menu grid is the button whose index 4 OnClickExhibitionBtn listens for;
        /// the restore signal goes out before its position is read. The hole and the finger share
        /// the button's centre.
        /// </summary>
        void OnExhibitionStart()
        {
            SignalManager.Instance.RestoreMainCityBtn.Dispatch();
            Transform tran = ContextBase<MainCityTopContext>.Instance.GetView<MainCityTopView>().mainMenuGrid.transform.Find("4");
            GuideTipData tip = new GuideTipData();
            tip.tarPos = tip.ToUIPos(tran.position);
            tip.hollowedArea = new Vector2(140, 115);
            tip.finger = true;
            tip.fingerPos = tip.ToUIPos(tran.position);
            tip.fingerDir = FingerDir.down;
            GuideManager.Instance.ShowGuide(GuideId.stepFour_40001, tip);
        }
        /// <summary>
        /// Only index 4 matters. The first press masks input, hides the finger and hole, and hands
        /// over to StartOpenExhibition on AppController; after that, isEnterExhibition sends every
        /// press straight to step 40008.
        /// </summary>
        private void OnClickExhibitionBtn(int btnIndx)
        {
            if (btnIndx.Equals(4))
            {
                if (isEnterExhibition)
                {
                    GuideSignal.guideStepSignal.Dispatch(GuideId.stepFour_40008);
                    return;
                }
                isEnterExhibition = true;
                UIManager.Instance.ShowMask();
                GuideManager.Instance.HideFinger();
                GuideManager.Instance.ResetHollow();
                AppController.Instance.StartCoroutine(StartOpenExhibition());
            }
        }
        /// <summary>
        /// Polls the exhibition view once per frame until isInit is true, with no time limit. It
        /// then waits another 0.5 s, lifts the mask raised in OnClickExhibitionBtn and shows step
        /// 40002 on exhibition 1001, with the finger on its enter button.
        /// </summary>
        IEnumerator StartOpenExhibition()
        {
            ExhibitionView view = ContextBase<ExhibitionContext>.Instance.GetView<ExhibitionView>();
            while (true)
            {
                if (view.isInit)
                    break;
                yield return 1;
            }
            yield return new WaitForSeconds(0.5f);
            UIManager.Instance.HideMask();
            // Scrolling is turned off so the item cannot move away from the hole computed from its
            // current position.
            view.scrollRect.enabled = false;
            ExhibitionView.Exhibition item = view.GetExhibitionItem(1001);
            GuideTipData tip = new GuideTipData();
            tip.tarPos = tip.ToUIPos(item.obj.transform.position);
            tip.hollowedArea = new Vector2(710, 120);
            tip.finger = true;
            tip.fingerPos = tip.ToUIPos(item.enterBtn.transform.position);
            tip.fingerDir = FingerDir.down;
            GuideManager.Instance.ShowGuide(GuideId.stepFour_40002, tip);
        }
        /// <summary>
        /// Reacts only to type 1001, the exhibition highlighted in step 40002. The search object is
        /// fetched at once but positioned 0.2 s later, after the rotate/exit controls and item root
        /// are hidden; the 40003 tip has no mask.
        /// </summary>
        void OnClickFistExhibition(int typeId)
        {
            if (typeId.Equals(1001))
            {
                Debug.LogWarning("OnClickFistExhibition");
                GuideManager.Instance.HideFinger();
                GuideManager.Instance.ClearBackGuide();
                RenovationView view = ContextBase<RenovationContext>.Instance.GetView<RenovationView>();
                GameObject itemUI = view.GetSearchGo();
                vp_Timer.In(0.2f, delegate
                {
                    view.SwitchRotAndExit(false);
                    view.SwitchItemRootTran(false);
                    GuideTipData tip = new GuideTipData();
                    tip.tarPos = tip.ToUIPos(itemUI.transform.position);
                    tip.hollowedArea = new Vector2(130, 130);
                    tip.showMask = false;
                    tip.finger = true;
                    tip.fingerPos = tip.ToUIPos(itemUI.transform.position);
                    tip.fingerDir = FingerDir.down;
                    GuideManager.Instance.ShowGuide(GuideId.stepFour_40003, tip);
                });
            }
        }
        /// <summary>
        /// Undoes the hiding done for step 40003. After 1 s it points at the item card whose id is
        /// the Per field of the 40004 guide config, parsed with int.Parse, so a non-numeric value
        /// throws. The finger sits 30 right of and 50 below the card centre, pointing norLeft.
        /// </summary>
        void OnClickTaskBtn()
        {
            GuideManager.Instance.HideFinger();
            GuideManager.Instance.ResetHollow();
            GuideConfig cfg = ConfigManager.Instance.Get<GuideConfig>(GuideId.stepFour_40004);

            RenovationView view = ContextBase<RenovationContext>.Instance.GetView<RenovationView>();
            view.SwitchRotAndExit(true);
            view.SwitchItemRootTran(true);
            vp_Timer.In(1, delegate {
                GameObject itemUI = view.GetItemCard(int.Parse(cfg.Per));
                GuideTipData tip = new GuideTipData();
                tip.tarPos = tip.ToUIPos(itemUI.transform.position);
                tip.hollowedArea = new Vector2(220, 270);
                tip.finger = true;
                tip.fingerPos = tip.ToUIPos(itemUI.transform.position) + new Vector2(30, -50);
                tip.fingerDir = FingerDir.norLeft;
                GuideManager.Instance.ShowGuide(GuideId.stepFour_40004, tip);
                Debug.LogWarning("OnClickTaskBtn  " + int.Parse(cfg.Per));
            });
        }

        /// <summary>
        /// Highlights the confirm object 0.1 s after fetching it, again without a mask, as step
        /// 40005.
        /// </summary>
        void OnClickBathtub()
        {
            Debug.LogWarning("OnClickBathtub");
            GuideManager.Instance.HideFinger();
            GuideManager.Instance.ResetHollow();
            GameObject itemUI = ContextBase<RenovationContext>.Instance.GetView<RenovationView>().GetConfirmGo();
            vp_Timer.In(0.1f, delegate
            {
                GuideTipData tip = new GuideTipData();
                tip.tarPos = tip.ToUIPos(itemUI.transform.position);
                tip.hollowedArea = new Vector2(135, 135);
                tip.showMask = false;
                tip.finger = true;
                tip.fingerPos = tip.ToUIPos(itemUI.transform.position);
                tip.fingerDir = FingerDir.down;
                GuideManager.Instance.ShowGuide(GuideId.stepFour_40005, tip);
            });
        }

        /// <summary>
        /// Uses fixed UI coordinates rather than a transform: a 710 by 300 hole centred at (0,
        /// 150), with the finger 20 units lower at (0, 130). It is shown at once with no delay.
        /// </summary>
        void OnClickConfirmGo()
        {
            Debug.LogWarning("OnClickConfirmGo");
            GuideTipData tip = new GuideTipData();
            tip.tarPos = new Vector2(0, 150);
            tip.hollowedArea = new Vector2(710, 300);
            tip.finger = true;
            tip.fingerPos = new Vector2(0, 130);
            tip.fingerDir = FingerDir.down;
            GuideManager.Instance.ShowGuide(GuideId.stepFour_40006, tip);
        }

        /// <summary>
        /// Waits 0.5 s before reading the exit object's position for step 40007, shown without a
        /// mask.
        /// </summary>
        void OnClcikTaskExit()
        {
            GuideManager.Instance.HideFinger();
            GuideManager.Instance.ClearBackGuide();
            GameObject itemUI = ContextBase<RenovationContext>.Instance.GetView<RenovationView>().GetExitGo();
            vp_Timer.In(0.5f, delegate
            {
                Debug.LogWarning("OnClcikTaskExit");
                GuideTipData tip = new GuideTipData();
                tip.tarPos = tip.ToUIPos(itemUI.transform.position);
                tip.hollowedArea = new Vector2(280, 100);
                tip.showMask = false;
                tip.finger = true;
                tip.fingerPos = tip.ToUIPos(itemUI.transform.position);
                tip.fingerDir = FingerDir.down;
                GuideManager.Instance.ShowGuide(GuideId.stepFour_40007, tip);
            });
        }

        /// <summary>
        /// Shows no tip and only clears the current one. The guide stays idle until main-menu
        /// button 4 is pressed again, which dispatches 40008 because isEnterExhibition is already
        /// set.
        /// </summary>
        void OnClickTaskComplete()
        {
            Debug.LogWarning("OnClickTaskComplete");
            GuideManager.Instance.HideFinger();
            GuideManager.Instance.ClearBackGuide();
        }

        /// <summary>
        /// Masks input for 0.5 s, then reuses the 40002 hole on exhibition 1001 but puts the finger
        /// on its receive button.
        /// </summary>
        void OnClickExhibition()
        {
            Debug.LogWarning("OnClickExhibition");
            UIManager.Instance.ShowMask();
            vp_Timer.In(0.5f, delegate {
                UIManager.Instance.HideMask();
                ExhibitionView.Exhibition item = ContextBase<ExhibitionContext>.Instance.GetView<ExhibitionView>().GetExhibitionItem(1001);
                GuideTipData tip = new GuideTipData();
                tip.tarPos = tip.ToUIPos(item.obj.transform.position);
                tip.hollowedArea = new Vector2(710, 120);
                tip.finger = true;
                tip.fingerPos = tip.ToUIPos(item.receiveBtn.transform.position);
                tip.fingerDir = FingerDir.down;
                GuideManager.Instance.ShowGuide(GuideId.stepFour_40008, tip);
            });
        }

        /// <summary>
        /// isClickExhibitionOne is set inside the delay, after the tip exists, so a click during
        /// the 0.1 s mask cannot advance to 40010 early.
        /// </summary>
        void OnShowExhibitionOne()
        {
            Debug.LogWarning("OnShowExhibitionOne");
            UIManager.Instance.ShowMask();
            vp_Timer.In(0.1f, delegate {
                UIManager.Instance.HideMask();
                ExhibitionView.Exhibition item = ContextBase<ExhibitionContext>.Instance.GetView<ExhibitionView>().GetExhibitionItem(1001);
                GuideTipData tip = new GuideTipData();
                tip.tarPos = tip.ToUIPos(item.obj.transform.position);
                tip.hollowedArea = new Vector2(710, 120);
                tip.finger = true;
                tip.fingerPos = tip.ToUIPos(item.obj.transform.position);
                tip.fingerDir = FingerDir.down;
                GuideManager.Instance.ShowGuide(GuideId.stepFour_40009, tip);
                isClickExhibitionOne = true;
            });
        }

        /// <summary>
        /// The only tip here with clickable set. isOver is armed after it is shown, so the click
        /// that follows ends the guide.
        /// </summary>
        void OnShowExhibitionTwo()
        {
            Debug.LogWarning("OnShowExhibitionTwo");
            UIManager.Instance.ShowMask();
            vp_Timer.In(0.1f, delegate {
                UIManager.Instance.HideMask();
                PointerClickListener rewardBtn = ContextBase<ExhibitionContext>.Instance.GetView<ExhibitionView>().rewardBtn;
                GuideTipData tip = new GuideTipData();
                tip.tarPos = tip.ToUIPos(rewardBtn.transform.position);
                tip.hollowedArea = new Vector2(710, 100);
                tip.clickable = true;
                tip.finger = true;
                tip.fingerPos = tip.ToUIPos(rewardBtn.transform.position);
                tip.fingerDir = FingerDir.down;
                GuideManager.Instance.ShowGuide(GuideId.stepFour_40010, tip);
                isOver = true;
            });
        }
    }
}
