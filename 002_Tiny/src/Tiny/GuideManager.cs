/*
 * The tutorial: owns the guide state machine, routes the intro steps (guideStepSignal 20001-20009)
 * to GuideStepData, and shows each step on the guide view: dialog, finger, a mask with a
 * highlighted hole that may take the tap, and a tap on the mask. Also the helper bar's finger and
 * the helper rewards already claimed. Progress (intro done, claimed helper rewards) is kept per
 * player in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Tiny.Asset;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Fsm;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class GuideManager : Singleton<GuideManager>
    {
        /// <summary>
        /// Written by the guide states when they are entered; Guide_3 sets Guide_3 here.
        /// </summary>
        public GuideState guideState;

        /// <summary>
        /// 是否正在新手引导中
        /// </summary>
        public bool guiding;

        /// <summary>
        /// 已领取奖励的小助手ID (HelperConfig)
        /// </summary>
        public List<int> rewardedList = new List<int>();

        /// <summary>
        /// Makes the GuideMask, GuideClickArea and HelperFinger objects that this manager keeps.
        /// </summary>
        public ResourceLoader resourceLoader = new ResourceLoader();

        /// <summary>
        /// The intro runs from this step to introLastStep. OnGuideStep forwards only steps in this
        /// range. CanGuide lets this step start even while guiding is false.
        /// </summary>
        private const int introFirstStep = GuideId.stepTwo_20001;
        private const int introLastStep = GuideId.stepTwo_20009;

        /// <summary>
        /// guideView, mask and clickArea are made together on the first GetGuideView call. Every
        /// method that touches mask or clickArea calls GetGuideView first; HideFinger, HideChat and
        /// HideMask check for null instead.
        /// </summary>
        private IFsm<GuideManager> fsm;
        private Dictionary<Type, FsmState<GuideManager>> stateDic = new Dictionary<Type, FsmState<GuideManager>>();
        private GuideStepData guideStepData = new GuideStepData();
        /// <summary>
        /// The step being shown. It is read by both tap handlers and by SwitchGuide, and
        /// SwitchGuide(false) clears it.
        /// </summary>
        private GuideTipData curTipData;
        private int curGuideId;
        private GuideView guideView;
        private GuideHighlightMask mask;
        private GameObject clickArea;
        private RectTransform helperFinger;

        /// <summary>
        /// Builds the FSM only once. Listeners are removed before they are added, so calling this
        /// again does not register them twice. The reward list is reloaded under a key built from
        /// the current PlayerId, so this must run after the player id is known.
        /// </summary>
        public void OnRegister()
        {
            if (fsm == null)
            {
                stateDic.Add(typeof(Guide_Null), new Guide_Null());
                stateDic.Add(typeof(Guide_3), new Guide_3());
                fsm = MonoSingleton<AppController>.Instance.fsmManager.CreateFsm("GuideManager", this,
                    new List<FsmState<GuideManager>>(stateDic.Values).ToArray());
                fsm.Start<Guide_Null>();
            }

            GuideSignal.guideStepSignal.RemoveListener(OnGuideStep);
            GuideSignal.guideStepSignal.AddListener(OnGuideStep);
            GuideSignal.guideStartServiceSignal.RemoveListener(guideStepData.GuideStartServiceEvent);
            GuideSignal.guideStartServiceSignal.AddListener(guideStepData.GuideStartServiceEvent);

            rewardedList.Clear();
            if (PlayerPrefs.HasKey(HelperKey))
            {
                rewardedList.AddRange(JsonConvert.DeserializeObject<List<int>>(PlayerPrefs.GetString(HelperKey)));
            }
        }

        public T GetState<T>() where T : FsmState<GuideManager>
        {
            // Only Guide_Null and Guide_3 are registered; asking for any other type throws
            // KeyNotFoundException from the dictionary.
            return (T)stateDic[typeof(T)];
        }

        /// <summary>
        /// 开始新手引导：没走完开场引导就播放开场剧情，走完了就显示小助手
        /// </summary>
        public IEnumerator StartGuideEvent()
        {
            if (IsIntroOver())
            {
                // 开场引导已走完：显示一键服务按钮（开场引导里由 20009 打开）
                MonoSingleton<UIManager>.Instance.Open<HelperContext>().GetView<HelperView>().Reveal(true);
                yield break;
            }

            // Waits one frame before starting the intro on the guide view.
            yield return null;
            GetGuideView().StarGame();
        }

        /// <summary>
        /// 引导步骤能否进行：开场引导没走完，且是第一步或正在引导中
        /// </summary>
        public bool CanGuide(int step)
        {
            // Example: step 20002 while guiding is false returns false, while 20001 passes. This
            // method never sets guiding itself.
            if (IsIntroOver() || (!guiding && step != introFirstStep))
            {
                return false;
            }

            // The intro is marked done when step 20009 is checked, before that step runs. From
            // then on, StartGuideEvent shows the helper and CanGuide refuses every step.
            if (step == introLastStep)
            {
                PlayerPrefs.SetInt(IntroKey, 1);
                PlayerPrefs.Save();
            }

            return true;
        }

        private void OnGuideStep(int step)
        {
            if (step >= introFirstStep && step <= introLastStep)
            {
                guideStepData.GuideStepEvent(step);
            }
        }

        /// <summary>
        /// 显示引导
        /// </summary>
        public void ShowGuide(int guideId, GuideTipData data)
        {
            Debug.Log("[GuideManager] 显示引导 " + guideId);
            // curGuideId is what OpenTenantDemand, SwitchServiceView and OverService compare
            // against to pick the next step.
            curGuideId = guideId;
            // The tip must be stored before SwitchGuide, which reads its clickable flag.
            curTipData = data;

            SwitchGuide(true);
            SwitchGuideView(true);
            GuideView view = GetGuideView();
            view.ShowWithStep(guideId);
            view.SetFinger(data.finger, data.fingerPos, data.fingerDir);

            // showMask overrides the mask activation done by SwitchGuide(true). ResetHollow then
            // recomputes the click area from the hollow size.
            mask.gameObject.SetActive(data.showMask);
            ResetHollow(data.tarPos, data.hollowedArea);
        }

        /// <summary>
        /// 引导层(遮罩)开关
        /// </summary>
        public void SwitchGuide(bool sw)
        {
            GetGuideView();
            mask.gameObject.SetActive(sw);
            // The click area is on only when the current tip takes taps. Switching off also drops
            // the tip, so later taps on the mask or hole do nothing.
            clickArea.SetActive(sw && curTipData != null && curTipData.clickable);
            if (!sw)
            {
                curTipData = null;
            }
        }

        /// <summary>
        /// 引导界面开关
        /// </summary>
        public void SwitchGuideView(bool sw)
        {
            GetGuideView();
            if (sw)
            {
                MonoSingleton<UIManager>.Instance.Open<GuideContext>().OpenView<GuideView>();
            }
            else
            {
                // Only the view is hidden; the mask and click area keep their current state.
                guideView.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 清除开场剧情背景
        /// </summary>
        public void ClearBackGuide()
        {
            GetGuideView().transform.Find("Back").gameObject.SetActive(false);
        }

        /// <summary>
        /// With the default zero size, the click area stays off even for a clickable tip.
        /// </summary>
        public void ResetHollow(Vector2 tarPos = default(Vector2), Vector2 hollowedArea = default(Vector2))
        {
            GetGuideView();
            mask.SetHollow(tarPos, hollowedArea);
            mask.RefreshView();
            RectTransform area = clickArea.GetComponent<RectTransform>();
            area.anchoredPosition = tarPos;
            area.sizeDelta = hollowedArea;
            clickArea.SetActive(curTipData != null && curTipData.clickable && hollowedArea != Vector2.zero);
        }

        /// <summary>
        /// Creates an empty tip if none is set. It also turns off taps on the hole, so only the
        /// mask's action remains; OnClickMask runs that action once.
        /// </summary>
        public void ResetMaskAction(Action action)
        {
            if (curTipData == null)
            {
                curTipData = new GuideTipData();
            }

            curTipData.maskAction = action;
            curTipData.clickable = false;
            clickArea.SetActive(false);
        }

        /// <summary>
        /// 目标移动时跟随
        /// </summary>
        public void ResetTarget(Vector2 tarPos, Vector2 fingerPos)
        {
            GetGuideView().SetFingerPos(fingerPos);
            // Keeps the current hollow size and moves only its centre. The click area moves with
            // it, but its size is left unchanged.
            mask.SetHollow(tarPos, mask.hollowSize);
            clickArea.GetComponent<RectTransform>().anchoredPosition = tarPos;
        }

        public void HideFinger()
        {
            if (guideView != null)
            {
                guideView.SwitchFinger(false);
            }
        }

        public void HideChat()
        {
            if (guideView != null)
            {
                // The chat busts are hidden by scaling them to zero, not by deactivating them.
                guideView.transform.Find("BustL").localScale = Vector3.zero;
                guideView.transform.Find("BustR").localScale = Vector3.zero;
            }
        }

        public void HideMask()
        {
            if (mask != null)
            {
                mask.gameObject.SetActive(false);
                clickArea.SetActive(false);
            }
        }

        /// <summary>
        /// 引导中点开了租客需求：前往服务或离开
        /// </summary>
        public void OpenTenantDemand(Tenant2D tenant)
        {
            // Example: from step 20003 the next step is 20004; any other current step leads to
            // 20008.
            int next = curGuideId == GuideId.stepTwo_20003 ? GuideId.stepTwo_20004 : GuideId.stepTwo_20008;
            MonoSingleton<AppController>.Instance.StartCoroutine(WaitTenantDemandView(next));
        }

        private IEnumerator WaitTenantDemandView(int next)
        {
            // Polls every frame, with no time limit, until the demand view has a go-demand button.
            // Only then does it dispatch the next step.
            while (ContextBase<TenantDemandContext>.Instance.GetView<TenantDemandView>().GetCurrentGoDemandButton() == null)
            {
                yield return null;
            }

            GuideSignal.guideStepSignal.Dispatch(next);
        }

        /// <summary>
        /// 引导中点了前往服务：等服务界面出来
        /// </summary>
        public void SwitchServiceView()
        {
            // Acts only while guiding is true and step 20004 is current; otherwise the call does
            // nothing.
            if (guiding && curGuideId == GuideId.stepTwo_20004)
            {
                MonoSingleton<AppController>.Instance.StartCoroutine(WaitServiceView());
            }
        }

        private IEnumerator WaitServiceView()
        {
            // Finds the service view by object name each frame and waits one more frame after it
            // appears before dispatching 20005.
            while (GameObject.Find("ServiceContext") == null)
            {
                yield return null;
            }

            yield return null;
            GuideSignal.guideStepSignal.Dispatch(GuideId.stepTwo_20005);
        }

        /// <summary>
        /// 引导中租客离开(完成需求)
        /// </summary>
        public void OverService()
        {
            if (guiding && curGuideId == GuideId.stepTwo_20008)
            {
                // Dispatching 20009 leads, through the step's CanGuide check, to the intro being
                // marked done.
                GuideSignal.guideStepSignal.Dispatch(introLastStep);
            }
        }

        /// <summary>
        /// 小助手的手指
        /// </summary>
        public RectTransform GetHelperFinger(Vector2 pos, FingerDir dir, Transform parent = null)
        {
            // Reuses one finger instance and moves it under the given parent, or under the bottom
            // canvas if none is given, on every call.
            if (parent == null)
            {
                parent = MonoSingleton<UIManager>.Instance.bottomCanvas;
            }

            if (helperFinger == null)
            {
                helperFinger = resourceLoader.Instantiate("HelperFinger", parent, false).GetComponent<RectTransform>();
            }

            helperFinger.SetParent(parent, false);
            helperFinger.gameObject.SetActive(true);
            // Puts the finger last among its siblings, so it draws above them.
            helperFinger.SetAsLastSibling();
            helperFinger.anchoredPosition = pos;
            // Example: FingerDir.down turns the finger 116 degrees around z; any other direction
            // uses no rotation.
            helperFinger.localEulerAngles = dir == FingerDir.down ? new Vector3(0, 0, 116) : Vector3.zero;
            return helperFinger;
        }

        public void HideHelperFinger()
        {
            if (helperFinger != null)
            {
                helperFinger.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 领取小助手奖励
        /// </summary>
        public void GetHelperReward(int helperId)
        {
            // A helper id that is already claimed returns early, so no save happens and no signals
            // fire.
            if (rewardedList.Contains(helperId))
            {
                return;
            }

            rewardedList.Add(helperId);
            // Saves the whole list as JSON under the player's key; OnRegister reads it back.
            PlayerPrefs.SetString(HelperKey, JsonConvert.SerializeObject(rewardedList));
            PlayerPrefs.Save();
            HelperSignal.GetRewardSignal.Dispatch();
            HelperSignal.RefreshHelperSignal.Dispatch();
        }

        private GuideView GetGuideView()
        {
            if (guideView == null)
            {
                guideView = MonoSingleton<UIManager>.Instance.Open<GuideContext>().OpenView<GuideView>();

                // 遮罩与点击区在引导界面之下，引导界面隐藏时仍可点击遮罩
                Transform root = guideView.transform.parent;
                GameObject maskGo = resourceLoader.Instantiate("GuideMask", root, false);
                // With the view at index i, the mask takes index i and pushes the view to i+1. The
                // click area is then set to i+2, just after the view.
                maskGo.transform.SetSiblingIndex(guideView.transform.GetSiblingIndex());
                mask = maskGo.GetComponent<GuideHighlightMask>();
                // Black at 60% opacity.
                mask.color = new Color(0, 0, 0, 0.6f);
                mask.RefreshView();
                PointerClickListener.Get(maskGo).onClick = OnClickMask;

                clickArea = resourceLoader.Instantiate("GuideClickArea", root, false);
                clickArea.transform.SetSiblingIndex(guideView.transform.GetSiblingIndex() + 1);
                PointerClickListener.Get(clickArea).onClick = OnClickArea;
                clickArea.SetActive(false);
            }

            return guideView;
        }

        private void OnClickMask(GameObject go)
        {
            if (curTipData != null && curTipData.maskAction != null)
            {
                // maskAction is cleared before it is invoked, so each set action runs once; an
                // action that sets a new one through ResetMaskAction keeps the new one.
                Action action = curTipData.maskAction;
                curTipData.maskAction = null;
                action();
            }
        }

        private void OnClickArea(GameObject go)
        {
            if (curTipData != null && curTipData.clickable && curTipData.clickAction != null)
            {
                // clickAction is not cleared, so it runs on every tap while the tip is clickable.
                curTipData.clickAction();
            }
        }

        private bool IsIntroOver()
        {
            // A missing key reads as 0, which means the intro is not over.
            return PlayerPrefs.GetInt(IntroKey, 0) == 1;
        }

        private string IntroKey
        {
            // Includes the player id, so each player's intro progress is stored separately.
            get { return "GuideIntroOver_" + Singleton<GameData>.Instance.PlayerId; }
        }

        private string HelperKey
        {
            get { return "GuideHelperRewarded_" + Singleton<GameData>.Instance.PlayerId; }
        }
    }
}
