/*
 * Drives a helper button that shows one hint at a time. When tapped, it opens a screen, claims a
 * reward or leads the player with a pointing finger. CheckTip runs the hint checks in a fixed
 * priority, and the first check that passes sets the text and the button's click handler. Game and
 * helper signals all lead to RefreshHelperSignal, whose handler reruns CheckTip. For tenant,
 * service and building hints, helpingType records which flow is being guided, so later signal
 * callbacks know whether to move the finger to the next button. A finger coroutine's timeout
 * resets it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;
using ProtoVO;

/// <summary>
/// 开局帮助视图
/// </summary>
namespace Tiny.Gamelogic
{
    public class HelperView : UnityGuiView<HelperModel>
    {
        /// <summary>
        /// 组件
        /// </summary>
        private Transform tran;
        private RectTransform norFrame;
        private RectTransform tipFrame;
        private Image icon;
        private RectTransform redPot;
        private Text tipText;
        /// <summary>
        /// Base width of the tip text from the prefab. DevelopTask compares preferredWidth against
        /// it to place the reward.
        /// </summary>
        private float tipTextWidth;
        private RectTransform rewardTran;
        private Text rewardText;
        private EventTriggerListenerPlus btn;

        /// <summary>
        /// 数据
        /// </summary>
        private Dictionary<int, HelperConfig> helperConfigDic;
        /// <summary>
        /// One config per HelperType sub-type, filled in Awake. If the table has several rows of
        /// the same sub-type, the last one enumerated wins.
        /// </summary>
        private HelperConfig defaultConfig;
        private HelperConfig developNodeConfig;
        private HelperConfig developStageConfig;
        private HelperConfig buildableConfig;
        private HelperConfig recruitConfig;
        private HelperConfig seeOffConfig;
        private HelperConfig serviceConfig;
        private Dictionary<int, TaskListConfig> taskConfigDic;

        #region 值
        private int playerLv; // 玩家等级
        private List<TenantDemand> tenantList; // 租客列表
        private List<int> developTaskList = new List<int>(); // 培养目标列表
        private List<DevelopData> developList; // 培养列表
        private List<int> developOverTaskList; // 达到目标的培养列表
        /// <summary>
        /// HelperConfig rows of DevelopTask type, keyed by their develop task id. DevelopTask looks
        /// up every task id here.
        /// </summary>
        private Dictionary<int, HelperConfig> helperLinkDevelopDic = new Dictionary<int, HelperConfig>(); // key是培养任务id
        private UnityEngine.Coroutine overCoroutine; // 完成租客协程
        private UnityEngine.Coroutine serviceCoroutine; // 有需求租客协程
        private float rentTime; // 租房开始时间
        /// <summary>
        /// Seconds the rent finger and the tenant HUD finger stay up.
        /// </summary>
        private float keepTime = 5; // 租房手指保持时间
        private bool renting; // 租房中
        /// <summary>
        /// Set by RevealOrHideSignal. While false, refreshes still rerun CheckTip but never call
        /// Reveal.
        /// </summary>
        private bool mainViewSwitch = true; // 主界面开关
        /// <summary>
        /// Which guided flow the finger is following. ClickTenantHubEvent,
        /// ServiceViewCallbackEvent, SelectServiceEvent and OpenBuildUnlockEvent act only when it
        /// matches their flow.
        /// </summary>
        public HelperType helpingType; // 当前正在引导的模块类型
        /// <summary>
        /// Demand config id the service finger points at. It is set in ServiceViewCallbackEvent and
        /// compared in SelectServiceEvent.
        /// </summary>
        private int serviceId; // 需求配置id
        #endregion

        #region 生命周期
        protected override void Awake()
        {
            base.Awake();
            //获得组件
            tran = transform;
            norFrame = tran.Find("NorFrame") as RectTransform;
            tipFrame = tran.Find("TipFrame") as RectTransform;
            icon = tran.Find("IconFrame/Image").GetComponent<Image>();
            redPot = tran.Find("RedPot") as RectTransform;
            tipText = tran.Find("TipText").GetComponent<Text>();
            tipTextWidth=tipText.rectTransform.sizeDelta.x;
            rewardTran = tran.Find("Reward") as RectTransform;
            rewardText = tran.Find("Reward/Text").GetComponent<Text>();
            btn = EventTriggerListenerPlus.Get(tran);

            // 获得数据
            helperConfigDic = ConfigManager.Instance.GetDatas<HelperConfig>();
            taskConfigDic = ConfigManager.Instance.GetDatas<TaskListConfig>();
            // 提示配置
            foreach (HelperConfig data in helperConfigDic.Values)
            {
                // SubType is read as a HelperType. DevelopTask rows go into the keyed dictionary,
                // where Add throws on a repeated develop task id.
                switch ((HelperType)data.SubType)
                {
                    case HelperType.Default:
                        defaultConfig = data;
                        break;
                    case HelperType.DevelopNode:
                        developNodeConfig = data;
                        break;
                    case HelperType.DevelopStage:
                        developStageConfig = data;
                        break;
                    case HelperType.Buildable:
                        buildableConfig = data;
                        break;
                    case HelperType.Recruit:
                        recruitConfig = data;
                        break;
                    case HelperType.SeeOff:
                        seeOffConfig = data;
                        break;
                    case HelperType.Service:
                        serviceConfig = data;
                        break;
                    case HelperType.DevelopTask:
                        helperLinkDevelopDic.Add(data.DevelopTask, data);
                        break;
                    default:
                        break;
                }
            }
            // 主数据
            tenantList = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerTenantDatas();
            developList = MonoEngine.MonoSingleton<BattleModel>.Instance.GetDevelopDataList();
            developOverTaskList = new List<int>();

            // 信号监听
            HelperSignal.RefreshHelperSignal.AddListener(RefreshHelperEvent);
            HelperSignal.ClickTenantHubSignal.AddListener(ClickTenantHubEvent);
            HelperSignal.ServiceViewCallbackSignal.AddListener(ServiceViewCallbackEvent);
            HelperSignal.SelectServiceSignal.AddListener(SelectServiceEvent);
            HelperSignal.OpenBuildUnlockSignal.AddListener(OpenBuildUnlockEvent);
            HelperSignal.RevealOrHideSignal.AddListener(RevealOrHideEvent);
            HelperSignal.GetRewardSignal.AddListener(GetRewardCallbackEvent);
            // 玩家信号监听
            Singleton<SignalManager>.Instance.playerPropertyUpdate.AddListener(OnPlayerPropertyUpdate);
            Singleton<SignalManager>.Instance.VitalityUpdate.AddListener(OnVitalityUpdate);
            // 战斗信号监听
            Tiny.Battle.BattleServerSignal.onBuildUnLock.AddListener(BuildingEvent);
            HelperSignal.RentOvreSignal.AddListener(RentEvent);
            // CloseTenantViewSignal is not subscribed here. Each finger flow subscribes it on
            // demand, removing it first so the handler is never registered twice.
            Tiny.Battle.BattleServerSignal.onCompleteWithRemoveTenant.AddListener(OverServiceEvent);

            // 初始检查
            CheckTip();
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            HelperSignal.RefreshHelperSignal.RemoveListener(RefreshHelperEvent);
            HelperSignal.ClickTenantHubSignal.RemoveListener(ClickTenantHubEvent);
            HelperSignal.ServiceViewCallbackSignal.RemoveListener(ServiceViewCallbackEvent);
            HelperSignal.SelectServiceSignal.RemoveListener(SelectServiceEvent);
            HelperSignal.OpenBuildUnlockSignal.RemoveListener(OpenBuildUnlockEvent);
            HelperSignal.RevealOrHideSignal.RemoveListener(RevealOrHideEvent);
            HelperSignal.GetRewardSignal.RemoveListener(GetRewardCallbackEvent);

            Singleton<SignalManager>.Instance.playerPropertyUpdate.RemoveListener(OnPlayerPropertyUpdate);
            Singleton<SignalManager>.Instance.VitalityUpdate.RemoveListener(OnVitalityUpdate);

            Tiny.Battle.BattleServerSignal.onBuildUnLock.RemoveListener(BuildingEvent);
            HelperSignal.RentOvreSignal.RemoveListener(RentEvent);
            Tiny.Battle.BattleServerSignal.onCompleteWithRemoveTenant.RemoveListener(OverServiceEvent);
            // Also drops CloseFingerEvent, which a finger flow may have added after Awake.
            HelperSignal.CloseTenantViewSignal.RemoveListener(CloseFingerEvent);
        }

        /// <summary>
        /// 逐帧更新
        /// </summary>
        protected override void Update()
        {
            base.Update();
            // While renting, RentTip is checked every frame until keepTime has passed.
            if (renting) { RentTip(); }
        }
        #endregion

        #region 功能方法
        /// <summary>
        /// 目标信号回调
        /// </summary>
        private void RefreshHelperEvent()
        {
            // Reveal happens only while mainViewSwitch is on, but the hint is recomputed either
            // way.
            if (mainViewSwitch) { Reveal(true); }
            CheckTip();
        }

        /// <summary>
        /// 检查引导
        /// </summary>
        public void CheckTip()
        {
            // 玩家等级
            playerLv = GameData.Instance.playerInfo.level;
            // 清除点击事件，下方再决定
            btn.onClick = null;
            // 初始化界面
            norFrame.localScale = Vector3.one;
            // Resets the layout to the plain frame with the red dot. Each check below may
            // overwrite the text and handler, and the first check that passes returns.
            tipFrame.localScale = Vector3.zero;
            redPot.localScale = Vector3.one;
            rewardTran.localScale = Vector3.zero;
            tipText.color = Color.white;

            // 培养节点
            if (DevelopNodeTip())
            {
                // Priority order is develop node, develop stage, buildable, recruit, see-off and
                // service, then develop task and finally default. A passing check hides every
                // later one.
                tipText.text = developNodeConfig.Dec;
                // The node and stage hints share the same handler, which opens learning and the
                // DevelopView.
                btn.onClick = (a, b) =>
                {
                    AudioManager.Instance.PlayEffect("ui_click");
                    DevelopDataManager.Instance.OpenLearning();
                    UIFrame.ContextBase<DevelopContext>.Instance.OpenView<DevelopView>();
                };
                return;
            }
            // 培养阶段
            if (DevelopStageTip())
            {
                tipText.text = developStageConfig.Dec;
                btn.onClick = (a, b) =>
                {
                    AudioManager.Instance.PlayEffect("ui_click");
                    DevelopDataManager.Instance.OpenLearning();
                    UIFrame.ContextBase<DevelopContext>.Instance.OpenView<DevelopView>();
                };
                return;
            }
            // 有可建造
            if (BuildableTip())
            {
                tipText.text = buildableConfig.Dec;
                btn.onClick = (a, b) =>
                {
                    AudioManager.Instance.PlayEffect("ui_click");
                    // Setting helpingType here lets OpenBuildUnlockEvent place the finger when
                    // this house's unlock popup opens.
                    helpingType = HelperType.Buildable;
                    // Uses the house that BuildableTip stored in HelperData.house during this
                    // CheckTip.
                    MonoEngine.MonoSingleton<BattleManager>.Instance.CameraMoveToBuild(HelperData.house.buildData.typeId);
                    MonoEngine.MonoSingleton<BattleManager>.Instance.ShowTipToUnLockBuild(HelperData.house.buildData.typeId);
                };
                return;
            }
            // 可招租
            if (RecruitTip())
            {
                tipText.text = recruitConfig.Dec;
                btn.onClick = (a, b) =>
                {
                    AudioManager.Instance.PlayEffect("ui_click");
                    // Starts the rent finger. Update then calls RentTip, which hides the finger
                    // once keepTime has passed.
                    rentTime = Time.time;
                    Singleton<SignalManager>.Instance.ShowVitalityViewFinger.Dispatch(true);
                    renting = true;
                };
                return;
            }
            // 有租客完成
            if (SeeOffTip())
            {
                tipText.text = seeOffConfig.Dec;
                btn.onClick = (a, b) =>
                {
                    AudioManager.Instance.PlayEffect("ui_click");
                    // A tap restarts the finger coroutine instead of running two at once. The
                    // service handler below does the same.
                    if (overCoroutine != null)
                    {
                        StopCoroutine(overCoroutine);
                    }
                    // Targets the tenant that SeeOffTip stored in HelperData.overServiceTenantId.
                    overCoroutine = StartCoroutine(TenantHubTip(HelperType.SeeOff, HelperData.overServiceTenantId));
                };
                return;
            }
            // 有租客需求
            if (ServiceTip())
            {
                tipText.text = serviceConfig.Dec;
                btn.onClick = (a, b) =>
                {
                    AudioManager.Instance.PlayEffect("ui_click");
                    if (serviceCoroutine != null)
                    {
                        StopCoroutine(serviceCoroutine);
                    }
                    serviceCoroutine = StartCoroutine(TenantHubTip(HelperType.Service, HelperData.RedPotTenantId));
                };
                return;
            }
            // 默认
            redPot.localScale = Vector3.zero;
            rewardTran.localScale = Vector3.one;
            // If DevelopTask finds nothing it calls Hide. DefaultTip then reveals the button again
            // when the level is in range and mainViewSwitch is on.
            if (DevelopTask()) return;
            DefaultTip();
        }

        #region 引导检查
        /// <summary>
        /// 可升级技能
        /// </summary>
        /// <returns></returns>
        private bool DevelopNodeTip()
        {
            // Level bounds are inclusive: with lvMin 3 and lvMax 10, levels 3 to 10 pass and 11
            // fails. Every check uses this pattern with its own config.
            if (playerLv < developNodeConfig.lvMin || playerLv > developNodeConfig.lvMax) return false;
            if (DevelopDataManager.Instance.HasRedPointByNode()) return true;
            return false;
        }

        /// <summary>
        /// 可解锁技能系
        /// </summary>
        /// <returns></returns>
        private bool DevelopStageTip()
        {
            if (playerLv < developStageConfig.lvMin || playerLv > developStageConfig.lvMax) return false;
            if (DevelopDataManager.Instance.HasRedPointByStage()) return true;
            return false;
        }

        /// <summary>
        /// 可建造
        /// </summary>
        /// <returns></returns>
        private bool BuildableTip()
        {
            if (playerLv < buildableConfig.lvMin || playerLv > buildableConfig.lvMax) return false;
            // 找可解锁
            List<House2D> howeList = MonoEngine.MonoSingleton<BattleManager>.Instance.SetNextUnLockHouse();
            // Cleared first so a house from an earlier check is not reused. The first house in
            // SetNextUnLockHouse's list that IsBuildToCreat accepts is kept.
            HelperData.house = null;
            foreach (House2D house in howeList)
            {
                if (MonoEngine.MonoSingleton<BattleModel>.Instance.IsBuildToCreat(house.buildData.cfgData))
                {
                    HelperData.house = house;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 可招租
        /// </summary>
        /// <returns></returns>
        private bool RecruitTip()
        {
            if (playerLv < recruitConfig.lvMin || playerLv > recruitConfig.lvMax) return false;
            // Recruiting is hinted only when there are no current tenants and vitality is
            // positive.
            if (MonoEngine.MonoSingleton<BattleModel>.Instance.CountCurTenantsNum() > 0) return false;
            if (GameData.Instance.Vitality <= 0) return false;
            tipText.text = recruitConfig.Dec;
            return true;
        }

        /// <summary>
        /// 可送别租客
        /// </summary>
        /// <returns></returns>
        private bool SeeOffTip()
        {
            if (playerLv < seeOffConfig.lvMin || playerLv > seeOffConfig.lvMax) return false;
            int tenantId = 0;
            // A tenant qualifies only if every demand has state 2; any demand in another state
            // zeroes tenantId. With tenant A at states (2, 0) and tenant B at (2, 2), A is dropped
            // and B is chosen. A tenant with no demands qualifies, because the inner loop never
            // runs.
            foreach (TenantDemand tenant in tenantList)
            {
                tenantId = tenant.tenantId;
                // 找需求
                foreach (DemandDetail demand in tenant.demands)
                {
                    // 有未完成且未领取的
                    if (demand.state != 2)
                    {
                        tenantId = 0;
                        break;
                    }
                }
                // 找到第一个可以被完成的租客
                if (tenantId != 0) break;
            }
            // 0 means no tenant was found. The see-off click handler passes this id to
            // TenantHubTip.
            HelperData.overServiceTenantId = tenantId;
            if (tenantId != 0)
            {
                tipText.text = seeOffConfig.Dec;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 有租客需求
        /// </summary>
        /// <returns></returns>
        private bool ServiceTip()
        {
            if (playerLv < serviceConfig.lvMin || playerLv > serviceConfig.lvMax) return false;
            HelperData.RedPotTenantId = 0;
            // Picks the first red-dot tenant that CountDown does not report as being serviced.
            // RedPotTenantId stays 0 when all are busy or the list is empty.
            foreach (int id in HelperData.RedPotTenantList)
            {
                if (!Tiny.Utility.Singleton<CountDown>.Instance.ServicingTenant(id))
                {
                    HelperData.RedPotTenantId = id;
                    break;
                }
            }
            if (HelperData.RedPotTenantId != 0) return true;
            return false;
        }

        /// <summary>
        /// 有培养目标
        /// </summary>
        /// <returns></returns>
        private bool DevelopTask()
        {
            // 填充培养目标数据
            developTaskList.Clear();
            // Collects active develop tasks by type id, then the finished task ids from every
            // DevelopData.
            foreach (TaskData item in Singleton<TaskSysManager>.Instance.developTaskList)
            {
                developTaskList.Add(item.typeId);
            }
            developOverTaskList.Clear();
            foreach (DevelopData item in developList)
            {
                developOverTaskList.AddRange(item.finishTaskId);
            }
            // 删除已经完成的
            foreach (int id in Singleton<GuideManager>.Instance.rewardedList)
            {
                // rewardedList ids must be HelperConfig keys. Each one removes one occurrence of
                // its develop task id from both lists, since List.Remove drops only the first
                // match.
                HelperConfig config = helperConfigDic[id];
                developOverTaskList.Remove(config.DevelopTask);
                developTaskList.Remove(config.DevelopTask);
            }
            // With no active develop task left, the button is hidden.
            if (developTaskList.Count == 0)
            {
                Hide();
                return false;
            }
            // 寻找数据
            int id1 = 0;
            bool over = false;
            int priority = 9999;
            // 检查任务列表
            if (developOverTaskList.Count != 0)
            {
                // Finished tasks in level range take precedence, and the lowest Priority wins.
                // Ties keep the task seen first because the comparison is strict. A Priority of
                // 9999 or more is never picked, since priority starts at 9999.
                foreach (int id in developOverTaskList)
                {
                    // Every finished or active task id must have an entry in helperLinkDevelopDic,
                    // or the indexer throws.
                    HelperConfig data = helperLinkDevelopDic[id];
                    if (playerLv >= data.lvMin && playerLv <= data.lvMax)
                    {
                        over = true;
                        if (data.Priority < priority)
                        {
                            priority = data.Priority;
                            id1 = id;
                        }
                    }
                }
            }
            // The unfinished tasks are searched with the same rule only when no finished task is
            // in level range.
            if (!over)
            {
                // 检查未完成列表
                foreach (int id in developTaskList)
                {
                    HelperConfig data = helperLinkDevelopDic[id];
                    if (playerLv >= data.lvMin && playerLv <= data.lvMax)
                    {
                        if (data.Priority < priority)
                        {
                            priority = data.Priority;
                            id1 = id;
                        }
                    }
                }
            }
            // id1 stays 0 when no candidate is in level range, and the button is then hidden here.
            if (!helperLinkDevelopDic.ContainsKey(id1))
            {
                Hide();
                return false;
            }
            HelperConfig helperConfig = helperLinkDevelopDic[id1];
            // A finished task switches to the tip frame with black text, and a tap claims the
            // reward. Otherwise the plain frame with white text is used, and a tap jumps through
            // SkipID.
            norFrame.localScale = over ? Vector3.zero : Vector3.one;
            tipFrame.localScale = over ? Vector3.one : Vector3.zero;
            tipText.color = over ? Color.black : Color.white;
            rewardText.color = over ? Color.black : Color.white;
            // 文本
            var dec = taskConfigDic[id1].TaskTitle;
            // The title segment between the first two '#' characters is replaced by
            // progress/target. For "Build #n# rooms" with progress 3 and target 5, the text
            // becomes "Build 3/5 rooms". Without live TaskData, the target is also used as the
            // progress, giving 5/5.
            if (dec.Contains("#"))
            {
                var datas = dec.Split('#');
                dec = string.Empty;
                for (int i = 0; i < datas.Length; i++)
                {
                    if (i != 1)
                    {
                        dec += datas[i];
                    }
                    else
                    {
                        TaskData td = Singleton<TaskSysManager>.Instance.GetDevelopTaskDataByConfigId(helperConfig.DevelopTask);
                        dec += (td == null ? taskConfigDic[id1].TaskTargetData.ToString() : td.progressVal.ToString())
                               + "/" + taskConfigDic[id1].TaskTargetData;
                    }
                }
            }
            tipText.text = dec;
            //计算坐标
            var dis = tipText.preferredWidth - tipTextWidth;
            if (dis > 0)
            {
                rewardTran.anchoredPosition = new Vector2(tipText.rectTransform.anchoredPosition.x + dis + (dec.Contains(" ") ? 30 : 10),
                    rewardTran.anchoredPosition.y);
            }
            else
            {
                // Text that fits gets a trailing line break, and the reward is aligned with the
                // text's x.
                tipText.text += "\n";
                rewardTran.anchoredPosition = new Vector2(tipText.rectTransform.anchoredPosition.x,
                                                        rewardTran.anchoredPosition.y);
            }

            rewardTran.localScale = Vector3.one;
            // Reward needs at least two '_'-separated parts with an integer second part: "1_500"
            // shows 500, formatted by MoneyChange.
            rewardText.text = Tools.MoneyChange(int.Parse(helperConfig.Reward.Split('_')[1]));
            btn.onClick = (a, b) =>
            {
                // over and helperConfig are captured when the hint is built, so a tap acts on that
                // choice until CheckTip runs again.
                if (over)
                {
                    AudioManager.Instance.PlayEffect("ui_getitem");
                    Singleton<GuideManager>.Instance.GetHelperReward(helperConfig.TypeId);
                }
                else
                {
                    AudioManager.Instance.PlayEffect("ui_click");
                    GameManager.Instance.OpenContextFromConfig(helperConfig.SkipID);
                }
            };
            return true;
        }

        /// <summary>
        /// 领奖文字反馈
        /// </summary>
        private void GetRewardCallbackEvent()
        {
            // Coin-fly effect starting from the reward slot.
            Singleton<EffectManager>.Instance.GoldFly(rewardTran.position);
        }
        #endregion

        #region 招租按钮检查租住时间
        /// <summary>
        /// 点击招租后的检查，维持一段时间按钮方向的提示
        /// </summary>
        private void RentTip()
        {
            // The finger stays while the elapsed time is at most keepTime: with rentTime 12 and
            // keepTime 5, it still shows at 17 and hides on the first frame after.
            if (Time.time - rentTime <= keepTime) return;
            renting = false;
            Singleton<SignalManager>.Instance.ShowVitalityViewFinger.Dispatch(false);
        }
        #endregion

        #region 租客中心引导
        /// <summary>
        /// 进入租客中心找租客
        /// </summary>
        /// <returns></returns>
        private IEnumerator TenantHubTip(HelperType type, int id)
        {
            // helpingType is set first so that ClickTenantHubEvent knows which flow the next
            // demand-view signal belongs to.
            helpingType = type;
            MonoEngine.MonoSingleton<BattleManager>.Instance.CameraMoveToTenant(id);
            RectTransform hud = UIFrame.ContextBase<MapContext>.Instance.GetView<MapView>().GetTenantHud(id);
            float runtime = keepTime;
            Vector3 offset = new Vector3(0, 30f, 0);
            // The finger is given the tenant HUD's transform with a 30-unit upward offset,
            // pointing down.
            Singleton<GuideManager>.Instance.GetHelperFinger(offset, FingerDir.down, hud.transform);
            // Counts keepTime down by frame time while runtime >= 0, which takes about 5 seconds.
            while (runtime >= 0)
            {
                runtime -= Time.deltaTime;
                yield return null;
            }
            // Reached only on timeout. When a click handler stops this coroutine, the finger and
            // helpingType are left in place for the next step of the flow.
            Singleton<GuideManager>.Instance.HideHelperFinger();
            helpingType = HelperType.Default;
        }

        /// <summary>
        /// 点击唤起租客需求详情
        /// </summary>
        private void ClickOverTenantHubEvent()
        {
            // Stopping the countdown keeps helpingType at SeeOff and stops the timeout from hiding
            // the new finger.
            StopCoroutine(overCoroutine);
            // Removing and then adding keeps a single CloseFingerEvent registration, so closing
            // the tenant view ends the flow.
            HelperSignal.CloseTenantViewSignal.RemoveListener(CloseFingerEvent);
            HelperSignal.CloseTenantViewSignal.AddListener(CloseFingerEvent);
            Transform demand = UIFrame.ContextBase<TenantDemandContext>.Instance.GetView<TenantDemandView>().GetCurrentGoDemandButton();
            // The finger sits 40 units right of and 20 below the Go button, in its parent's local
            // space.
            Vector3 offset = demand.localPosition + new Vector3(40, -20);
            Singleton<GuideManager>.Instance.GetHelperFinger(offset, FingerDir.norLeft, demand.transform.parent);
        }

        /// <summary>
        /// 点击唤起使用建筑列表
        /// </summary>
        private void ClickServiceTenantHubEvent()
        {
            // Same as the see-off branch but for the service coroutine. helpingType stays Service,
            // so ServiceViewCallbackEvent follows up.
            StopCoroutine(serviceCoroutine);
            HelperSignal.CloseTenantViewSignal.RemoveListener(CloseFingerEvent);
            HelperSignal.CloseTenantViewSignal.AddListener(CloseFingerEvent);
            Transform demand = UIFrame.ContextBase<TenantDemandContext>.Instance.GetView<TenantDemandView>().GetCurrentGoDemandButton();
            Vector3 offset = demand.localPosition + new Vector3(40, -20);
            Singleton<GuideManager>.Instance.GetHelperFinger(offset, FingerDir.norLeft, demand.transform.parent);
        }

        /// <summary>
        /// 已唤起租客需求界面
        /// </summary>
        private void ClickTenantHubEvent()
        {
            // Runs when the tenant demand view is brought up. Only the see-off and service flows
            // move the finger on; any other helpingType ignores the signal.
            switch (helpingType)
            {
                case HelperType.SeeOff:
                    ClickOverTenantHubEvent();
                    break;
                case HelperType.Service:
                    ClickServiceTenantHubEvent();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 已唤起使用建筑
        /// </summary>
        /// <param name="isBuilding"></param>
        /// <param name="dic"></param>
        private void ServiceViewCallbackEvent(bool isBuilding, Dictionary<int, Transform> dic)
        {
            if (helpingType != HelperType.Service) return;
            // The old finger is hidden first. If no entry below matches, no finger is shown.
            Singleton<GuideManager>.Instance.HideHelperFinger();
            HelperSignal.CloseTenantViewSignal.RemoveListener(CloseFingerEvent);
            HelperSignal.CloseTenantViewSignal.AddListener(CloseFingerEvent);
            // When the flag is true, the dictionary is keyed by demand config id, and the finger
            // goes to the tenant's first demand in state 0. Otherwise the keys are compared with
            // the red-dot tenant id.
            if (isBuilding)
            {
                TenantDemand tenantData = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerTenantData(HelperData.RedPotTenantId);
                // serviceId stays 0 if the tenant has no demand in state 0, and SelectServiceEvent
                // then matches only an id of 0.
                serviceId = 0;
                foreach (DemandDetail demand in tenantData.demands)
                {
                    if (demand.state == 0)
                    {
                        serviceId = demand.demandConfId;
                        break;
                    }
                }
                foreach (var item in dic)
                {
                    if (item.Key == serviceId)
                    {
                        Singleton<GuideManager>.Instance.GetHelperFinger(new Vector2(100, -20), FingerDir.norLeft, item.Value);
                        break;
                    }
                }
            }
            else
            {
                foreach (var item in dic)
                {
                    if (item.Key == HelperData.RedPotTenantId)
                    {
                        Singleton<GuideManager>.Instance.GetHelperFinger(new Vector2(100, -20), FingerDir.norLeft, item.Value);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 点击唤起的选择
        /// </summary>
        /// <param name="isBuilding"></param>
        /// <param name="id"></param>
        private void SelectServiceEvent(bool isBuilding, int id)
        {
            // A selection ends the flow only if it is the item the finger pointed at. Other picks
            // leave the finger up.
            if (helpingType != HelperType.Service) return;
            if (isBuilding)
            {
                if (id == serviceId)
                {
                    Singleton<GuideManager>.Instance.HideHelperFinger();
                    helpingType = HelperType.Default;
                }
            }
            else
            {
                if (id == HelperData.RedPotTenantId)
                {
                    Singleton<GuideManager>.Instance.HideHelperFinger();
                    helpingType = HelperType.Default;
                }
            }
        }
        #endregion

        #region 按钮显示变更
        /// <summary>
        /// 打开建筑解锁框
        /// </summary>
        private void OpenBuildUnlockEvent(Transform btnTran)
        {
            // Reacts only during the buildable flow started by the buildable hint's tap.
            if (helpingType != HelperType.Buildable) return;
            StartCoroutine(OpenBuildUnlockView(btnTran));
        }

        /// <summary>
        /// 解锁视图打开打开手指
        /// </summary>
        /// <returns></returns>
        private IEnumerator OpenBuildUnlockView(Transform btnTran)
        {
            // Waits one frame before reading btnTran.position. It then converts that position into
            // the popup canvas's local space and places the finger 60 units right and 20 below.
            yield return null;
            HelperSignal.CloseTenantViewSignal.RemoveListener(CloseFingerEvent);
            HelperSignal.CloseTenantViewSignal.AddListener(CloseFingerEvent);
            Vector3 local = Tools.GetWorldUIToLocalUIPoint(MonoSingleton<UIManager>.Instance.uiCanvasPopupBox, btnTran.position);
            Singleton<GuideManager>.Instance.GetHelperFinger(local + new Vector3(60, -20), FingerDir.norLeft, MonoSingleton<UIManager>.Instance.uiCanvasPopupBox);
        }

        /// <summary>
        /// 默认展示
        /// </summary>
        private void DefaultTip()
        {
            // Outside the default config's level range, this returns before revealing the button
            // or setting any text.
            if (playerLv < defaultConfig.lvMin || playerLv > defaultConfig.lvMax) return;
            if (mainViewSwitch) Reveal(true);
            // 初始化界面
            norFrame.localScale = Vector3.one;
            tipFrame.localScale = Vector3.zero;
            redPot.localScale = Vector3.zero;
            rewardTran.localScale = Vector3.zero;
            tipText.color = Color.white;
            tipText.text = defaultConfig.Dec;
        }
        #endregion

        #region 显示开关
        /// <summary>
        /// 切换开关接口
        /// </summary>
        private void RevealOrHideEvent(bool sw)
        {
            // Turning the switch on recomputes the hint and reveals the button. Turning it off
            // hides the button and keeps later refreshes from revealing it.
            mainViewSwitch = sw;
            if (sw)
            {
                RefreshHelperEvent();
            }
            else
            {
                Hide();
            }
        }
        #endregion

        #region 游戏信号监听
        /// <summary>
        /// 玩家属性更新
        /// </summary>
        /// <param name="name"></param>
        private void OnPlayerPropertyUpdate(string name)
        {
            // Only these three property names trigger a refresh; all other updates are ignored.
            if (name == "level" || name == "coin" || name == "exp")
            {
                HelperSignal.RefreshHelperSignal.Dispatch();
            }
        }
        /// <summary>
        /// 体力改变
        /// </summary>
        private void OnVitalityUpdate()
        {
            HelperSignal.RefreshHelperSignal.Dispatch();
        }

        /// <summary>
        /// 改动建筑刷新
        /// </summary>
        private void BuildingEvent(int id)
        {
            HelperSignal.RefreshHelperSignal.Dispatch();
        }

        /// <summary>
        /// 改动开售态建筑刷新
        /// </summary>
        /// <param name="sw"></param>
        private void RentEvent(bool sw)
        {
            // Only a true flag refreshes the hint.
            if (!sw) return;
            HelperSignal.RefreshHelperSignal.Dispatch();
        }

        /// <summary>
        /// 改动租客完成刷新
        /// </summary>
        private void OverServiceEvent(TenantDemand tenant)
        {
            HelperSignal.RefreshHelperSignal.Dispatch();
        }

        /// <summary>
        /// 关闭手指引导
        /// </summary>
        private void CloseFingerEvent()
        {
            // Ends any finger flow by clearing helpingType, so pending callbacks ignore their
            // signals.
            helpingType = HelperType.Default;
            Singleton<GuideManager>.Instance.HideHelperFinger();
        }
        #endregion
        #endregion
    }
}
