/*
 * Runs the service screen, where the player opens building services, fits out houses and upgrades
 * both. Awake builds the model from the context's loader and caches the UI parts. It subscribes to
 * battle, countdown, guide and property signals, then passes the view and model to the building
 * and house logic objects; OnDispose removes the same listeners. ShowViewEvent creates the bottom
 * buttons and opens a requested page or the first button. The signal handlers keep two
 * tenant-keyed dictionaries, one for building services and one for house fit-ups, in step with
 * server demand states. Update advances timed effect queues and returns their objects to the
 * model's pool, and the red-pot methods recompute per-building and house flags into the model,
 * show them on the buttons and dispatch one combined bool.
 */
using System.Collections.Generic;
using Tiny;
using Tiny.Battle;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 服务界面
    /// </summary>
    public class ServiceView : ViewBase
    {
        /// <summary>
        /// Shared with both logic objects through Init, so config dictionaries, server lists, pools
        /// and page state such as buildingType and botBtnTran are read and written from several
        /// places.
        /// </summary>
        private ServiceModel model;//数据层

        private Image backImage;//背景
        /// <summary>
        /// Listener on the dimmed background image; tapping outside the content closes the whole
        /// view.
        /// </summary>
        private EventTriggerListenerPlus backBtn;//背景按钮
        private RectTransform backFrame;//背景框架

        private RectTransform bottomTran;//底部物体
        private HouseBtnData houseBtn;//房产按钮
        /// <summary>
        /// Created empty in InitBottom and filled in ShowViewEvent. Entries persist across shows,
        /// and each holds the config TypeId as its buildingId.
        /// </summary>
        private List<BuildingBtnData> buildBtnList;//建筑按钮集合

        private RectTransform scrollTran;//滚动物体
        /// <summary>
        /// Its anchoredPosition is set back to zero by ResetView when resetPos is true, which
        /// scrolls the page to the top.
        /// </summary>
        public RectTransform scrollContent;//滚动层
        private RectTransform titleTran;//标题
        private Text titleText;//标题文字
        public RectTransform lvUpTitleTran;//升级标题
        private Text lvUpTitleText;//升级标题文字

        public RectTransform topTran;//顶部物体
        private Text buildingName;//建筑名字
        private Text lvText;//建筑等级
        private TenantExtraTip extraTip;//额外任务提示
        /// <summary>
        /// Keyed by tenant id. TenantOperateEvent only runs its per-state branches for tenants
        /// found in this dictionary or in houseServiceDic; in this file, entries are added on state
        /// 2 for waiting demands whose type is not 1000.
        /// </summary>
        public Dictionary<int, TenantServiceData> tenantServiceDic;//正在提供服务的租户 
        /// <summary>
        /// Same shape as tenantServiceDic, but holds demands of type 1000 and feeds the house
        /// fit-up page, the house countdown text and the fit-up finished effect.
        /// </summary>
        public Dictionary<int, TenantServiceData> houseServiceDic;//正在装修的住房
        /// <summary>
        /// One entry per tenant whose start effect is still flying from the queue head to its slot;
        /// while a tenant is listed here, UpdateServiceEvent skips its slot countdown.
        /// </summary>
        private List<LineUpFxData> lineUpList;//动态排队位置列表
        /// <summary>
        /// Timed fit-up finished effects; Update recovers each one after serviceOverFxTime and
        /// re-lays out the house items.
        /// </summary>
        private List<FitUpOverData> reformOverFxList;//装修完成队列
        /// <summary>
        /// Slot items showing the service finished blast; Update resets each one to an empty slot
        /// after serviceOverFxTime.
        /// </summary>
        private List<SlotItemData> serviceOverFxList;//服务完成队列

        private ServiceBuildingLogic buildingLogic;//建筑业务逻辑
        private ServiceHouseLogic houseLogic;//房产业务逻辑

        /// <summary>
        /// Unity calls this once. The order matters: the loader must exist before the model,
        /// InitContent must run before scrollTran is resized, and houseLogic must be initialised
        /// before InitPrefabItem uses it.
        /// </summary>
        private void Awake()
        {
            tran = transform;
            context = MainEntrance.GetContext(GetType());
            loader = context.GetLoader();
            model = new ServiceModel(loader);
            // The pool object is parented under the view and scaled to zero, so pooled items kept
            // under it stay alive but are not visible.
            model.pool = new GameObject("Pool").transform;
            model.pool.SetParent(transform, false);
            model.pool.localScale = Vector3.zero;
            //背景
            backImage = tran.Find("BackGround/Back").GetComponent<Image>();
            backFrame = tran.Find("BackGround/Frame") as RectTransform;
            //背景按钮
            backBtn = EventTriggerListenerPlus.Get(backImage.transform);
            // The click arguments are ignored; any click on the background hides the view.
            backBtn.onClick = (GameObject a, PointerEventData b) =>
            {
                HideViewEvent();
            };

            // Every listener added here has a matching removal in OnDispose, so a new subscription
            // needs a removal added there as well.
            BattleServerSignal.onTenantOperate.AddListener(TenantOperateEvent);
            BattleServerSignal.onBuildLevelUp.AddListener(BuildingLvUpEvent);
            BattleServerSignal.CloseServiceViewSignal.AddListener(HideViewEvent);
            BattleServerSignal.ProficiencyUpSignal.AddListener(ProficiencyUpEvent);
            BattleServerSignal.RefreshRedPot.AddListener(RefreshRedPotEvent);
            CountDown.OverServiceSignal.AddListener(OverServiceEvent);
            // This is a delegate field combined with +=, not a signal, and it is detached with -=
            // in OnDispose.
            CountDown.Instance.UpdateServiceAction += UpdateServiceEvent;
            ServiceServer.ExtraSignal.AddListener(ExtraEvent);
            BattlesSignal.onClickTenant.AddListener(ClickExtraEvent);
            GuideSignal.guideServiceSignal.AddListener(GuideServiceEvent);
            ServiceServer.OverFitUpSignal.AddListener(OverFitUpEvent);
            Tiny.Singleton<SignalManager>.Instance.playerPropertyUpdate.AddListener(PropertyUpdateEvent);

            tenantServiceDic = new Dictionary<int, TenantServiceData>();
            houseServiceDic = new Dictionary<int, TenantServiceData>();
            lineUpList = new List<LineUpFxData>();
            reformOverFxList = new List<FitUpOverData>();
            serviceOverFxList = new List<SlotItemData>();
            // InitBottom also creates buildBtnList, which ShowViewEvent relies on.
            InitBottom();
            InitContent();
            InitTop();
            //初始化逻辑
            buildingLogic = new ServiceBuildingLogic();
            buildingLogic.Init(this, model);
            houseLogic = new ServiceHouseLogic();
            houseLogic.Init(this, model);
            //适配背景
            var val = MonoSingleton<UIManager>.Instance.bottomCanvas.sizeDelta.y - MainEntrance.defHight;
            backFrame.sizeDelta += new Vector2(0, val);
            scrollTran.sizeDelta += new Vector2(0, val);
            model.showArea = scrollTran.sizeDelta.y;

            //等待倒计时更新 刷新红点显示
            CountDown.Instance.UpdateEvent = () =>
            {
                RefreshRedPotEvent();
                HelperSignal.RefreshHelperSignal.Dispatch();
                CountDown.Instance.UpdateEvent = null;
            };
            // Must come after houseLogic.Init, because InitPrefabItem calls
            // houseLogic.InitHouseLvUpFrame.
            InitPrefabItem();
        }

        //释放事件
        public override void OnDispose()
        {
            // Removes every listener added in Awake; OnDestroy calls this before the view is
            // deregistered.
            BattleServerSignal.onTenantOperate.RemoveListener(TenantOperateEvent);
            BattleServerSignal.onBuildLevelUp.RemoveListener(BuildingLvUpEvent);
            BattleServerSignal.CloseServiceViewSignal.RemoveListener(HideViewEvent);
            BattleServerSignal.ProficiencyUpSignal.RemoveListener(ProficiencyUpEvent);
            BattleServerSignal.RefreshRedPot.RemoveListener(RefreshRedPotEvent);
            CountDown.OverServiceSignal.RemoveListener(OverServiceEvent);
            CountDown.Instance.UpdateServiceAction -= UpdateServiceEvent;
            ServiceServer.ExtraSignal.RemoveListener(ExtraEvent);
            BattlesSignal.onClickTenant.RemoveListener(ClickExtraEvent);
            GuideSignal.guideServiceSignal.RemoveListener(GuideServiceEvent);
            ServiceServer.OverFitUpSignal.RemoveListener(OverFitUpEvent);
            Tiny.Singleton<SignalManager>.Instance.playerPropertyUpdate.RemoveListener(PropertyUpdateEvent);
        }

        /// <summary>
        /// 初始化预制体对象
        /// </summary>
        public void InitPrefabItem()
        {
            // count ends as the largest number of comma-separated service ids in any server
            // building's current level config. For example, "11,12,13" gives 3. With no server
            // buildings it stays 0, and that count sizes the pooled service items.
            int count = 0;
            int temp = 0;
            for (int i = 0; i < model.serverBuildingDataList.Count; i++)
            {
                var dr = model.buildingUpConfigDic[model.serverBuildingDataList[i].lvId];
                temp = dr.UnlockServiceId.Split(',').Length;
                if (temp > count) count = temp;
            }
            //初始化建筑对应的预制体对象
            model.InitBuildingServiceItem(count);
            //初始化房产对应的预制体对象
            houseLogic.InitHouseLvUpFrame();
        }

        /// <summary>
        /// 显示界面事件
        /// </summary>
        public override void ShowViewEvent()
        {
            // Closes the main city, top bar and map views while this screen is open; HideViewEvent
            // reopens them.
            base.ShowViewEvent();
            MainCityContext.Instance.CloseView<MainCityView>();
            MainCityTopContext.Instance.CloseView<MainCityTopView>();
            MapContext.Instance.CloseView<MapView>();

            tran.gameObject.SetActive(true);
            // Sorting by buildingId gives a stable creation order for newly added buttons.
            model.serverBuildingDataList.Sort((ProtoVO.BusinessBuildingData a, ProtoVO.BusinessBuildingData b) => { return a.buildingId.CompareTo(b.buildingId); });
            //创建建筑按钮
            var funBuilding = bottomTran.Find("FunBuilding");
            int count = model.serverBuildingDataList.Count;
            for (int i = 0; i < count; i++)
            {
                var config = model.buildingConfigDic[model.serverBuildingDataList[i].buildingId];
                // Buildings whose config Type is 3 get no bottom button.
                if (config.Type == 3) continue;//建设时内场
                // buildBtnList survives between shows, so this lookup by TypeId stops a second
                // button being created for the same building on a later show.
                int index = buildBtnList.FindIndex(a => a.buildingId == config.TypeId);
                if (index >= 0) continue;
                var data = new BuildingBtnData();
                // UnlockSequence is 1-based and is used as the child index under FunBuilding; for
                // example, a sequence of 1 takes child 0.
                model.InitBuildingBtn(data, funBuilding.GetChild(config.UnlockSequence - 1));
                model.SetBtnState(data, false);
                data.buildingId = config.TypeId;
                data.contentTran.localScale = Vector3.one;
                data.noneTran.localScale = Vector3.zero;
                data.icon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(config.Icon);
                // data and config are declared inside the loop, so each button's handler captures
                // its own building.
                data.btn.onClick = (GameObject a, PointerEventData b) =>
                {
                    //判断是否当前打开按钮
                    if (data.tran.Equals(model.botBtnTran)) return;
                    // The building page is opened with true as the second argument, and then every
                    // bottom button's selected state is updated.
                    buildingLogic.DisplayBuildingService(config, true);
                    model.SwitchAllBtn(data, houseBtn, buildBtnList);
                };
                buildBtnList.Add(data);
            }
            //通过跳转条件 切换对应内容
            if (ServiceServer.openBuildingId != 0)
            {
                var config = model.buildingConfigDic[ServiceServer.openBuildingId];
                if (config.Type == 1)
                {
                    var data = buildBtnList.Find(a => a.buildingId == ServiceServer.openBuildingId);
                    // Passing null to OnPointerClick runs the same handler as a user tap,
                    // including the guard against re-opening the current button.
                    data.btn.OnPointerClick(null);
                    if (ServiceServer.sltServiceId != 0) buildingLogic.SltService(ServiceServer.sltServiceId);
                }
                else
                {
                    houseLogic.sltHouseId = ServiceServer.openBuildingId;
                    houseBtn.btn.OnPointerClick(null);
                }
            }
            else buildBtnList[0].btn.OnPointerClick(null);
            // A pending extra service takes priority over the completed-tenant prompt, because
            // both write to the same extraTip.
            if (HasExtraService()) ExtraEvent();
            else JudgeClearAllService();
            // Recomputes every red pot and sends the combined state.
            GetRedPot();
        }

        /// <summary>
        /// 初始化底部
        /// </summary>
        private void InitBottom()
        {
            // Runs from Awake before any server data is shown; the house button starts deselected.
            bottomTran = tran.Find("Bottom") as RectTransform;
            houseBtn = new HouseBtnData();
            //模型初始化
            model.InitHouseBtn(houseBtn, bottomTran.Find("HouseBtn"));
            model.SetBtnState(houseBtn, false);
            //绑定按钮感应
            houseBtn.btn.onClick = (GameObject a, PointerEventData b) =>
            {
                //判断是否当前打开按钮
                if (houseBtn.tran.Equals(model.botBtnTran)) return;
                //切换显示房产
                houseLogic.DisplayHouseFitup();
                //更新所有建筑和房产按钮选择状态
                model.SwitchAllBtn(houseBtn, houseBtn, buildBtnList);
            };
            //加载房产按钮 同样只需要读取一份
            foreach (var bDr in model.buildingConfigDic.Values)
            {
                // The house icon comes from the first Type 2 config found while enumerating the
                // dictionary, and the loop stops there.
                if (bDr.Type != 2) continue;
                houseBtn.icon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(bDr.Icon);
                break;
            }
            // Created here rather than in ShowViewEvent so that it exists once and keeps buttons
            // across shows.
            buildBtnList = new List<BuildingBtnData>();
        }

        /// <summary>
        /// 初始化内容
        /// </summary>
        private void InitContent()
        {
            scrollTran = tran.Find("ScrollView") as RectTransform;
            // The model keeps the ScrollRect so other code sharing it can control scrolling.
            model.scroll = scrollTran.GetComponent<ScrollRect>();
            scrollContent = scrollTran.Find("Mask/Content") as RectTransform;
            titleTran = scrollContent.Find("Title") as RectTransform;
            titleText = titleTran.Find("Text").GetComponent<Text>();
            // Both titles are activated once here; later only their text and position change.
            titleTran.gameObject.SetActive(true);
            lvUpTitleTran = scrollContent.Find("LvUpTitle") as RectTransform;
            lvUpTitleText = lvUpTitleTran.Find("Text").GetComponent<Text>();
            lvUpTitleTran.gameObject.SetActive(true);
        }

        /// <summary>
        /// 初始化顶部
        /// </summary>
        private void InitTop()
        {
            topTran = tran.Find("Top") as RectTransform;
            buildingName = topTran.Find("BuildName").GetComponent<Text>();
            lvText = topTran.Find("Lv/Text").GetComponent<Text>();
            // The tip's button has no handler here. JudgeClearAllService and ExtraEvent each
            // assign one when they show the tip.
            extraTip = new TenantExtraTip();
            extraTip.unexpectedTran = topTran.Find("Unexpected") as RectTransform;
            extraTip.unexpTalk = topTran.Find("Unexpected/Text").GetComponent<Text>();
            extraTip.unexpIcon = topTran.Find("Unexpected/Icon").GetComponent<Image>();
            extraTip.redPotFx = topTran.Find("Unexpected/RedPot");
            extraTip.btn = EventTriggerListenerPlus.Get((Transform)extraTip.unexpectedTran);
        }

        /// <summary>
        /// 重置界面
        /// </summary>
        /// <param name="type"></param>
        /// <param name="resetPos"></param>
        /// <param name="pageStr"></param>
        public void ResetView(BuildingType type, bool resetPos, string pageStr)
        {
            // Any type other than Building shows the house root and hides the building root and
            // slots. Hiding is done with zero scale rather than SetActive.
            bool building = type == BuildingType.Building;
            //房产显示控制
            houseLogic.houseRoot.localScale = building ? Vector3.zero : Vector3.one;
            //建筑显示控制
            buildingLogic.buildingRoot.localScale = building ? Vector3.one : Vector3.zero;
            //建筑槽位显示控制
            buildingLogic.slotsTran.localScale = building ? Vector3.one : Vector3.zero;
            //清理装修特效
            ReformOverFxClear();
            //清理服务特效
            ServiceOverFxClear();
            //回收装饰物
            model.RecoveryVary();
            //空白背景
            backImage.color = building ? new Color(0, 0, 0, 0.5f) : Color.clear;
            //重置界面
            if (resetPos) scrollContent.anchoredPosition = Vector2.zero;
            // The no-order hint is hidden on every reset, and the switch-all control is shown only
            // on building pages.
            buildingLogic.noOrderTran.gameObject.SetActive(false);
            buildingLogic.switchAllTran.gameObject.SetActive(building);
            titleText.text = pageStr;
        }

        /// <summary>
        /// 设置顶部名称 和 等级
        /// </summary>
        /// <param name="name"></param>
        /// <param name="lv"></param>
        public void SetBuildingNameAndLv(string name, string lv)
        {
            buildingName.text = name;
            // The level is prefixed as given; for example, lv "3" shows "Lv.3".
            lvText.text = "Lv." + lv;
        }

        /// <summary>
        /// 设置升级标题位置
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void SetLvUpTitlePos(float x, float y) => lvUpTitleTran.anchoredPosition = new Vector2(x, y);

        /// <summary>
        /// 获取升级标题位置
        /// </summary>
        /// <returns></returns>
        public float GetLvUpTitlePos() => lvUpTitleTran.anchoredPosition.y;

        /// <summary>
        /// 需求进行状态事件
        /// </summary>
        /// <param name="tenantId"></param>
        /// <param name="serviceId"></param>
        /// <param name="state"></param>
        /// <param name="sTime"></param>
        private void TenantOperateEvent(int tenantId, int serviceId, int state, int sTime)
        {
            // Branches first on which dictionary holds the tenant. A tenant in neither dictionary
            // only reaches the shared state 2 and state 0/2 steps at the end.
            if (tenantServiceDic.ContainsKey(tenantId))
            {
                var data = tenantServiceDic[tenantId];
                switch (state)
                {
                    // State 0 refreshes the red pot of the demand's building. The page is redrawn
                    // only if the selected bottom button is that building; botData is null when
                    // the house button or no button is selected.
                    case 0:
                        RefreshRedPot(data.serviceData.buildingId);
                        var botData = buildBtnList.Find(a => a.tran.Equals(model.botBtnTran));
                        //是否显示中 刷新界面
                        if (botData != null)
                        {
                            if (botData.buildingId == data.serviceData.buildingId)
                            {
                                var buildingDr = model.buildingConfigDic[data.serviceData.buildingId];
                                buildingLogic.DisplayBuildingService(buildingDr, buildingLogic.isOpenAll);
                            }
                        }
                        break;
                    // State 1 starts the service: it hides the screen mask, plays cost and reward
                    // effects, moves the tenant, starts the flying icon and registers the
                    // countdown.
                    case 1:
                        ScreenMask.HideMask();
                        RefreshRedPot(data.serviceData.buildingId);
                        var buildingConfig = Tiny.Singleton<Tiny.Config.ConfigManager>.Instance.Get<Tiny.Config.BuildingBaseConfig>(data.serviceData.buildingId);
                        var buildingData = model.buildingServiceDic[data.serviceData.demandConfId];
                        // Returning here skips the rest of state 1: no effect, no line-up entry
                        // and no countdown.
                        if (buildingData.themesList.Count == 0)
                        {
                            Debug.Log("租客为空 查看租客操作协议 ");
                            return;
                        }
                        var requireData = model.requireConfigDic[data.serviceData.demandConfId];
                        // This is a substring test on the RequireReward string; when it matches,
                        // gold flies from the service item's gold icon.
                        if (requireData.RequireReward.Contains(98000.ToString())) Tiny.Singleton<EffectManager>.Instance.GoldFly(buildingData.glodIcon.position);

                        //判断是否需要绘制资源飞行的影响 服务槽位消耗为材料
                        if (buildingData.matCount != 0)
                        {
                            var fx = model.GetCostFx();
                            fx.transform.SetParent(tran, false);
                            fx.transform.position = buildingData.costIcon.rectTransform.position;
                            fx.icon.sprite = buildingData.costIcon.sprite;
                            fx.valText.text = buildingData.costVal.text;
                            fx.FxStart();
                        }
                        //移动到服务节点
                        var tenant = MonoEngine.MonoSingleton<BattleManager>.Instance.GetTenant2D(data.tenantId);
                        // moveData.totalTime, the travel time to the building, is used for both
                        // the line-up entry and the countdown.
                        var moveData = tenant.MoveToService(data.serviceData.buildingId);
                        //排队列表添加数据
                        var lineData = new LineUpFxData();
                        lineData.tenantId = tenantId;
                        // The flight starts at the first queue entry in themesList, and the effect
                        // shows that entry's frame and icon.
                        lineData.lineUp = buildingData.themesList[0];
                        lineData.serviceData = data;
                        lineData.moveTime = moveData.totalTime;
                        lineData.fx = loader.Instantiate(ServicePrefabName.ServiceStartFx);
                        lineData.fxTran = lineData.fx.transform as RectTransform;
                        lineData.fxTran.SetParent(tran, false);
                        lineData.fxTran.position = lineData.lineUp.tran.position;
                        lineData.time = 0;
                        var slotData = model.GetSlotItemWithIndex();
                        // Tagging the slot with the tenant id lets GetSlotItemById find it later
                        // in UpdateServiceEvent and OverServiceEvent.
                        slotData.tenantId = tenantId;
                        lineData.oriVtr = lineData.lineUp.tran.position;
                        // slotVtr is the offset from the queue entry to the slot icon. Update
                        // moves the icon to oriVtr + per * slotVtr as per goes from 0 to 1.
                        lineData.slotVtr = slotData.tenantIcon.transform.position - lineData.lineUp.tran.position;
                        lineData.fxIconTran = lineData.fxTran.Find("touxiang01");
                        lineData.fxParTran = lineData.fxTran.Find("Particle System");
                        lineData.fxParTran.position = slotData.tran.position;
                        lineData.fxTran.Find("touxiang01/Frame").GetComponent<Image>().sprite = lineData.lineUp.frame.sprite;
                        lineData.fxTran.Find("touxiang01/Icon").GetComponent<Image>().sprite = lineData.lineUp.icon.sprite;
                        lineData.over = false;
                        lineUpList.Add(lineData);

                        //倒计时数据
                        var cData = new RunTimeData();
                        cData.serviceId = serviceId;
                        cData.serviceConfigId = data.serviceData.demandConfId;
                        cData.buildingId = data.serviceData.buildingId;
                        cData.decorationId = data.serviceData.decorationId;
                        cData.runingTime = 0;
                        cData.toBuildingTime = moveData.totalTime;
                        // The + binds inside the conditional. With goldenFinger on, the time is
                        // just 2, without travel; otherwise it is the buffed FinishTime plus
                        // travel. For example, a buffed time of 30 and 4 seconds of travel give
                        // 34.
                        cData.serviceTime = MonoSingleton<AppController>.Instance.goldenFinger ? 2 : TechnologyContext.Instance.ServiceTimeBuffVal(requireData.FinishTime, Tiny.Gamelogic.BuffTarget.PropertyBoost, BuffEffectType.Plus, requireData.TypeId) + moveData.totalTime;
                        // The countdown is keyed by tenant id, which matches the keys used by
                        // UpdateServiceEvent and OverServiceEvent.
                        CountDown.Instance.ServiceTime(data.tenantId, cData);

                        //上帝之手引导
                        GuideSignal.guideStartServiceSignal.Dispatch();
                        //刷新助手
                        HelperSignal.RefreshHelperSignal.Dispatch();
                        //刷新槽位个数数值
                        buildingLogic.RefreshSeriverItem(tenantId, buildingData);
                        break;
                    case 2:
                        // State 2 only removes the tenant here; the shared state 2 block below
                        // files the tenant's next waiting demand.
                        tenantServiceDic.Remove(tenantId);
                        break;
                }
            }
            else if (houseServiceDic.ContainsKey(tenantId))
            {
                var data = houseServiceDic[tenantId];
                // The house branch only handles states 1 and 2; state 0 for a house tenant only
                // reaches the red pot step at the end.
                if (state == 1)
                {
                    ScreenMask.HideMask();
                    RefreshRedPot(data.serviceData.buildingId);
                    var fitItemData = model.houseFitUpDic[tenantId];
                    Tiny.Singleton<EffectManager>.Instance.GoldFly(fitItemData.glodTran.position);
                    //移动需求
                    var tenant = MonoEngine.MonoSingleton<BattleManager>.Instance.GetTenant2D(data.tenantId);
                    var moveData = tenant.MoveToService(data.serviceData.buildingId);
                    var requireData = model.requireConfigDic[data.serviceData.demandConfId];
                    // Unlike the building branch, FinishTime gets no buff here. For example, 60
                    // seconds plus 5 of travel gives 65.
                    var allTime = requireData.FinishTime + moveData.totalTime;
                    //倒计时添加
                    var cData = new RunTimeData();
                    cData.serviceId = serviceId;
                    cData.serviceConfigId = data.serviceData.demandConfId;
                    cData.buildingId = data.serviceData.buildingId;
                    cData.decorationId = data.serviceData.decorationId;
                    cData.runingTime = 0;
                    cData.toBuildingTime = moveData.totalTime;
                    cData.serviceId = serviceId;
                    cData.serviceTime = allTime;
                    CountDown.Instance.ServiceTime(data.tenantId, cData);
                    //刷新助手
                    HelperSignal.RefreshHelperSignal.Dispatch();
                    // Resets the house furniture linked to this tenant after the fit-up has
                    // started.
                    model.ResetHouseFurn(tenantId);
                }
                else if (state == 2) houseServiceDic.Remove(tenantId);
            }
            if (state == 2)
            {
                // The completed-tenant prompt is re-evaluated only when no extra service is
                // pending, so a pending extra tip is not overwritten.
                if (!HasExtraService()) JudgeClearAllService();
                var tenantData = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerTenantData(tenantId);
                // Only the first demand in state 0 is taken. Type 1000 goes to the house
                // dictionary; anything else goes to the building dictionary. The page is redrawn
                // only if it is currently showing that demand's target.
                foreach (var demandDetail in tenantData.demands)
                {
                    if (demandDetail.state == 0)
                    {
                        var newData = new TenantServiceData();
                        newData.tenantId = tenantId;
                        newData.tenantConfigId = tenantData.tenantConfId;
                        newData.buildingId = tenantData.belongsBuilding;
                        newData.serviceData = demandDetail;
                        if (demandDetail.demandType == 1000)
                        {
                            houseServiceDic.Add(newData.tenantId, newData);
                            if (model.buildingType == BuildingType.House) houseLogic.DisplayHouseFitup();
                        }
                        else
                        {
                            tenantServiceDic.Add(newData.tenantId, newData);
                            if (demandDetail.buildingId == model.curBuildingId)
                            {
                                //显示建筑
                                var buildingDr = model.buildingConfigDic[demandDetail.buildingId];
                                // The third argument is false here, unlike the button handler's
                                // call.
                                buildingLogic.DisplayBuildingService(buildingDr, buildingLogic.isOpenAll, false);
                            }
                        }
                        break;
                    }
                }
            }
            // After a demand starts waiting or finishes, all red pots are recomputed and the
            // helper is refreshed.
            if (state == 0 || state == 2)
            {
                GetRedPot();
                HelperSignal.RefreshHelperSignal.Dispatch();
            }
        }

        /// <summary>
        /// 转交服务事件
        /// </summary>
        /// <param name="tenantId"></param>
        /// <param name="tenant"></param>
        /// <param name="oldService"></param>
        /// <param name="newService"></param>
        public void SpeService(int tenantId, ProtoVO.TenantDemand tenant, ProtoVO.DemandDetail oldService, ProtoVO.DemandDetail newService)
        {
            //切换显示状态
            Tiny.Singleton<TenantDataManager2>.Instance.OpenTenantNowDemand(tenant, oldService, newService);
            //发送服务
            MonoEngine.MonoSingleton<BattleModel>.Instance.ReqTenantOperateDemand(tenantId, oldService.demandId,
                2, 1);
        }

        /// <summary>
        /// 更新服务倒计时事件
        /// </summary>
        /// <param name="tenantId"></param>
        /// <param name="countDown"></param>
        private void UpdateServiceEvent(int tenantId, int countDown, float progress)
        {
            // Building slots only update while the building page is open, and not while the
            // tenant's icon is still in lineUpList.
            if (tenantServiceDic.ContainsKey(tenantId))
            {
                if (model.buildingType != BuildingType.Building) return;
                //判断是否在路上 是否需要进行显示
                foreach (var dr in lineUpList)
                {
                    if (dr.tenantId.Equals(tenantId)) return;
                }
                //获取对应租户的槽位
                var slotItem = model.GetSlotItemById(tenantId);
                if (slotItem == null)
                {
                    Debug.Log("服务位置出错");
                    return;
                }
                // The Text is rebuilt only when the whole-second value changes, not on every call.
                if (slotItem.cacheTime != countDown)
                {
                    slotItem.cacheTime = countDown;
                    slotItem.time.text = countDown.ToString() + " s";
                }
                // The shader value is progress times 0.7; for progress from 0 to 1 it runs from 0
                // to 0.7, and 0.5 gives 0.35.
                slotItem.fxMat.SetFloat("_CD", progress * (0.9f - 0.2f));
            }
            else if (houseServiceDic.ContainsKey(tenantId))
            {
                //不是建筑打开的时候 不刷新提示
                if (model.buildingType != BuildingType.House) return;
                // The house branch only updates while the house page is open, and it also compares
                // cacheTime so the text changes once per second.
                var data = houseServiceDic[tenantId];
                var itemData = model.GetFitUpItem(data.tenantId);
                //缓存时间不一致
                if (itemData.cacheTime != countDown)
                {
                    itemData.cacheTime = countDown;
                    itemData.waitTime.text = "验收中 " + countDown + "s";
                }
            }
        }

        /// <summary>
        /// 租棚服务结束事件
        /// </summary>
        /// <param name="tenantId"></param>
        /// <param name="serviceId"></param>
        private void OverServiceEvent(int tenantId, int serviceId)
        {
            // For building tenants, the slot shows its blast and is queued so that Update empties
            // it after serviceOverFxTime. A missing slot is ignored.
            if (tenantServiceDic.ContainsKey(tenantId))
            {
                var slotItem = model.GetSlotItemById(tenantId);
                if (slotItem == null) return;
                slotItem.fxBlast.gameObject.SetActive(true);
                serviceOverFxList.Add(slotItem);
                AudioManager.Instance.PlayEffect("fw_service_done");
            }
            else if (houseServiceDic.ContainsKey(tenantId))
            {
                // House completions show an effect only while the house page is open.
                if (model.buildingType == BuildingType.House)
                {
                    AudioManager.Instance.PlayEffect("fw_service_done");
                    var data = new FitUpOverData();
                    data.tenantId = tenantId;
                    data.buildingId = houseServiceDic[tenantId].buildingId;
                    data.fxing = true;
                    data.time = 0;
                    var fitData = model.houseFitUpDic[tenantId];
                    // Clearing the handler stops the finished item being tapped while its effect
                    // plays.
                    fitData.btn.onClick = null;
                    var fx = loader.Instantiate(ServicePrefabName.FitUpOverFx, fitData.tran.parent);

                    fx.transform.position = fitData.tran.position;
                    //改进坐标点
                    fx.transform.localPosition -= new Vector3(0, 81.5f, 0);
                    data.fx = fx;
                    reformOverFxList.Add(data);
                }
            }
        }

        /// <summary>
        /// 建筑升级事件
        /// </summary>
        /// <param name="lv"></param>
        private void BuildingLvUpEvent(int buildingId, int lv, List<ProtoVO.ServiceData> _list)
        {
            // typesetting is set from buildingLogic.lvUpPos minus model.addToPos before either
            // branch lays out the page.
            model.typesetting = -(model.addToPos - buildingLogic.lvUpPos);
            var dr = model.buildingConfigDic[buildingId];
            //建筑升级
            if (dr.Type == 1)
            {
                // The cached building data is replaced with the server entry so the refreshed page
                // uses the new level.
                buildingLogic.buildingData = model.serverBuildingDataList.Find(a => a.buildingId == buildingId);
                buildingLogic.RefreshLvUpBuilding(dr, buildingLogic.isOpenAll);
                //升级特效显示
                var fx = loader.Instantiate(ServicePrefabName.LvUpFx, tran);
                fx.transform.position = model.lvUpFrame.icon.transform.position;
                // Registering the effect in the model's generic list lets Update recover it when
                // its time runs out.
                model.SetNorFx(fx, 1);
            }
            //房产升级
            else if (dr.Type == 2)
            {
                var data = model.serverApartmentDataList.Find(a => a.buildingId == buildingId);
                var lvConfig = model.buildingUpConfigDic[data.lvId];
                // If the upgraded house's prefab is not on screen, the current house is exited and
                // this one is displayed; otherwise only the name and level text change.
                if (!model.IsDisplayed(dr.Prefabs))
                {
                    model.ExitHouse();
                    houseLogic.DisplayHouse(dr, data, lvConfig.Level);
                }
                else SetBuildingNameAndLv(dr.Name, lvConfig.Level.ToString());
                //房产升级 之后进行排版
                houseLogic.HouseLvUpToTypesetting(buildingId, data);
                //升级特效显示
                var fx = loader.Instantiate(ServicePrefabName.LvUpFx, tran);
                // The effect is placed on the level-up frame whose buildingId matches the upgraded
                // house.
                fx.transform.position = model.lvUpframeList.Find(a => a.buildingId == buildingId).icon.transform.position;
                model.SetNorFx(fx, 1);
            }
            // Dispatched for every upgrade event, whatever the building type.
            TaskSignal.UpdateDevelopTaskSignal.Dispatch(Tiny.Gamelogic.DevelopTaskType.BuildingOrDecorationOrdinaryLevel, buildingId);
        }

        /// <summary>
        /// 服务熟练度加成事件
        /// </summary>
        /// <param name="data"></param>
        private void ProficiencyUpEvent(ProtoVO.ServiceData data, bool lvUp)
        {
            // Ignores services that have no item in buildingServiceDic.
            if (!model.buildingServiceDic.ContainsKey(data.serviceId)) return;
            var serviceData = model.buildingServiceDic[data.serviceId];
            model.SetProficiencyByServiceData(serviceData, data, lvUp);
        }

        /// <summary>
        /// 判断清理全部服务显示
        /// </summary>
        private void JudgeClearAllService()
        {
            // Does nothing while the view is hidden (type None). Otherwise it hides the tip first
            // and shows it again only for the first tenant that BattleModel reports as complete.
            if (model.buildingType == BuildingType.None) return;
            extraTip.unexpectedTran.localScale = Vector3.zero;
            extraTip.redPotFx.localScale = Vector3.zero;
            foreach (var tenant in model.serverTenantDataList)
            {
                if (!MonoEngine.MonoSingleton<BattleModel>.Instance.CountTenantComplete(tenant.tenantId)) continue;
                extraTip.unexpectedTran.localScale = Vector3.one;
                extraTip.redPotFx.localScale = Vector3.one;
                // DialogTxt is split on '|'. Random.Range with int bounds excludes the upper
                // bound, so with three lines the index is 0, 1 or 2.
                var talks = model.dialogConfig.DialogTxt.Split('|');
                var tenantDr = model.tenantConfigDic[tenant.tenantConfId];
                extraTip.unexpIcon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(tenantDr.RentIcon);
                extraTip.unexpTalk.text = talks[UnityEngine.Random.Range(0, talks.Length)];
                // Tapping the tip opens that tenant's demand view and closes this screen.
                extraTip.btn.onClick = (GameObject a, PointerEventData b) =>
                {
                    //播放音效
                    AudioManager.Instance.PlayEffect("ui_click");
                    //切换租棚
                    Tiny.Singleton<TenantDataManager2>.Instance.OpenTenantDemand(tenant.tenantId);
                    HideViewEvent();
                };
                break;
            }
        }

        /// <summary>
        /// 是否有额外需求
        /// </summary>
        /// <returns></returns>
        private bool HasExtraService() => ServiceServer.extraDic.Count > 0;

        /// <summary>
        /// 额外服务提示
        /// </summary>
        private void ExtraEvent()
        {
            // Only the first entry of extraDic is shown, because the loop breaks after one pass.
            AudioManager.Instance.PlayEffect("fw_service_extra");
            foreach (var item in ServiceServer.extraDic)
            {
                var tenantData = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerTenantData(item.Value.tenantId);
                extraTip.unexpectedTran.localScale = Vector3.one;
                extraTip.redPotFx.localScale = Vector3.one;
                //获取租客表数据
                var tenantDr = model.tenantConfigDic[tenantData.tenantConfId];
                extraTip.unexpIcon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(tenantDr.RentIcon);
                var reqConfig = model.requireConfigDic[item.Value.oldServiceId];
                extraTip.unexpTalk.text = reqConfig.TenantSpeak4;
                ProtoVO.DemandDetail oldService = null;
                ProtoVO.DemandDetail newService = null;
                //服务信息获取
                foreach (var demand in tenantData.demands)
                {
                    if (oldService == null)
                    {
                        if (demand.demandId == item.Value.serviceIndexId) oldService = demand;
                    }
                    else
                    {
                        newService = demand;
                        break;
                    }
                }
                // The key is copied so the click handler removes the entry that was shown.
                var key = item.Key;
                extraTip.btn.onClick = (GameObject a, PointerEventData b) =>
                {
                    AudioManager.Instance.PlayEffect("ui_click");
                    SpeService(item.Value.tenantId, tenantData, oldService, newService);
                    // The handled entry is removed so HasExtraService and GetRedPot no longer see
                    // it.
                    ServiceServer.extraDic.Remove(key);
                    extraTip.unexpectedTran.localScale = Vector3.zero;
                    extraTip.redPotFx.localScale = Vector3.zero;
                    HideViewEvent();
                };
                break;
            }
        }

        /// <summary>
        /// 额外任务点击事件
        /// </summary>
        /// <param name="tenantId"></param>
        private void ClickExtraEvent(int tenantId)
        {
            // Logs and returns when the clicked tenant has no extra entry.
            if (!ServiceServer.extraDic.ContainsKey(tenantId))
            {
                Debug.Log(string.Format("特殊任务异常 玩家ID {0}", tenantId));
                return;
            }
            var data = ServiceServer.extraDic[tenantId];
            var tenantData = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerTenantData(tenantId);
            ProtoVO.DemandDetail oldService = null;
            ProtoVO.DemandDetail newService = null;
            //服务信息获取
            foreach (var demand in tenantData.demands)
            {
                if (oldService == null)
                {
                    if (demand.demandId == data.serviceIndexId) oldService = demand;
                }
                else
                {
                    newService = demand;
                    break;
                }
            }
            SpeService(tenantId, tenantData, oldService, newService);
            ServiceServer.extraDic.Remove(tenantId);
        }

        /// <summary>
        /// 引导服务事件
        /// </summary>
        /// <param name="tran"></param>
        private void GuideServiceEvent(Transform tran)
        {
            // Simulates a tap on each service item whose transform matches. The loop does not stop
            // at the first match.
            foreach (var data in model.buildingServiceDic.Values)
            {
                if (!data.tran.Equals(tran)) continue;
                data.btn.OnPointerClick(null);
            }
        }

        /// <summary>
        /// 房产装修完毕事件
        /// </summary>
        /// <param name="tenantId"></param>
        private void OverFitUpEvent(int tenantId)
        {
            // Drops the tenant from the reforming state and from the server's fit-up furniture
            // table.
            model.reformingDic.Remove(tenantId);
            ServiceServer.fitUpFurnDic.Remove(tenantId);
        }

        /// <summary>
        /// 玩家属性刷新事件
        /// </summary>
        /// <param name="name"></param>
        private void PropertyUpdateEvent(string name)
        {
            // Only the coin property refreshes the level-up buttons, because affordability changes
            // the cost colour.
            if (name == "coin")
            {
                //房产升级按钮控制
                if (model.buildingType == BuildingType.House)
                {
                    // Each apartment's level-up frame is updated, but only while the house page is
                    // open.
                    for (int i = 0; i < model.serverApartmentDataList.Count; i++)
                    {
                        var apaData = model.serverApartmentDataList[i];
                        var data = model.GetHouseLvUpFrame(apaData.buildingId);
                        var lvConfig = model.buildingUpConfigDic[apaData.lvId];
                        //当前不是满级
                        if (lvConfig.LevelId != 0)
                        {
                            var nextLvConfig = model.buildingUpConfigDic[lvConfig.LevelId];
                            // The select button needs both the player level requirement and the
                            // develop unlock. Otherwise the normal button shows the required
                            // level.
                            bool canUpBuilding = Tiny.Singleton<GameData>.Instance.playerInfo.level >= nextLvConfig.UnlockLevel;
                            bool unlockDevelop = model.UnlockDevelopTip(data, nextLvConfig);
                            canUpBuilding &= unlockDevelop;
                            data.norBtnTran.gameObject.SetActive(!canUpBuilding);
                            data.sltBtnTran.gameObject.SetActive(canUpBuilding);
                            // Cost is "type_value"; for example, "1_5000" gives type 1 and value
                            // 5000. The shown cost turns red when CheckMoney fails.
                            var costArray = nextLvConfig.Cost.Split('_');
                            int costType = int.Parse(costArray[0]);
                            int costVal = int.Parse(costArray[1]);
                            if (canUpBuilding)
                            {
                                data.sltCost.text = Tools.MoneyChange(costVal);
                                //玩家当前不能升级
                                if (!Tiny.Singleton<GameData>.Instance.CheckMoney(costType, costVal))
                                {
                                    data.sltCost.color = new Color(0.8f, 0.2f, 0.2f, 1);
                                }
                                else
                                {
                                    data.sltCost.color = Color.white;
                                }
                            }
                            else data.norLv.text = "等级 " + nextLvConfig.UnlockLevel;
                            // The handler captures this iteration's apaData, nextLvConfig and
                            // cost, and CheckBuildingLvUp runs again before the upgrade request is
                            // sent.
                            data.lvUpBtn.onClick = (GameObject a, PointerEventData b) =>
                            {
                                if (!model.CheckBuildingLvUp(nextLvConfig, unlockDevelop, costType, costVal)) return;
                                AudioManager.Instance.PlayEffect("fw_build_upgrade");
                                MonoEngine.MonoSingleton<BattleModel>.Instance.ReqApartmentUpgrade(apaData.buildingId, 0);
                            };
                        }
                        else//已经是满级
                        {
                            data.tipTran.gameObject.SetActive(false);
                            data.norBtnTran.gameObject.SetActive(false);
                            data.sltBtnTran.gameObject.SetActive(false);
                        }
                    }
                }
                else if (model.buildingType == BuildingType.Building)
                {
                    //建筑升级按钮控制
                    var data = model.lvUpFrame;
                    // Uses the building currently shown by buildingLogic, so buildingData must be
                    // set whenever the building page is open.
                    var lvConfig = model.buildingUpConfigDic[buildingLogic.buildingData.lvId];
                    //当前不是满级
                    if (lvConfig.LevelId != 0)
                    {
                        var nextLvConfig = model.buildingUpConfigDic[lvConfig.LevelId];
                        bool canUpBuilding = Tiny.Singleton<GameData>.Instance.playerInfo.level >= nextLvConfig.UnlockLevel;
                        bool unlockDevelop = model.UnlockDevelopTip(data, nextLvConfig);
                        canUpBuilding &= unlockDevelop;
                        //显示升级按钮更新
                        data.norBtnTran.gameObject.SetActive(!canUpBuilding);
                        data.sltBtnTran.gameObject.SetActive(canUpBuilding);
                        var costArray = nextLvConfig.Cost.Split('_');
                        int costType = int.Parse(costArray[0]);
                        int costVal = int.Parse(costArray[1]);
                        if (canUpBuilding)
                        {
                            data.sltCost.text = Tools.MoneyChange(costVal);
                            //玩家当前不能升级
                            if (!Tiny.Singleton<GameData>.Instance.CheckMoney(costType, costVal))
                            {
                                data.sltCost.color = new Color(0.8f, 0.2f, 0.2f, 1);
                            }
                            else
                            {
                                data.sltCost.color = Color.white;
                            }
                        }
                        else data.norLv.text = "等级 " + nextLvConfig.UnlockLevel;
                        // Same checks as the house branch, then the upgrade request for the shown
                        // building.
                        data.lvUpBtn.onClick = (GameObject a, PointerEventData b) =>
                        {
                            if (!model.CheckBuildingLvUp(nextLvConfig, unlockDevelop, costType, costVal)) return;
                            AudioManager.Instance.PlayEffect("fw_build_upgrade");
                            MonoEngine.MonoSingleton<BattleModel>.Instance.ReqBuildUpgrade(buildingLogic.buildingData.buildingId, 0);
                        };
                    }
                    else//已经是满级
                    {
                        data.tipTran.gameObject.SetActive(false);
                        data.norBtnTran.gameObject.SetActive(false);
                        data.sltBtnTran.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Each queue is walked backwards so RemoveAt does not skip the next element.
        /// </summary>
        private void Update()
        {
            //检测进入人物装修队列状态
            if (lineUpList.Count != 0)
            {
                for (int i = lineUpList.Count - 1; i >= 0; i--)
                {
                    var data = lineUpList[i];
                    // A flight is dropped at once when the page is no longer a building page or
                    // the demand belongs to another building.
                    if (model.buildingType != BuildingType.Building || model.requireConfigDic[data.serviceData.serviceData.demandConfId].BelongBuilding != buildingLogic.buildingData.buildingId)
                    {
                        lineUpList.RemoveAt(i);
                        model.RecoveryItem(data.fx);
                        continue;
                    }
                    data.time += Time.deltaTime;
                    if (data.time > model.LineUpFxTime)
                    {
                        lineUpList.RemoveAt(i);
                        model.RecoveryItem(data.fx);
                        continue;
                    }
                    if (!data.over)
                    {
                        // The icon arrives after LineUpFxTime minus 0.5 seconds and the effect
                        // stays until LineUpFxTime. For example, 1.5 means arrival at 1.0 and
                        // recovery at 1.5.
                        float per = data.time / (model.LineUpFxTime - 0.5f);
                        per = Mathf.Clamp(per, 0, 1);
                        data.fxIconTran.position = data.oriVtr + per * data.slotVtr;
                        if (per >= 1)
                        {
                            // The over flag makes SetSlotValue run once, when the icon reaches the
                            // slot.
                            data.over = true;
                            buildingLogic.SetSlotValue(data.serviceData);
                        }
                    }
                }
            }

            //检测服务特效时间 结束回收
            if (serviceOverFxList.Count != 0)
            {
                for (int i = serviceOverFxList.Count - 1; i >= 0; i--)
                {
                    var item = serviceOverFxList[i];
                    item.runTime += Time.deltaTime;
                    // When the blast time is up, the slot item is reset to an empty slot: no
                    // tenant, no text, no icons and zeroed timers.
                    if (item.runTime >= model.serviceOverFxTime)
                    {
                        serviceOverFxList.RemoveAt(i);
                        item.tenantId = 0;
                        item.time.text = string.Empty;
                        item.icon.gameObject.SetActive(false);
                        item.tenantTran.gameObject.SetActive(false);
                        item.fxTran.gameObject.SetActive(false);
                        item.cacheTime = 0;
                        item.runTime = 0;
                        item.fxBlast.gameObject.SetActive(false);
                    }
                }
            }
            //装修完成特效
            if (reformOverFxList.Count != 0)
            {
                for (int i = reformOverFxList.Count - 1; i >= 0; i--)
                {
                    var data = reformOverFxList[i];
                    data.time += Time.deltaTime;
                    if (data.time >= model.serviceOverFxTime)
                    {
                        reformOverFxList.RemoveAt(i);
                        model.RecoveryItem(data.fx);
                        // After the fit-up effect, the house items are laid out again and the
                        // fit-up item is recovered.
                        houseLogic.TypesettingHouseItem(data.tenantId);
                        model.RecoveryFitUp(data.tenantId);
                    }
                }
            }
            //检测装修完成队列状态
            if (model.addFurnList.Count != 0)
            {
                for (int i = model.addFurnList.Count - 1; i >= 0; i--)
                {
                    var data = model.addFurnList[i];
                    data.time += Time.deltaTime;
                    if (data.time > model.addFurnTime)
                    {
                        model.addFurnList.RemoveAt(i);
                        // Entries are removed when their time is up, but furniture is revealed
                        // only if the house page is still open.
                        if (model.buildingType != BuildingType.House) continue;
                        if (data.item == null) Debug.Log("家具异常 " + data.tenantId);
                        else
                        {
                            data.item.SetState(FurnitureState.View);
                            var fx = loader.Instantiate(ServicePrefabName.ShowFurnFx, tran);
                            fx.transform.position = data.item.transform.position;
                            model.SetNorFx(fx, 1f);
                        }
                    }
                }
            }
            //通用特效检测
            if (model.norFxList.Count != 0)
            {
                for (int i = model.norFxList.Count - 1; i >= 0; i--)
                {
                    var data = model.norFxList[i];
                    data.runTime += Time.deltaTime;
                    // Generic effects registered through SetNorFx are recovered once runTime
                    // passes their totalTime.
                    if (data.runTime > data.totalTime)
                    {
                        model.norFxList.Remove(data);
                        model.RecoveryItem(data.fx);
                    }
                }
            }
        }

        /// <summary>
        /// 获取红点
        /// </summary>
        private void GetRedPot()
        {
            // Rebuilds every building's entry from scratch. The seat count starts at the level's
            // UnlockSeat.
            model.redPotDic.Clear();
            foreach (var buildingData in model.serverBuildingDataList)
            {
                var dr = model.buildingUpConfigDic[buildingData.lvId];
                RedPotData redData = new RedPotData();
                redData.buildingId = buildingData.buildingId;
                redData.hasService = false;
                redData.seatCount = dr.UnlockSeat;
                redData.redPot = false;
                model.redPotDic.Add(buildingData.buildingId, redData);
            }
            model.houseRedPot = false;
            HelperData.RedPotTenantList.Clear();
            foreach (var tenant in model.serverTenantDataList)
            {
                // Tenants with a pending extra service are left out of all red pots.
                if (ServiceServer.extraDic.ContainsKey(tenant.tenantId)) continue;
                foreach (var service in tenant.demands)
                {
                    // For each tenant, only the first demand in state 1 or state 0 counts.
                    if (service.state == 1)
                    {
                        if (service.demandType != 2000) break;
                        // An in-progress demand of type 2000 takes one seat at its building.
                        model.redPotDic[service.buildingId].seatCount--;
                        break;
                    }
                    //等待服务
                    else if (service.state == 0)
                    {
                        //房产
                        if (service.demandType == 1000)
                        {
                            // A waiting house demand lights the house dot and lists the tenant for
                            // the helper.
                            model.houseRedPot = true;
                            HelperData.RedPotTenantList.Add(tenant.tenantId);
                            break;
                        }
                        var buildingData = model.serverBuildingDataList.Find(a => a.buildingId == service.buildingId);
                        if (buildingData == null) break;
                        var dr = model.buildingUpConfigDic[buildingData.lvId];
                        // A waiting demand counts only if its config id is in the building level's
                        // UnlockServiceId list.
                        if (System.Array.IndexOf(dr.UnlockServiceId.Split(','), service.demandConfId.ToString()) < 0) break;
                        if (model.redPotDic.ContainsKey(service.buildingId))
                        {
                            model.redPotDic[service.buildingId].hasService = true;
                            model.redPotDic[service.buildingId].tenantList.Add(tenant.tenantId);
                            HelperData.RedPotTenantList.Add(tenant.tenantId);
                        }
                        break;
                    }
                }
            }
            //检测红点
            foreach (var item in model.redPotDic)
            {
                // A dot shows only with a waiting service and a free seat. For example, UnlockSeat
                // 3 with 3 busy seats gives 0, so there is no dot.
                item.Value.redPot = item.Value.hasService && item.Value.seatCount > 0;
            }
            SetRedPot();
            CheckAndSendRedPot();
        }

        /// <summary>
        /// 红点刷新
        /// </summary>
        /// <param name="buildingId"></param>
        private void RefreshRedPot(int buildingId)
        {
            // Updates a single building, or the house flag, instead of rebuilding everything.
            var dr = model.buildingConfigDic[buildingId];
            //刷新房产红点
            if (dr.Type == 2)
            {
                model.houseRedPot = false;
                // The house flag becomes true at the first tenant whose first active demand is a
                // waiting type 1000 demand. Extra-service tenants are not skipped here.
                foreach (var tenant in model.serverTenantDataList)
                {
                    foreach (var service in tenant.demands)
                    {
                        if (service.state == 1)
                        {
                            break;
                        }
                        else if (service.state == 0)
                        {
                            if (service.demandType == 1000)
                            {
                                model.houseRedPot = true;
                            }
                            break;
                        }
                    }
                    if (model.houseRedPot)
                    {
                        break;
                    }
                }
            }
            else
            {
                //赋值座位数
                foreach (var buildingData in model.serverBuildingDataList)
                {
                    // Only the matching building is recomputed. Here any in-progress demand at the
                    // building takes a seat, whatever its type.
                    if (buildingData.buildingId != buildingId) continue;
                    var upDr = model.buildingUpConfigDic[buildingData.lvId];
                    model.redPotDic[buildingData.buildingId].seatCount = upDr.UnlockSeat;
                    model.redPotDic[buildingData.buildingId].hasService = false;
                    foreach (var tenant in model.serverTenantDataList)
                    {
                        foreach (var service in tenant.demands)
                        {
                            if (service.state == 1)
                            {
                                if (service.buildingId == buildingData.buildingId) model.redPotDic[buildingData.buildingId].seatCount--;
                                break;
                            }
                            //等待服务
                            else if (service.state == 0)
                            {
                                var buildDr = model.buildingUpConfigDic[buildingData.lvId];
                                if (System.Array.IndexOf(buildDr.UnlockServiceId.Split(','), service.demandConfId.ToString()) < 0) break;
                                if (service.buildingId == buildingData.buildingId) model.redPotDic[buildingData.buildingId].hasService = true;
                                break;
                            }
                        }
                    }
                }
                var data = model.redPotDic[buildingId];
                // The same rule as GetRedPot: a waiting service and a free seat.
                data.redPot = data.hasService && data.seatCount > 0;
            }
            SetRedPot();
        }

        /// <summary>
        /// 设置红点显示
        /// </summary>
        private void SetRedPot()
        {
            houseBtn.redPot.gameObject.SetActive(model.houseRedPot);
            // Each button's buildingId, taken from the config TypeId, is used as a redPotDic key,
            // so it must match a server building id.
            foreach (var btn in buildBtnList) btn.redPot.gameObject.SetActive(model.redPotDic[btn.buildingId].redPot);
        }

        /// <summary>
        /// 检测服务气泡
        /// </summary>
        private void CheckAndSendRedPot()
        {
            // True if the house dot or any building dot is lit.
            bool has = false;
            if (model.houseRedPot) has = true;
            else
            {
                foreach (var item in model.redPotDic.Values)
                {
                    if (item.redPot)
                    {
                        has = true;
                        break;
                    }
                }
            }
            BattleServerSignal.ServiceRedPotSignal.Dispatch(has);
        }

        /// <summary>
        /// 刷新红点事件
        /// </summary>
        private void RefreshRedPotEvent()
        {
            // Full recompute, triggered by the RefreshRedPot signal and by the one-shot countdown
            // callback.
            GetRedPot();
            CheckAndSendRedPot();
        }

        /// <summary>
        /// 清理装修特效
        /// </summary>
        public void ReformOverFxClear()
        {
            // Fit-up effects go back to the pool before the list is emptied.
            foreach (var item in reformOverFxList) model.RecoveryItem(item.fx);
            reformOverFxList.Clear();
        }

        /// <summary>
        /// 清理服务特效
        /// </summary>
        public void ServiceOverFxClear()
        {
            // Only empties the list; the slot items are not reset here, and Update simply stops
            // timing them.
            serviceOverFxList.Clear();
        }

        /// <summary>
        /// 隐藏界面事件
        /// </summary>
        public override void HideViewEvent()
        {
            base.HideViewEvent();
            AudioManager.Instance.PlayEffect("ui_close");
            tran.gameObject.SetActive(false);
            //重置界面
            model.buildingType = BuildingType.None;
            model.RecoveryVary();
            model.ExitHouse();
            // Clearing the jump ids makes the next ShowViewEvent open the first button unless a
            // new jump is set.
            ServiceServer.openBuildingId = 0;
            ServiceServer.sltServiceId = 0;
            // Clearing the selected button lets the next tap on any button open its page.
            model.botBtnTran = null;
            for (int i = lineUpList.Count - 1; i >= 0; i--)
            {
                model.RecoveryItem(lineUpList[i].fx);
                lineUpList.RemoveAt(i);
            }
            for (int i = reformOverFxList.Count - 1; i >= 0; i--)
            {
                model.RecoveryItem(reformOverFxList[i].fx);
                reformOverFxList.RemoveAt(i);
            }
            // Pending furniture reveals are dropped without showing their effects.
            for (int i = model.addFurnList.Count - 1; i >= 0; i--)
            {
                model.addFurnList.RemoveAt(i);
            }
            for (int i = model.norFxList.Count - 1; i >= 0; i--)
            {
                model.RecoveryItem(model.norFxList[i].fx);
                model.norFxList.RemoveAt(i);
            }
            MapContext.Instance.OpenView<MapView>(true);
            MainCityContext.Instance.OpenView<MainCityView>(true);
            MainCityTopContext.Instance.OpenView<MainCityTopView>(true);
            // Sends the red pot state last computed, so outside views match it after the screen
            // closes.
            CheckAndSendRedPot();
            Tiny.Singleton<SignalManager>.Instance.RestoreMainCityBtn.Dispatch();
            HelperSignal.CloseTenantViewSignal.Dispatch();
        }

        /// <summary>
        /// Runs OnDispose so no signal keeps calling a destroyed view, then deregisters the view by
        /// its type name.
        /// </summary>
        private void OnDestroy()
        {
            OnDispose();
            MainEntrance.DesView(GetType().Name);
        }
    }
}
