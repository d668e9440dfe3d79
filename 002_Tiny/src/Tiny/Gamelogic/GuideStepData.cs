/*
 * Runs a fixed tutorial sequence whose steps are numbered 20001 to 20009. GuideStepEvent is the
 * single entry point: once GuideManager.CanGuide accepts a step, it records the step in curStep
 * and builds a GuideTipData with target position, cut-out size, finger and tap callbacks, then
 * passes it to GuideManager.ShowGuide. Some steps chain forward from their own tap or mask
 * callbacks (20001 to 20002 to 20003, and 20006 to 20007); other callers start the rest. The three
 * coroutine steps run on AppController, and two of them keep moving the finger until curStep
 * changes.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Battle;
using Tiny.Utility;
using System.Collections;

namespace Tiny.Gamelogic
{
    public class GuideStepData
    {
        /// <summary>
        /// Step last accepted by GuideStepEvent. The tracking loops in the two tenant-pointing
        /// coroutines stop as soon as it holds a different value.
        /// </summary>
        private int curStep;//当前引导进行的步骤
        //步骤执行
        public void GuideStepEvent(int step)
        {
            // A rejected step returns before curStep is touched, so any running tracking loop
            // keeps following its tenant.
            if (!Singleton<GuideManager>.Instance.CanGuide(step))
            {
                return;
            }
            curStep = step;
            // Coroutine steps are started on AppController because this class has no base type and
            // cannot start coroutines itself. Unknown ids reach default, where nothing happens
            // beyond the curStep update above.
            switch (step)
            {
                case 20001:
                    StepTwoStart();
                    break;
                case 20002:
                    StepTwoRentEvent();
                    break;
                case 20003:
                    AppController.Instance.StartCoroutine(StepTwoClickTenantEvent());
                    break;
                case 20004:
                    StepTwoToDoServiceEvent();
                    break;
                case 20005:
                    StepTwoGotoServiceEvent();
                    break;
                case 20006:
                    AppController.Instance.StartCoroutine(StepTwoServicingEvent());
                    break;
                case 20007:
                    AppController.Instance.StartCoroutine(StepTwoClickTenantOverEvent());
                    break;
                case 20008:
                    StepTwoToOverServiceEvent();
                    break;
                case 20009:
                    StepTwoChangeToHelper();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 引导2
        /// 从租户出现引导开始
        /// </summary>
        private void StepTwoStart()
        {
            // Marks the guide as active. This class clears the flag again in StepTwoChangeToHelper
            // at step 20009.
            GuideManager.Instance.guiding = true;
            GuideTipData data = new GuideTipData();
            // No target or finger is set, so the player moves past this step by tapping the mask,
            // which re-enters GuideStepEvent with 20002.
            data.maskAction = () =>
            {
                GuideStepEvent(20002);
            };
            GuideManager.Instance.ShowGuide(20001, data);
        }

        /// <summary>
        /// 引导3
        /// 租房提示
        /// </summary>
        private void StepTwoRentEvent()
        {
            GuideTipData data = new GuideTipData();
            Transform tran = MainCityContext.Instance.GetView<MainCityView>().vitality.transform;
            // Targets the vitality view's Icon child, converted to UI space and raised 15 units.
            // The finger sits another 40 units above and points down: an icon at (100, 500) gives
            // target (100, 515) and finger (100, 555).
            data.tarPos = data.ToUIPos(tran.Find("Icon").position) +
                new Vector2(0, 15f);
            data.hollowedArea = new Vector2(140f, 180f);
            data.finger = true;
            data.fingerPos = data.tarPos + new Vector2(0, 40f);
            data.fingerDir = FingerDir.down;
            data.clickable = true;
            // Tapping the cut-out performs the real rent click. It then tears the overlay down and
            // installs a new mask action for the next tap.
            data.clickAction = () =>
            {
                AudioManager.Instance.PlayEffect("ui_click");
                tran.GetComponent<Tiny.Gamelogic.VitalityView>().ClickRent();
                GuideManager.Instance.ClearBackGuide();
                GuideManager.Instance.HideFinger();
                GuideManager.Instance.SwitchGuideView(false);
                // With the cut-out collapsed to zero, the next step is reached through the
                // replaced mask action rather than through another target tap.
                GuideManager.Instance.ResetHollow(Vector2.zero, Vector2.zero);
                GuideManager.Instance.ResetMaskAction(() =>
                {
                    // Closes TenantRecruitView before step 20003 starts pointing at a tenant on
                    // the map.
                    ContextBase<TenantRecruitContext>.Instance.CloseView<TenantRecruitView>(true);
                    GuideStepEvent(20003);
                });
            };
            GuideManager.Instance.ShowGuide(20002, data);
        }

        /// <summary>
        /// 引导4
        /// 点击租客提示
        /// </summary>
        private IEnumerator StepTwoClickTenantEvent()
        {
            GuideTipData data = new GuideTipData();
            data.hollowedArea = new Vector2(120f, 230f);
            data.finger = true;
            data.fingerDir = FingerDir.down;
            // Waits one frame at a time until at least one tenant exists, because the finger needs
            // tenantList[0].
            while (BattleManager.Instance.tenantList.Count == 0)
            {
                yield return null;
            }
            //小手指向第一个客人
            Tenant2D tenant = BattleManager.Instance.tenantList[0];
            RectTransform hudTran = MapContext.Instance.GetView<MapView>().GetTenantHud(tenant);
            // Uses the HUD's anchoredPosition directly, with the target 40 units below and the
            // finger 30 above: a HUD at (200, 300) gives target (200, 260) and finger (200, 330).
            data.tarPos = hudTran.anchoredPosition - new Vector2(0, 40f);
            data.fingerPos = hudTran.anchoredPosition + new Vector2(0, 30f);
            data.clickable = true;
            // The tap opens the tenant's demand through both TenantDataManager2 and GuideManager.
            // The tap does not advance the step, so the loop below ends only when GuideStepEvent
            // accepts a different step.
            data.clickAction = () =>
            {
                AudioManager.Instance.PlayEffect("ui_click");
                Singleton<TenantDataManager2>.Instance.OpenTenantDemand(tenant.tenantData.eId);//打开租客需求
                GuideManager.Instance.OpenTenantDemand(tenant);
            };
            GuideManager.Instance.ShowGuide(20003, data);

            // Re-reads the HUD every frame because the tenant can move, and pushes the fresh
            // positions with ResetTarget until curStep leaves 20003.
            while (this.curStep == 20003)
            {
                hudTran = MapContext.Instance.GetView<MapView>().GetTenantHud(tenant);
                data.tarPos = hudTran.anchoredPosition - new Vector2(0, 40f);
                data.fingerPos = hudTran.anchoredPosition + new Vector2(0, 30f);
                GuideManager.Instance.ResetTarget(data.tarPos, data.fingerPos);
                yield return null;
            }
        }

        /// <summary>
        /// 引导5
        /// 点击前往服务提示
        /// </summary>
        private void StepTwoToDoServiceEvent()
        {
            GuideTipData data = new GuideTipData();
            // With showMask false and no click action, this step only shows a finger beside the
            // demand view's current Go button.
            data.showMask = false;
            Transform tran = ContextBase<TenantDemandContext>.Instance.GetView<TenantDemandView>().GetCurrentGoDemandButton();
            data.tarPos = data.ToUIPos(tran.position);
            data.hollowedArea = new Vector2(300, 200);
            data.finger = true;
            // The finger sits 50 units right of and 20 below the button, pointing norLeft.
            data.fingerPos = data.tarPos + new Vector2(50, -20);
            data.fingerDir = FingerDir.norLeft;
            GuideManager.Instance.ShowGuide(20004, data);
        }

        /// <summary>
        /// 引导6
        /// 进入服务列表提示
        /// </summary>
        private void StepTwoGotoServiceEvent()
        {
            GuideTipData data = new GuideTipData();
            // Finds the service list by object name and hierarchy path and targets the first child
            // under Building. Find only succeeds while the scene matches this path exactly.
            GameObject go = GameObject.Find("ServiceContext");
            Transform serviceItem = go.transform.Find("ServiceView(Clone)/ScrollView/Mask/Content/Building").GetChild(0);
            data.tarPos = data.ToUIPos(serviceItem.position) - new Vector2(0, 80);
            data.hollowedArea = new Vector2(720, 180);
            data.clickable = true;
            // The tap forwards the chosen service item through guideServiceSignal and then hides
            // the overlay. Step 20006 is announced later through GuideStartServiceEvent.
            data.clickAction = () =>
            {
                GuideSignal.guideServiceSignal.Dispatch(serviceItem);
                GuideManager.Instance.ResetHollow();
                GuideManager.Instance.HideFinger();
                GuideManager.Instance.ClearBackGuide();
                GuideManager.Instance.SwitchGuideView(false);
            };
            data.finger = true;
            data.fingerPos = data.tarPos + new Vector2(150, -50);
            data.fingerDir = FingerDir.norLeft;
            GuideManager.Instance.ShowGuide(20005, data);
        }

        /// <summary>
        /// Announces step 20006 on guideStepSignal instead of calling GuideStepEvent directly, so
        /// the step reaches whatever listeners that signal has.
        /// </summary>
        public void GuideStartServiceEvent()
        {
            GuideSignal.guideStepSignal.Dispatch(20006);
        }

        /// <summary>
        /// 引导7
        /// 服务中点击
        /// </summary>
        private IEnumerator StepTwoServicingEvent()
        {
            // Waits the guide's service time plus half a second before showing the overlay again.
            // For example, 3 s of service gives a 3.5 s delay.
            float waitTime = CountDown.Instance.GetServiceTimeByGuide();
            yield return new WaitForSeconds(waitTime + 0.5f);
            GuideManager.Instance.SwitchGuideView(true);
            GuideTipData data = new GuideTipData();
            GameObject go = GameObject.Find("ServiceContext");
            Transform help = go.transform.Find("ServiceView(Clone)/Top");
            // The target is 180 units left of and 300 below the Top node, with a 680 by 400
            // cut-out. The finger sits 230 units right of and 100 below the target.
            data.tarPos = data.ToUIPos(help.position) - new Vector2(180, 300);
            data.hollowedArea = new Vector2(680, 400);
            data.finger = true;
            data.fingerPos = data.tarPos + new Vector2(230, -100);
            data.fingerDir = FingerDir.norLeft;
            data.clickable = true;
            // The tap closes the service view and chains straight to step 20007.
            data.clickAction = () =>
            {
                BattleServerSignal.CloseServiceViewSignal.Dispatch();
                GuideStepEvent(20007);
            };
            GuideManager.Instance.ShowGuide(20006, data);
        }

        /// <summary>
        /// 引导8
        /// 服务出来后点击租客
        /// </summary>
        private IEnumerator StepTwoClickTenantOverEvent()
        {
            GuideTipData data = new GuideTipData();
            data.hollowedArea = new Vector2(120f, 230f);
            data.finger = true;
            data.fingerDir = FingerDir.down;
            // Unlike step 20003, this step does not wait, so tenantList must already hold a tenant
            // when step 20007 starts.
            Tenant2D tenant = BattleManager.Instance.tenantList[0];
            RectTransform hudTran = MapContext.Instance.GetView<MapView>().GetTenantHud(tenant);
            data.tarPos = hudTran.anchoredPosition - new Vector2(0, 40f);
            data.fingerPos = hudTran.anchoredPosition + new Vector2(0, 30f);
            data.clickable = true;
            data.clickAction = () =>
            {
                AudioManager.Instance.PlayEffect("ui_click");
                Singleton<TenantDataManager2>.Instance.OpenTenantDemand(tenant.tenantData.eId);//打开租客需求
                GuideManager.Instance.OpenTenantDemand(tenant);
            };
            GuideManager.Instance.ShowGuide(20007, data);

            // Uses the same per-frame tracking as step 20003, ending once curStep leaves 20007.
            while (this.curStep == 20007)
            {
                hudTran = MapContext.Instance.GetView<MapView>().GetTenantHud(tenant);
                data.tarPos = hudTran.anchoredPosition - new Vector2(0, 40f);
                data.fingerPos = hudTran.anchoredPosition + new Vector2(0, 30f);
                GuideManager.Instance.ResetTarget(data.tarPos, data.fingerPos);
                yield return null;
            }
        }

        /// <summary>
        /// 引导9
        /// 点击离开服务提示
        /// </summary>
        private void StepTwoToOverServiceEvent()
        {
            GuideTipData data = new GuideTipData();
            // Uses the same layout as step 20004, pointing at whatever Go button the demand view
            // reports as current.
            data.showMask = false;
            Transform tran = ContextBase<TenantDemandContext>.Instance.GetView<TenantDemandView>().GetCurrentGoDemandButton();
            data.tarPos = data.ToUIPos(tran.position);
            data.hollowedArea = new Vector2(300, 200);
            data.finger = true;
            data.fingerPos = data.tarPos + new Vector2(50, -20);
            data.fingerDir = FingerDir.norLeft;
            GuideManager.Instance.ShowGuide(20008, data);
        }

        /// <summary>
        /// 引导10
        /// 进入一键服务提示
        /// </summary>
        private void StepTwoChangeToHelper()
        {
            // guiding is cleared before the last tip is shown, so the guide already counts as
            // inactive while this tip is on screen.
            GuideManager.Instance.guiding = false;
            GuideTipData data = new GuideTipData();
            // Tapping the mask switches the guide off, hides its view and opens HelperContext,
            // revealing the helper button.
            data.maskAction = () =>
            {
                GuideManager.Instance.SwitchGuide(false);
                GuideManager.Instance.SwitchGuideView(false);
                MonoSingleton<UIManager>.Instance.Open<HelperContext>().GetView<HelperView>().Reveal(true);//显示一键服务按钮
            };
            GuideManager.Instance.ShowGuide(20009, data);
        }


    }
}
