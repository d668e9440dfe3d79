/*
 * Builds and positions screen-space overlays that follow objects on the 2D battle map. These are
 * one demand bubble per tenant, activity tips with countdowns, and per-house lists of service
 * items. Battle, server, activity and CountDown signals create, remove, show, hide and refresh
 * these overlays; they are subscribed in Awake and released in OnDestroy. Every frame, Update
 * projects tenant and house transforms through UIUtil.WorldToUIPoint, ticks activity countdowns
 * and feeds house progress into each item's material. Tenant bubbles are kept in a two-way map so
 * clicks resolve back to their tenant, and house items are keyed by building typeId and
 * runtime-data hash.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine.UI;
using VO = ProtoVO;

namespace Tiny.Gamelogic
{
    public class MapView : UnityGuiView<MapModel>
    {
        [UIPath("HudRoot")] public RectTransform hudRoot;
        [UIPath("HudRoot/ItemCache")] public GameObject itemCache;
        [UIPath("OpenHouseBtn")] public PointerClickListener openHouseBtn;
        [UIPath("OpenHouseBtn/Btn")] public RectTransform houseBtn;
        [UIPath("HouseRoot")] public RectTransform houseRoot;
        [UIPath("HouseRoot/ItemCache")] public GameObject itemHouseCache;
        [UIPath("HouseRoot/ItemList")] public GameObject itemHouseListCache;
        [UIPath("Mask")] public RectTransform mask;
        /// <summary>
        /// Last countdown string produced in Update; reused for the tip text and the quest or expo
        /// time signals.
        /// </summary>
        private string npcHubTime;
        /// <summary>
        /// Two-way map: Update looks up by tenant to position a bubble, and OnClickHud looks up by
        /// RectTransform to find the tenant.
        /// </summary>
        private DictionaryOneToOne<Tenant2D, RectTransform> hudDic = new DictionaryOneToOne<Tenant2D, RectTransform>();
        /// <summary>
        /// At most one extra-demand effect per bubble. UpdateHud and OperatTenantExtra destroy the
        /// previous effect before adding or replacing one.
        /// </summary>
        private DictionaryOneToOne<RectTransform, GameObject> extraEffectDic = new DictionaryOneToOne<RectTransform, GameObject>();
        /// <summary>
        /// Iterated by Update each frame; AddHud and RemoveHud keep it in step with hudDic, so
        /// every entry has a bubble.
        /// </summary>
        private List<Tenant2D> tenantList = new List<Tenant2D>();
        /// <summary>
        /// Holds the state the next OnClickHouse call will apply, not the current one, because
        /// OnClickHouse inverts it after applying.
        /// </summary>
        private bool openHouseView = true;
        /// <summary>
        /// Added to the projected tenant point, so bubbles and activity tips sit 130 units above
        /// the tenant anchor.
        /// </summary>
        public Vector2 hudOffset = new Vector2(0, 130);
        private UnityEngine.Camera uiCamera => UIManager.Instance.uiCamera;
        private UnityEngine.Camera camera2D => BattleManager.Instance.camera2D.eyeCamera;

        /// <summary>
        /// These three are written by SetArea and read by CalculateArea.
        /// </summary>
        private float m_halfWidth;
        private float m_halfHeight;
        private float m_canvasScale;
        /// <summary>
        /// Per building typeId, the container for that building's service items; created on demand
        /// in UpdateHouseHud.
        /// </summary>
        private Dictionary<int, GameObject> houseHudRootDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Keyed by RunTimeData.GetHashCode(). houseHudInfoList holds the same entries so Update
        /// can walk them by index.
        /// </summary>
        private Dictionary<int, HouseHudInfo> houseHudInfoDic = new Dictionary<int, HouseHudInfo>();
        private List<HouseHudInfo> houseHudInfoList = new List<HouseHudInfo>();
        /// <summary>
        /// Scratch list reused per building in UpdateHouseHud to collect items to remove without
        /// changing houseHudInfoList while scanning it.
        /// </summary>
        private List<HouseHudInfo> surplusKeyList = new List<HouseHudInfo>();
        protected override void Awake()
        {
            base.Awake();
            BattlesSignal.onAddTenant.AddListener(AddHud);
            BattlesSignal.onRemoveTenant.AddListener(RemoveHud);
            BattlesSignal.onShowTenant.AddListener(ShowHud);
            BattlesSignal.onHideTenant.AddListener(HideHud);
            BattleServerSignal.onCompleteTenant.AddListener(OnTenantComplete);
            BattleServerSignal.onTenantOperate.AddListener(UpdateHud);
            ActivitySignal.AddAcitivtyTenantSignal.AddListener(AddActivityTenantEvent);
            ActivitySignal.StartActivitySignal.AddListener(StartActivityEvent);
            CountDown.OverServiceSignal.AddListener(OperatTenantExtra);
            ActivitySignal.RequestActTimeSignal.AddListener(RequestActTimeEvent);
            // A plain C# event rather than a signal, so it is detached with -= in OnDestroy.
            Singleton<CountDown>.Instance.UpdateTenantInBuildingAction += UpdateHouseHud;

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            BattlesSignal.onAddTenant.RemoveListener(AddHud);
            BattlesSignal.onRemoveTenant.RemoveListener(RemoveHud);
            BattlesSignal.onShowTenant.RemoveListener(ShowHud);
            BattlesSignal.onHideTenant.RemoveListener(HideHud);
            BattleServerSignal.onCompleteTenant.RemoveListener(OnTenantComplete);
            BattleServerSignal.onTenantOperate.RemoveListener(UpdateHud);
            ActivitySignal.AddAcitivtyTenantSignal.RemoveListener(AddActivityTenantEvent);
            ActivitySignal.StartActivitySignal.RemoveListener(StartActivityEvent);
            CountDown.OverServiceSignal.RemoveListener(OperatTenantExtra);
            ActivitySignal.RequestActTimeSignal.RemoveListener(RequestActTimeEvent);
            Singleton<CountDown>.Instance.UpdateTenantInBuildingAction -= UpdateHouseHud;
        }

        public override void OnInjectComplete(List<object> components)
        {
            base.OnInjectComplete(components);
            // The three templates stay hidden; only clones made from them are shown.
            itemCache.SetActive(false);
            itemHouseCache.SetActive(false);
            itemHouseListCache.SetActive(false);
            openHouseBtn.onClick = OnClickHouse;
            // A missing key defaults to open, and any stored value other than "true" means closed.
            if (PlayerPrefs.HasKey("openHouseHud"))
            {
                if (PlayerPrefs.GetString("openHouseHud") == "true")
                {
                    openHouseView = true;
                }
                else
                {
                    openHouseView = false;
                }
            }
            else
            {
                openHouseView = true;
            }
            // Applies the loaded state at once, then flips openHouseView so the player's first
            // click toggles it. Example: stored "false" grays the button, hides houseRoot,
            // rewrites "false" and leaves openHouseView true, so the next click opens the panel.
            OnClickHouse(openHouseBtn.gameObject);
        }

        private void OnClickHouse(GameObject go)
        {
            if (openHouseView)
            {
                // Open state: knob at x = +18, normal material, panel shown; the closed branch
                // uses x = -18 and the gray material.
                houseBtn.anchoredPosition = new Vector2(18f, 0f);
                houseBtn.GetComponent<Image>().material = null;
                houseRoot.gameObject.SetActive(true);
                PlayerPrefs.SetString("openHouseHud", "true");
            }
            else
            {
                houseBtn.anchoredPosition = new Vector2(-18f, 0f);
                houseBtn.GetComponent<Image>().material = resourceLoader.LoadGrayMaterial();
                houseRoot.gameObject.SetActive(false);
                PlayerPrefs.SetString("openHouseHud", "false");
            }
            openHouseView = !openHouseView;
        }

        protected override void Update()
        {
            base.Update();
            for (int i = 0; i < tenantList.Count; i++)
            {
                var tenant = tenantList[i];
                var hud = hudDic.GetByFirst(tenant);
                // Requires every tenant in tenantList to still have a transform; the bubble is
                // placed at the projected point plus hudOffset.
                var position = UIUtil.WorldToUIPoint(hudRoot, tenant.transform, uiCamera, camera2D);
                hud.anchoredPosition = position + hudOffset;
            }

            for (int i = 0; i < Singleton<ActivityData>.Instance.activityTipList.Count; i++)
            {
                var position = UIUtil.WorldToUIPoint(hudRoot, Singleton<ActivityData>.Instance.activityTipList[i].tenant.transform, uiCamera, camera2D);
                Singleton<ActivityData>.Instance.activityTipList[i].tran.anchoredPosition = position + hudOffset;
                if (Singleton<ActivityData>.Instance.activityTipList[i].startTime != 0)
                {
                    // Remaining seconds = keepTime × 60 − (seconds since 1970-01-01 converted to
                    // local time − startTime). Example: keepTime 30 with startTime 100 s ago gives
                    // 1800 − 100 = 1700.
                    float retTime = (Singleton<ActivityData>.Instance.activityTipList[i].keepTime * 60) - ((long)(DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime((new DateTime(1970, 1, 1)))).TotalSeconds - Singleton<ActivityData>.Instance.activityTipList[i].startTime);
                    // cacheTime stores the last whole-second value, so the text and signals
                    // refresh once per second rather than every frame.
                    if (Singleton<ActivityData>.Instance.activityTipList[i].cacheTime != (int)retTime)
                    {
                        Singleton<ActivityData>.Instance.activityTipList[i].cacheTime = (int)retTime;
                        // Negative remaining time shows as "00:00:00"; otherwise the seconds are
                        // formatted with ':' separators.
                        npcHubTime = retTime > 0 ? Timers.vp_TimeUtility.TimeToStringByHMS(retTime,':') : "00:00:00";
                        Singleton<ActivityData>.Instance.activityTipList[i].time.text = npcHubTime;
                        // Type 1001 also broadcasts on QuestActTimeSignal and type 1002 on
                        // ExpoActTimeSignal; other types only update their own tip text.
                        if (Singleton<ActivityData>.Instance.activityTipList[i].typeId == 1001)
                        {
                            ActivitySignal.QuestActTimeSignal.Dispatch(npcHubTime);
                        }
                        else if (Singleton<ActivityData>.Instance.activityTipList[i].typeId == 1002)
                        {
                            ActivitySignal.ExpoActTimeSignal.Dispatch(npcHubTime);
                        }
                        // The (int) cast truncates toward zero, so removal is requested while the
                        // remaining time lies strictly between −1 and 1 second.
                        if (Singleton<ActivityData>.Instance.activityTipList[i].cacheTime == 0)
                        {
                            ActivitySignal.RemoveAcitivtyTenantSignal.Dispatch(Singleton<ActivityData>.Instance.activityTipList[i].typeId);
                        }
                    }
                }
            }

            var houseList = BattleManager.Instance.houseList;
            for (int i = 0; i < houseList.Count; i++)
            {
                var house = houseList[i];
                // Only unlocked houses whose item container already exists in houseHudRootDic are
                // moved; UpdateHouseHud creates the containers.
                if (house.unLock && house.hudRoot != null && houseHudRootDic.ContainsKey(house.buildData.typeId))
                {
                    var uiPos = UIUtil.WorldToUIPoint(houseRoot, house.hudRoot, uiCamera, camera2D);
                    houseHudRootDic[house.buildData.typeId].GetComponent<RectTransform>().anchoredPosition = uiPos;
                }
            }

            for (int i = 0; i < houseHudInfoList.Count; i++)
            {
                var info = houseHudInfoList[i];
                // The shader's _CD value is progressTime scaled by 0.65; e.g. progressTime 1 sends
                // 0.65.
                info.matCD.SetFloat("_CD", info.runTimeData.progressTime * 0.65f);
            }
        }

        public void AddHud(Tenant2D tenant)
        {
            if (!hudDic.ContainsByFirst(tenant))
            {
                GameObject newHud = UnityEngine.Object.Instantiate(itemCache, hudRoot);
                // The clone is parked at (999, 999) until the next Update projects it over its
                // tenant. It is named after the tenant's eId.
                newHud.GetComponent<RectTransform>().anchoredPosition = new Vector2(999f, 999f);
                newHud.SetActive(true);
                newHud.name = tenant.tenantData.eId.ToString();
                if (tenant.tenantData.cfg.RentType == 3)
                {
                    // The FastNeed marker is shown only for tenants whose config RentType is 3.
                    newHud.transform.Find("FastNeed").gameObject.SetActive(true);
                }
                else
                {
                    newHud.transform.Find("FastNeed").gameObject.SetActive(false);
                }
                // The click handler later resolves this RectTransform back to its tenant through
                // hudDic.
                PointerClickListener.Get(newHud).onClick += OnClickHud;
                hudDic.Add(tenant, newHud.GetComponent<RectTransform>());
                tenantList.Add(tenant);

                var tenantId = tenant.tenantData.serverData.tenantId;
                // Duplicate adds are ignored by the check above. A completed tenant gets a refresh
                // seeded from its last demand; otherwise a refresh is made only when some demand
                // has state 0.
                if (BattleModel.Instance.CountTenantComplete(tenantId))
                {
                    //补偿一个开始的需求气泡
                    var demands = tenant.tenantData.serverData.demands;
                    if (demands.Count > 0)
                    {
                        var lastIndex = demands[demands.Count - 1].demandId;
                        UpdateHud(tenantId, lastIndex, 0);
                    }
                    else
                    {
                        // With no demands, only an error is logged and the bubble keeps the
                        // template's icon.
                        UnityEngine.Debug.LogError("TenantId=" + tenant.tenantData.eId + "TenantCfgId=" + tenant.tenantData.cfg.TypeId + "  该租客没有需求  demands.Count=》" + demands.Count);
                    }
                }
                else
                {
                    var demand = tenant.tenantData.serverData.demands.Find(x => x.state.Equals(0));
                    if (demand != null)
                    {
                        UpdateHud(tenantId, demand.demandId, 0);
                    }
                }
            }
        }
        public void RemoveHud(Tenant2D tenant)
        {
            if (hudDic.ContainsByFirst(tenant))
            {
                var hud = hudDic.GetByFirst(tenant);
                // The effect was instantiated under the bubble, so destroying the bubble below
                // also removes it; only the map entry needs dropping here.
                if (extraEffectDic.ContainsByFirst(hud))
                {
                    extraEffectDic.RemoveByFirst(hud);
                }
                UnityEngine.Object.Destroy(hud.gameObject);
                hudDic.RemoveByFirst(tenant);
                tenantList.Remove(tenant);
            }
            // Activity data for the tenant is cleared even when it had no bubble.
            Singleton<ActivityData>.Instance.ClearTenant(tenant);
        }
        public void UpdateHud(int tenantId, int demandId, int state, int startTime = -1)
        {
            // GetTenant2D must return a tenant; the error log below reads its data when no bubble
            // is registered.
            var tenant = BattleManager.Instance.GetTenant2D(tenantId);

            if (!hudDic.ContainsByFirst(tenant))
            {
                UnityEngine.Debug.LogError("找不到租客Hud tenantId= " + tenant.tenantData.eId);
                return;
            }

            VO.DemandDetail demand = null;
            // State 0 or 2 picks the first demand with state 0, state 1 picks the first with state
            // 1, and any other state picks none.
            if (state == 0 || state == 2)
            {
                demand = tenant.tenantData.serverData.demands.Find(x => x.state.Equals(0));
            }
                
            if (state == 1)
            {
                demand = tenant.tenantData.serverData.demands.Find(x => x.state.Equals(1));
            }

            var hud = hudDic.GetByFirst(tenant);

            if (extraEffectDic.ContainsByFirst(hud))
            {
                // An extra-demand effect hides the normal icon, so it is destroyed here before the
                // icon is re-shown.
                resourceLoader.DestroyInstance(extraEffectDic.GetByFirst(hud), 0);
                extraEffectDic.RemoveByFirst(hud);
            }
            hud.Find("Icon").gameObject.SetActive(true);
            if (demand == null)
            {
                // With no match, the last demand is used, which needs a non-empty demand list.
                demand = tenant.tenantData.serverData.demands[tenant.tenantData.serverData.demands.Count - 1];
            }
            // demandType 1000 takes its icon from BuildingDecorationConfig by decorationId, and
            // 2000 from RentRequireConfig by demandConfId. Other types keep the previous sprite.
            if (demand.demandType == 1000)
            {
                var config = Singleton<ConfigManager>.Instance.Get<BuildingDecorationConfig>(demand.decorationId);
                hud.Find("Icon").GetComponent<Image>().sprite = resourceLoader.LoadSprite(config.RequireIcon);
            }
            if (demand.demandType == 2000)
            {
                var config = Singleton<ConfigManager>.Instance.Get<RentRequireConfig>(demand.demandConfId);
                hud.Find("Icon").GetComponent<Image>().sprite = resourceLoader.LoadSprite(config.RequireIcon);
            }
            // Bg2 marks a tenant counted as complete; Bg1 is used otherwise.
            if (BattleModel.Instance.CountTenantComplete(tenant.tenantData.eId))
            {
                hud.Find("Bg1").gameObject.SetActive(false);
                hud.Find("Bg2").gameObject.SetActive(true);
            }
            else
            {
                hud.Find("Bg1").gameObject.SetActive(true);
                hud.Find("Bg2").gameObject.SetActive(false);
            }
        }
        private void AddActivityTenantEvent(Tenant2D tenant, ActivityConfig config, int startTime)
        {
            // Creates a tip under hudRoot and registers it in ActivityData's list, where Update
            // positions it and runs its countdown.
            var go = resourceLoader.Instantiate("ActivityTenantTip", hudRoot, false);
            TenantActivityTip act = new TenantActivityTip();
            act.typeId = config.TypeId;
            act.tran = go.transform as RectTransform;
            act.tenant = tenant;
            act.icon = act.tran.Find("Icon").GetComponent<Image>();
            act.btn = EventTriggerListenerPlus.Get(act.tran);
            act.timeTran = act.tran.Find("TimeFrame");
            act.time = act.tran.Find("TimeFrame/Text").GetComponent<Text>();
            act.icon.sprite = resourceLoader.LoadSprite(config.Icon);
            // Clicking the tip dispatches EnterActivitySignal with the activity's config TypeId.
            act.btn.onClick = (a, b) =>
            {
                BattleServerSignal.EnterActivitySignal.Dispatch(config.TypeId);
            };
            act.startTime = startTime;
            // Duration is treated as minutes: Update multiplies keepTime by 60.
            act.keepTime = config.Duration;
            act.time.text = "";
            // A startTime of 0 or less hides the timer. Update ticks a tip only when startTime is
            // non-zero, so a tip added with 0 waits for StartActivityEvent.
            act.timeTran.gameObject.SetActive(startTime>0);
            Singleton<ActivityData>.Instance.activityTipList.Add(act);
        }
        private void StartActivityEvent(int actType,int startTime)
        {
            // Only the first tip of that type is updated; an unknown type is ignored.
            var data = Singleton<ActivityData>.Instance.activityTipList.Find(a => a.typeId == actType);
            if (data == null)
            {
                return;
            }
            data.startTime = startTime;
            data.timeTran.gameObject.SetActive(true);
        }

        public void OnTenantComplete(VO.TenantDemand tenantDemand)
        {
            var tenant = BattleManager.Instance.GetTenant2D(tenantDemand.tenantId);
            // Assumes the tenant has a bubble; GetByFirst is called without a containment check.
            var hud = hudDic.GetByFirst(tenant);
            hud.gameObject.SetActive(false);
        }
        public void ShowHud(Tenant2D tenant)
        {
            if (hudDic.ContainsByFirst(tenant))
            {
                hudDic.GetByFirst(tenant).gameObject.SetActive(true);
            }
        }
        public void HideHud(Tenant2D tenant)
        {
            if (hudDic.ContainsByFirst(tenant))
            {
                hudDic.GetByFirst(tenant).gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Both overloads look up without checking, so they rely on the tenant having a bubble.
        /// </summary>
        public RectTransform GetTenantHud(Tenant2D tenant)
        {
            return hudDic.GetByFirst(tenant);
        }
        public RectTransform GetTenantHud(int eId)
        {
            return hudDic.GetByFirst(BattleManager.Instance.GetTenant2D(eId));
        }

        private void OperatTenantExtra(int tenantId,int demandId)
        {
            var tenant = BattleManager.Instance.GetTenant2D(tenantId);
            var demand = BattleModel.Instance.GetServerDemandData(tenantId, demandId);
            var nextDemand = BattleModel.Instance.GetNextStartDemand(tenantId);
            var hud = hudDic.GetByFirst(tenant);
            var config = Singleton<ConfigManager>.Instance.Get<RentRequireConfig>(demand.demandConfId);
            // Applies only when the finished demand is complete and the tenant's next start demand
            // is flagged extra. The icon is then replaced by the emoji effect from the finished
            // demand's RentRequireConfig.
            if (nextDemand != null && nextDemand.extraDemand && demand.isComplete)
            {
                if (extraEffectDic.ContainsByFirst(hud))
                {
                    resourceLoader.DestroyInstance(extraEffectDic.GetByFirst(hud), 0);
                    extraEffectDic.RemoveByFirst(hud);
                }
                hud.Find("Icon").gameObject.SetActive(false);
                // Placed 10 units above the bubble's centre and tracked so UpdateHud and RemoveHud
                // can clear it.
                var effect = resourceLoader.Instantiate(config.ExtraRequireIdEmoji, hud, false);
                effect.transform.localPosition = new Vector3(0, 10f, 0);
                extraEffectDic.Add(hud, effect);
            }
        }
        void OnClickHud(GameObject hud)
        {
            // Clicks on objects that are not registered bubbles are ignored.
            if (!hudDic.ContainsBySecond(hud.GetComponent<RectTransform>()))
            {
                return;
            }
            var tenant = hudDic.GetBySecond(hud.GetComponent<RectTransform>());
            Debug.Log("点击角色 ="+ tenant);
            // A tenant waiting on an extra demand dispatches onClickTenant; any other tenant opens
            // the demand view and notifies the helper signal.
            if (IsExtraDemand(tenant))
            {
                BattlesSignal.onClickTenant.Dispatch(tenant.tenantData.eId);
            }
            else
            {
                Singleton<TenantDataManager2>.Instance.OpenTenantDemand(tenant.tenantData.eId);
                HelperSignal.ClickTenantHubSignal.Dispatch();
            }
        }
        /// <summary>
        /// Mirrors OperatTenantExtra's condition but finds the finished demand as the first demand
        /// with state 1.
        /// </summary>
        private bool IsExtraDemand(Tenant2D tenant2D)
        {
            var complete = tenant2D.tenantData.serverData.demands.Find(x => x.state.Equals(1));
            var nextDemand = BattleModel.Instance.GetNextStartDemand(tenant2D.tenantData.eId);
            if (complete != null && complete.isComplete && nextDemand != null && nextDemand.extraDemand)
            {
                return true;
            }
            return false;
        }

        private void RequestActTimeEvent()
        {
            foreach (var tip in Singleton<ActivityData>.Instance.activityTipList)
            {
                // Zeroing cacheTime makes the next Update re-send text and time signals, unless
                // the truncated remaining time is itself 0.
                tip.cacheTime = 0;
            }
        }

        /// <summary>
        /// Whenever this view is disabled, the battle manager's unlock tip is hidden.
        /// </summary>
        void OnDisable()
        {
            BattleManager.Instance.HideTipUnlock();
        }

        /// <summary>
        /// Syncs service items for each unlocked building. The container is created on first sight,
        /// and if the building has an entry, items whose runtime data left the list are destroyed
        /// and new data gets new items. Example: shown A, B and incoming B, C: A is removed, B
        /// kept, C created. Buildings with no entry keep their items unchanged.
        /// </summary>
        public void UpdateHouseHud(Dictionary<int, List<RunTimeData>> runTimeDataDic)
        {
            var houseList = BattleManager.Instance.houseList;
            for (int i = 0; i < houseList.Count; i++)
            {
                var house = houseList[i];
                if (house.unLock)
                {
                    int buildingId= house.buildData.typeId;
                    if (!houseHudRootDic.ContainsKey(house.buildData.typeId))
                    {
                        var rootHud = UnityEngine.Object.Instantiate(itemHouseListCache, houseRoot);
                        rootHud.SetActive(true);
                        houseHudRootDic.Add(house.buildData.typeId, rootHud);
                    }
                    if (runTimeDataDic.ContainsKey(house.buildData.typeId))
                    {
                        var tempDataList = runTimeDataDic[house.buildData.typeId];
                        surplusKeyList.Clear();
                        for (int j = 0; j < houseHudInfoList.Count; j++)
                        {
                            var hudInfo = houseHudInfoList[j];
                            // Membership uses List.Contains (Equals), while the dictionary key
                            // below uses GetHashCode.
                            if (hudInfo.runTimeData.buildingId.Equals(buildingId)&& !tempDataList.Contains(hudInfo.runTimeData))
                            {
                                surplusKeyList.Add(hudInfo);
                            }
                        }
                        for (int j = 0; j < surplusKeyList.Count; j++)
                        {
                            houseHudInfoList.Remove(surplusKeyList[j]);
                            UnityEngine.Object.Destroy(surplusKeyList[j].obj);
                            houseHudInfoDic.Remove(surplusKeyList[j].key);
                        }
                        for (int w = 0; w < tempDataList.Count; w++)
                        {
                            var runTimeData = tempDataList[w];
                            if (houseHudRootDic.ContainsKey(house.buildData.typeId))
                            {
                                int _hash = runTimeData.GetHashCode();
                                // The hash key keeps runtime data that is already displayed from
                                // getting a second item.
                                if (!houseHudInfoDic.ContainsKey(_hash))
                                {
                                    var obj = UnityEngine.Object.Instantiate(itemHouseCache, houseHudRootDic[house.buildData.typeId].transform);
                                    obj.SetActive(true);
                                    HouseHudInfo _info = new HouseHudInfo(_hash, obj, runTimeData);
                                    // 需求图标设置
                                    if(house.buildData.cfgData.Type==1)
                                    {
                                        var icon = Singleton<ConfigManager>.Instance.Get<RentRequireConfig>(runTimeData.serviceConfigId).RequireIcon;
                                        _info.icon.sprite = resourceLoader.LoadSprite(icon);
                                    }
                                    else
                                    {
                                        var icon = Singleton<ConfigManager>.Instance.Get<BuildingDecorationConfig>(runTimeData.decorationId).RequireIcon;
                                        _info.icon.sprite = resourceLoader.LoadSprite(icon);
                                    }
                                    houseHudInfoDic.Add(_hash, _info);
                                    houseHudInfoList.Add(_info);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Half extents are sizeDelta × 0.5 × the canvas x scale, which is used for both axes.
        /// Example: sizeDelta 200×100 at scale 0.01 gives 1 and 0.5.
        /// </summary>
        private void SetArea(RectTransform m_canvas,RectTransform m_rectTrans, Material mat)
        {
            m_canvasScale = m_canvas.localScale.x;
            m_halfWidth = m_rectTrans.sizeDelta.x * 0.5f * m_canvasScale;
            m_halfHeight = m_rectTrans.sizeDelta.y * 0.5f * m_canvasScale;
            var area = CalculateArea(m_rectTrans.position);
            mat.SetVector("_Area", area);
        }

        /// <summary>
        /// Packs the rectangle as (min x, min y, max x, max y). Example: position (3, 2) with half
        /// extents 1 and 0.5 gives (2, 1.5, 4, 2.5).
        /// </summary>
        private Vector4 CalculateArea(Vector3 position)
        {
            return new Vector4
            {
                x = position.x - m_halfWidth,
                y = position.y - m_halfHeight,
                z = position.x + m_halfWidth,
                w = position.y + m_halfHeight
            };
        }
    }
}
