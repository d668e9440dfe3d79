/*
 * Drives the service page of a business building inside the service view. It looks up the
 * building's server data, places tenant slot items along the top, and builds one entry for each
 * unlocked service plus the next service still to unlock. It then hangs queued tenant icons on the
 * services they demand and stacks everything vertically, with the level-up frame at the bottom.
 * Layout walks model.typesetting downward from -60, and each placed element subtracts its height;
 * the scroll content is then sized from the final value. Init must run first, and
 * DisplayBuildingService must run before any sort, click or SltService call, because those read
 * buildingData.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Tiny;
using Tiny.Config;
using Tiny.Utility;
using Tiny.Gamelogic;
using UnityEngine.Events;
using System.Collections.Generic;
using System;
using ProtoVO;
using Tiny.Battle;

namespace HotFix_Project
{
    public class ServiceBuildingLogic
    {
        /// <summary>
        /// Shared view and model, both assigned once by Init; every pooled item and layout cursor
        /// used here lives in the model.
        /// </summary>
        private ServiceView view;
        private ServiceModel model;

        public RectTransform buildingRoot;
        public Transform slotsTran;
        /// <summary>
        /// Listener on the "Slots/Add" node; its click always shows the unlock tip for
        /// ServicePrefabName.slotId.
        /// </summary>
        private EventTriggerListenerPlus addSlotBtn;

        public RectTransform switchAllTran;
        private Text switchAllText;
        private EventTriggerListenerPlus switchAllBtn;
        /// <summary>
        /// Chooses between the SortOpen layout (all unlocked services) and the SortShrink layout
        /// (only services with orders). SwitchOpenAll flips it and ShrinkState forces it false.
        /// </summary>
        public bool isOpenAll = false;

        public RectTransform noOrderTran;
        /// <summary>
        /// Set by SortShrink to true when nothing was placed, which shows the NoOrder placeholder.
        /// SortLvUpTitle skips its minimum-depth clamp while it is true.
        /// </summary>
        private bool noOrder;

        /// <summary>
        /// Scratch list reused by both sort methods; it is cleared before each pass, so it never
        /// carries entries between layouts.
        /// </summary>
        List<BuildingServiceData> sortList = new List<BuildingServiceData>();
        /// <summary>
        /// Vertical gap between the level-up title and the level-up frame below it.
        /// </summary>
        public float lvUpPos = 50F;

        /// <summary>
        /// Server record of the building on display, read by InitTopValue, SetValueLvUpFrame and
        /// SltService; it is null until the first display call.
        /// </summary>
        public BusinessBuildingData buildingData;
        /// <summary>
        /// Scratch flag written only by Servicing: true when at least one slot has tenantId 0.
        /// </summary>
        bool hasSlot;

        /// <summary>
        /// Caches child nodes by fixed paths under view.scrollContent and view.topTran.
        /// Transform.Find returns null for a missing path, so a renamed node fails here or on first
        /// use.
        /// </summary>
        public void Init(ServiceView _view, ServiceModel _model)
        {
            view = _view;
            model = _model;

            buildingRoot = view.scrollContent.Find("Building") as RectTransform;
            slotsTran = view.topTran.Find("Slots");
            addSlotBtn = EventTriggerListenerPlus.Get(view.topTran.Find("Slots/Add"));
            addSlotBtn.onClick = (go, eventData) => 
            {
                AudioManager.Instance.PlayEffect("ui_click");
                LockingTip(ServicePrefabName.slotId);
            };

            switchAllTran = view.scrollContent.Find("SwitchAll") as RectTransform;
            switchAllText = switchAllTran.Find("Text").GetComponent<Text>();
            switchAllTran.gameObject.SetActive( true );
            switchAllBtn = EventTriggerListenerPlus.Get(switchAllTran);
            // Drags on the switch button are forwarded to the scroll rect, so the click handler
            // bails out while model.draging is set. This keeps a drag from also toggling the
            // layout.
            model.SetBtnScroll(switchAllBtn);
            switchAllBtn.onClick = (go, eventData) => {
                if (model.draging)
                {
                    return;
                }
                SwitchOpenAll();
            };

            noOrderTran = view.scrollContent.Find("NoOrder") as RectTransform;
        }

        /// <summary>
        /// Shows an unlocked building's services. If the building has no server entry, it shows a
        /// popup and returns; model.curBuildingId is already set to the requested id by then.
        /// </summary>
        public void DisplayBuildingService( BuildingBaseConfig buildingConfig , bool openAll = true , bool resetPos = true )
        {
            // The buildingType setter clears curBuildingId for any other type, so the type is set
            // to Building before the id is written.
            model.buildingType = BuildingType.Building;
            model.curBuildingId = buildingConfig.TypeId;

            int buildingIndex = model.serverBuildingDataList.FindIndex(a => a.buildingId == buildingConfig.TypeId);
            if (buildingIndex < 0)
            {
                PopupBoxManager.ShowFlutterPopupBox("建筑未解锁");
                return;
            }

            // Leaves the 3D house display before the building page is drawn.
            model.ExitHouse();

            buildingData = model.serverBuildingDataList[buildingIndex];

            view.ResetView( BuildingType.Building , resetPos , buildingConfig.PageDec );
            // Slots are rebuilt before the service list, because the service list ends in
            // SortLvUp, which needs buildingData already assigned.
            InitTopValue();
            GetLvUpDataAndTenantServiceData(buildingConfig, openAll);
        }

        /// <summary>
        /// 进货升级刷新
        /// </summary>
        public void RefreshLvUpBuilding( BuildingBaseConfig buildingConfig , bool openAll = true )
        {
            // Re-reads the server record so that a changed lvId after an upgrade is picked up.
            // Unlike DisplayBuildingService, it does not check for a missing entry or reset the
            // view and house display.
            buildingData = model.serverBuildingDataList.Find(a => a.buildingId == buildingConfig.TypeId);
            InitTopValue();
            GetLvUpDataAndTenantServiceData(buildingConfig, openAll);
        }

        /// <summary>
        /// Rebuilds the tenant slots for the current level: all slots are recycled, then UnlockSeat
        /// fresh ones are taken and placed.
        /// </summary>
        private void InitTopValue()
        {
            BuildingUpgradeConfig buildingLvConfig = model.buildingUpConfigDic[buildingData.lvId];

            int slotCount = buildingLvConfig.UnlockSeat;
            model.RecoverySlotItems();
            for( int i = 0 ; i < slotCount ; i ++)
            {
                var slotData = model.GetSlotItem();
                slotData.tran.SetParent(slotsTran, false);
                slotData.id = i;
                // Slots are right-aligned at x = 225 and step 120 to the left. For example, with 3
                // slots, i = 0, 1, 2 land at -15, 105 and 225.
                slotData.tran.anchoredPosition = new Vector2( 225 - 120 * (slotCount - i - 1) , -315);
            }

            // For each tenant, the first demand on this building with state 1 fills a slot, but
            // only if CountDown holds a service time for that tenant. Otherwise the tenant's
            // remaining demands are skipped.
            foreach (var t in model.serverTenantDataList)
            {
                foreach (var s in t.demands)
                {
                    if (s.buildingId == buildingLvConfig.BuildingId && s.state == 1)
                    {
                        if (!CountDown.Instance.serviceTimeDic.ContainsKey(t.tenantId))
                        {
                            break;
                        }
                        TenantServiceData serviceData = new TenantServiceData();
                        serviceData.tenantId = t.tenantId;
                        serviceData.tenantConfigId = t.tenantConfId;
                        serviceData.buildingId = t.belongsBuilding;
                        serviceData.serviceData = s;
                        SetSlotValue(serviceData);
                        // Stops after one slot per tenant.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 获得进货解锁的服务数据， 以及店员的服务数据
        /// </summary>
        private void GetLvUpDataAndTenantServiceData( BuildingBaseConfig buildingConfig , bool openAll = true )
        {
            // Collects service ids from the level config. UnlockServiceId is split on commas and
            // each part goes through int.Parse, so every part must be an integer or a
            // FormatException is thrown.
            BuildingUpgradeConfig buildingLvConfig = model.buildingUpConfigDic[buildingData.lvId];
            //有多少个服务
            string[] lockServices = buildingLvConfig.UnlockServiceId.Split(',');
            List<int> lvUpDatas = new List<int>();
            int nextLockId = 0;
            for (int i = 0; i < lockServices.Length; i++)
                lvUpDatas.Add(int.Parse(lockServices[i]));
            // NextUnlockServiceId is optional; when present it becomes the single locked entry.
            // When absent, nextLockId stays 0.
            if ( !string.IsNullOrEmpty( buildingLvConfig.NextUnlockServiceId ) )
            {
                nextLockId = int.Parse(buildingLvConfig.NextUnlockServiceId);
                lvUpDatas.Add(nextLockId);
            }
            // Sorting puts the entries into ascending service id before they are requested from
            // the pool.
            lvUpDatas.Sort();

            // The tenant lookup and the service entries are emptied before rebuilding, because
            // both are keyed by id and re-adding an existing key would throw.
            view.tenantServiceDic.Clear();

            model.RecoveryBuildingServices();

            // Only each tenant's first demand in state 0 or 1 counts; the break at the end of the
            // if skips later demands, whichever building the first one is for.
            foreach (var t in model.serverTenantDataList)
            {
                foreach (var s in t.demands)
                {
                    if (s.state == 0 || s.state == 1)
                    {
                        if (s.buildingId == buildingConfig.TypeId)
                        {
                            TenantServiceData serviceData = new TenantServiceData();
                            serviceData.tenantId = t.tenantId;
                            serviceData.tenantConfigId = t.tenantConfId;
                            serviceData.buildingId = t.belongsBuilding;
                            serviceData.serviceData = s;
                            // Dictionary.Add throws on a repeated tenantId, so the server tenant
                            // list must not hold the same tenant twice with a demand on this
                            // building.
                            view.tenantServiceDic.Add(t.tenantId, serviceData);
                        }
                        break;
                    }
                }
            }

            //摆放服务
            for ( int i = 0 ; i < lvUpDatas.Count ; i ++ )
            { 
                //单个服务预制
                var itemData = model.GetThemeBuildingPrefab( lvUpDatas[i] , buildingRoot );
                // Entries start at zero scale; the sort pass later scales up and positions those
                // it shows.
                itemData.tran.localScale = Vector3.zero;

                bool isLock = lvUpDatas[i] == nextLockId;

                itemData.unlockTran.localScale = isLock ? Vector3.zero : Vector3.one;
                itemData.lockTran.localScale = isLock ? Vector3.one : Vector3.zero;
                // A locked entry shows its lock panel and a dark, semi-transparent icon; an
                // unlocked entry shows its unlock panel and a plain white icon.
                itemData.icon.color = isLock ? new Color(0 , 0, 0, 0.71f) : Color.white;

                itemData.isLock = isLock;

                if (isLock)
                {
                    itemData.lockFrame.gameObject.SetActive(false);

                    itemData.lockText.text = model.requireConfigDic[itemData.serviceId].UnlockText;
                    // The go-to button sits 30 units to the right of the end of the unlock text,
                    // measured with preferredWidth.
                    itemData.gotoTargetBtn.rectTransform().anchoredPosition = new Vector2(itemData.lockText.rectTransform.anchoredPosition.x + itemData.lockText.preferredWidth + 30 , 0);
                    itemData.gotoTargetBtn.onClick = (go, eventData) =>
                    {
                        LockingTip(nextLockId);
                    };
                }
            }

            //显示排队
            model.RecoveryLineUpThemes();
            // Only state 0 demands get a queue icon. GetThemeBuildingPrefab returns the existing
            // entry for that service, or creates one when the demanded service is not in the
            // unlocked list.
            foreach( var tenant in view.tenantServiceDic )
            {
                if( tenant.Value.serviceData.state != 0 )
                {
                    continue;
                }
                var tenantBuilding = model.GetThemeBuildingPrefab(tenant.Value.serviceData.demandConfId, buildingRoot, true);
                var tenantConfig = model.tenantConfigDic[tenant.Value.tenantConfigId];
                tenantBuilding.tran.localScale = Vector3.one;

                var themeObj = model.GetLineUpTheme();
                themeObj.tenantId = tenant.Value.tenantId;
                themeObj.configId = tenant.Value.tenantConfigId;
                // RentType 3 tenants get the special icon frame; all others get the normal frame.
                themeObj.frame.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>( tenantConfig.RentType == 3 ? ServicePrefabName.SpeIconFrame : ServicePrefabName.NorIconFrame );
                themeObj.icon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(model.tenantConfigDic[tenant.Value.tenantConfigId].RentIcon);
                themeObj.count.text = "X " + tenant.Value.serviceData.demandCount.ToString();
                // The icons are appended in the enumeration order of tenantServiceDic, and
                // Servicing always serves themesList[0].
                tenantBuilding.themesList.Add(themeObj);
                themeObj.tran.SetParent(tenantBuilding.themesTran, false);
            }

            //服务按钮绑定点击
            foreach ( var data in model.buildingServiceDic.Values )
            {
                // Each lambda captures its own foreach variable, so every button serves its own
                // entry; clicks are ignored while a drag is in progress.
                data.btn.onClick = (go, eventData) =>
                {
                    if (model.draging)
                    {
                        return;
                    }
                    Servicing( data.serviceId , data );
                };

                //服务状态
                if(data.isLock)
                {
                    continue;
                }

                // On unlocked entries, lockFrame is shown only when no tenant is queued.
                var sobj = data.themesList.Count != 0;
                data.lockFrame.gameObject.SetActive(!sobj);
            }

            //排序
            isOpenAll = openAll;
            // The signal receives the freshly filled serviceItemDic before layout starts.
            HelperSignal.ServiceViewCallbackSignal.Dispatch(true, model.serviceItemDic);

            if (isOpenAll)
                SortOpenState();
            else
                SortShrinkState();
        }

        //收缩状态
        private void SortShrinkState( bool setLvVal = true )
        {
            // Shrunk layout followed by the level-up section. setLvVal true refills the level-up
            // frame; false keeps its content and only reuses its height.
            SortShrink();
            SortLvUp( setLvVal );
        }

        //展开状态
        private void SortOpenState( bool setLvVal = true )
        {
            // Open layout followed by the level-up section, with the same setLvVal rule as the
            // shrunk layout.
            SortOpen();
            SortLvUp(setLvVal);
        }

        /// <summary>
        /// Places at most one locked entry, then the unlocked entries whose order flag is set, each
        /// 178 below the last. Unlocked entries without it are hidden. For example, one locked
        /// entry and two ordered ones sit at -60, -238 and -416, and the switch button at -594.
        /// </summary>
        private void SortShrink()
        {
            model.typesetting = -60;

            noOrder = true;
            foreach( var data in model.buildingServiceDic.Values)
            {
                if( !data.isLock )
                {
                    continue;
                }
                noOrder = false;
                data.tran.localScale = Vector3.one;
                data.tran.anchoredPosition = new Vector2(0, model.typesetting);
                // The break after the first locked entry limits the locked section to one row.
                model.typesetting -= 178;
                break;
            }

            sortList.Clear();
            foreach (var data in model.buildingServiceDic.Values)
            {
                if(data.isLock)
                {
                    continue;
                }
                if (!data.order)
                {
                    data.tran.localScale = Vector3.zero;
                    continue;
                }
                sortList.Add(data);
            }
            // Reverse iteration puts the last entry in the list at the top.
            for (int i = sortList.Count - 1; i >= 0; i--)
            {
                noOrder = false;
                sortList[i].tran.localScale = Vector3.one;
                sortList[i].tran.anchoredPosition = new Vector2(0, model.typesetting);
                model.SortTenant(sortList[i]);
                model.typesetting -= 178;
            }


            // With nothing placed, the placeholder sits at -150 and the cursor jumps to -300, so
            // the switch button follows below it.
            noOrderTran.gameObject.SetActive(noOrder);
            if( noOrder )
            {
                noOrderTran.anchoredPosition = new Vector2(0, -150);
                model.typesetting = -300;
            }

            switchAllTran.anchoredPosition = new Vector2( 0 , model.typesetting );
            // 63 is the height taken by the switch button row.
            model.typesetting -= 63;
        }

        /// <summary>
        /// Same as SortShrink, but unlocked entries without orders are also shown after the ordered
        /// ones; their queue icons are not re-sorted. noOrder is forced false, so the placeholder
        /// never shows here.
        /// </summary>
        private void SortOpen()
        {
            model.typesetting = -60;
            noOrder = false;
            noOrderTran.gameObject.SetActive(false);

            foreach( var data in model.buildingServiceDic.Values )
            {
                if (!data.isLock)
                {
                    continue;
                }

                data.tran.localScale = Vector3.one;
                data.tran.anchoredPosition = new Vector2(0, model.typesetting);
                model.typesetting -= 178;
                break;
            }

            sortList.Clear();
            foreach (var data in model.buildingServiceDic.Values)
            {
                if (data.isLock)
                {
                    continue;
                }
                if (!data.order)
                {
                    continue;
                }
                sortList.Add(data);
            }
            for (int i = sortList.Count - 1; i >= 0; i--)
            {
                sortList[i].tran.localScale = Vector3.one;
                sortList[i].tran.anchoredPosition = new Vector2(0, model.typesetting);
                model.SortTenant(sortList[i]);
                model.typesetting -= 178;
            }

            sortList.Clear();
            foreach( var data in model.buildingServiceDic.Values )
            {
                if(data.isLock)
                {
                    continue;
                }
                if(data.order)
                {
                    continue;
                }
                sortList.Add(data);
            }
            for (int i = sortList.Count - 1; i >= 0; i--)
            {
                sortList[i].tran.localScale = Vector3.one;
                sortList[i].tran.anchoredPosition = new Vector2(0, model.typesetting);
                model.typesetting -= 178;
            }

            // The switch button goes below every shown entry.
            switchAllTran.anchoredPosition = new Vector2(0, model.typesetting);
            model.typesetting -= 63;
        }

        /// <summary>
        /// Places the level-up title and frame, then sizes the scroll content.
        /// </summary>
        private void SortLvUp(bool setLvVal)
        {
            SortLvUpTitle();

            // Refilling computes the frame height anew; otherwise the height stored in
            // frame.sizeDelta from the last fill is subtracted.
            if (setLvVal)
                SetValueLvUpFrame();
            else
            {
                float showHeight = 0;
                model.typesetting -= model.lvUpFrame.frame.sizeDelta.y;
                // Content height is the larger of (bottom + 30) and (addToPos + showArea), so the
                // title can always scroll to the top. For example, typesetting -900, addToPos 700
                // and showArea 800 give 230 < 800, so the height is 1500.
                if( - model.typesetting + 30 - model.addToPos < model.showArea )
                    showHeight = model.addToPos + model.showArea;
                else
                    showHeight = -model.typesetting + 30;
                view.scrollContent.sizeDelta = new Vector2(0 , showHeight);
            }
        }

        /// <summary>
        /// Places the title and frame, and records the title depth in model.addToPos for
        /// LocationToLvUp and the content sizing.
        /// </summary>
        private void SortLvUpTitle()
        {
            if (!noOrder)
            {
                // When entries exist, the title is pushed down to at least showArea. For example,
                // a cursor of -400 with showArea 800 becomes -800, so the service list fills one
                // screen.
                if (-model.typesetting < model.showArea)
                    model.typesetting = -model.showArea;
            }
            view.SetLvUpTitlePos(0, model.typesetting);
            model.addToPos = -model.typesetting;
            model.typesetting -= lvUpPos;
            // Creates the level-up frame only on the first call; after that, the existing frame is
            // only repositioned.
            model.GetBuildingLvUpFrame( buildingRoot );
            model.lvUpFrame.tran.anchoredPosition = new Vector2(0, model.typesetting);
        }

        /// <summary>
        /// Fills the level-up frame for the building's current level and moves the cursor past its
        /// height.
        /// </summary>
        private void SetValueLvUpFrame()
        {
            LevelUpFrameData frameData = model.lvUpFrame;

            var buildingConfig = model.buildingConfigDic[buildingData.buildingId];
            var lvConfig = model.buildingUpConfigDic[buildingData.lvId];

            frameData.name.text = buildingConfig.Name;
            view.SetBuildingNameAndLv(buildingConfig.Name, lvConfig.Level.ToString());
            // The callback reads buildingData when the button is pressed, so it upgrades whichever
            // building is on display at that moment.
            model.SetLvUpFrame(frameData, lvConfig, () =>
            {
                BattleModel.Instance.ReqBuildUpgrade(buildingData.buildingId, 0);
            });

            model.RecoveryLevelUpFx();
            // Walks the children in reverse, because each recycle reparents an item to the pool
            // and shrinks childCount.
            var itemCount = frameData.itemsTran.childCount;
            for ( int i = itemCount - 1 ; i >= 0 ; i --)
                model.RecoveryLevelUpItem(frameData.itemsTran.GetChild(i));
            float tHight = model.SetLvUpAttr( frameData , buildingData.buildingId , lvConfig.Level);

            // The slot row is visible only for buildings whose config Type is 1.
            slotsTran.localScale = buildingConfig.Type == 1 ? Vector3.one : Vector3.zero;
            
            model.typesetting -= tHight;

            // Same content sizing as the setLvVal false branch of SortLvUp.
            float showHeight = 0;
            if (-model.typesetting + 30 - model.addToPos < model.showArea)
                showHeight = model.addToPos + model.showArea;
            else
                showHeight = -model.typesetting + 30;
            view.scrollContent.sizeDelta = new Vector2(0, showHeight);
        }

        //切換展開狀態
        private void SwitchOpenAll()
        {
            AudioManager.Instance.PlayEffect("ui_click");
            // Passes false, so toggling only re-lays out and does not rebuild the level-up
            // content.
            isOpenAll = !isOpenAll;
            if (isOpenAll)
                SortOpenState(false);
            else
                SortShrinkState(false);
        }

        /// <summary>
        /// Forces the shrunk layout without refilling the level-up frame.
        /// </summary>
        public void ShrinkState()
        {
            isOpenAll = false;
            SortShrinkState(false);
        }
        /// <summary>
        /// Sets the content y to addToPos; the title sits at -addToPos, so this brings it to the
        /// top of the viewport.
        /// </summary>
        public void LocationToLvUp() => view.scrollContent.anchoredPosition = new Vector2(0, model.addToPos);
        #region 点击服务条目

        /// <summary>
        /// Starts serving the first queued tenant of an entry. Locked entries do nothing, and
        /// entries without queued tenants show a popup. Missing material opens the resource tip,
        /// and no free slot shows a popup. Only then are the requests sent.
        /// </summary>
        void Servicing( int serviceId , BuildingServiceData data )
        {
            if(data.isLock)
            {
                return;
            }
            if (data.themesList.Count == 0)
            {
                AudioManager.Instance.PlayEffect("ui_click");
                PopupBoxManager.ShowFlutterPopupBox("该服务没有订单");
                return;
            }

            var itemConfig = model.requireConfigDic[data.serviceId];
            // A matCount of 0 means the service costs nothing, so the material check is skipped.
            if ( data.matCount != 0)
            {
                if (!GameData.Instance.CheckGeneralItem(data.matId, data.matCount))
                {
                    // The resource tip's confirm action closes the service view and opens the skip
                    // target. When the module is unlocked, the description is empty if the trade
                    // point parsed from skipConfig.Par is unlocked.
                    var skipConfig = ConfigManager.Instance.Get<SkipConfigData>(itemConfig.ConsumeJump);
                    if (ModuleUnlockManager.Instance.IsModuleUnlock((ModuleType)skipConfig.ModuleUnlockId, false))
                    {
                        bool isTradePointUnlock = BusinessManager.Instance.IsTradePointUnlock(int.Parse(skipConfig.Par));
                        TipSignal.ShowResTipSignal.Dispatch(data.matId, data.matCount, () =>
                        {
                            BattleServerSignal.CloseServiceViewSignal.Dispatch();
                            MonoSingleton<GameManager>.Instance.OpenContextFromConfig(skipConfig.TypeId);
                        }, isTradePointUnlock ? "" : skipConfig.SkipDec);
                    }
                    else
                    {
                        TipSignal.ShowResTipSignal.Dispatch(data.matId, data.matCount, () =>
                        {
                            BattleServerSignal.CloseServiceViewSignal.Dispatch();
                            MonoSingleton<GameManager>.Instance.OpenContextFromConfig(skipConfig.TypeId);
                        }, skipConfig.SkipDec);
                    }

                    AudioManager.Instance.PlayEffect("ui_click");
                    return;
                }
            }

            // A slot is free when its tenantId is 0, which is the value RecoverySlotItems resets
            // it to.
            hasSlot = false;
            foreach( var s in model.slotItemList )
            {
                if(s.tenantId != 0)
                {
                    continue;
                }
                hasSlot = true;
                break;
            }

            if(!hasSlot)
            {
                AudioManager.Instance.PlayEffect("ui_click");
                PopupBoxManager.ShowFlutterPopupBox("没有多余的位置了");
                return;
            }

            AudioManager.Instance.PlayEffect("fwt_service_start");
            // The first icon's tenant is served; its demand id comes from the tenant lookup built
            // during the last rebuild.
            int tenantId = data.themesList[0].tenantId;
            var tenantServiceData = view.tenantServiceDic[tenantId];
            BattleModel.Instance.ReqTenantOperateDemand(tenantId, tenantServiceData.serviceData.demandId, 1, 1);
            ScreenMask.OpenMask();
            BattleModel.Instance.ReqServiceSkillExp(serviceId, 1);
            HelperSignal.SelectServiceSignal.Dispatch(true, serviceId);
        }

        /// <summary>
        /// Updates an entry after one of its tenants has been served. The tenant's queue icon goes
        /// back to the pool and the first list entry is dropped; RemoveAt(0) throws if the list is
        /// already empty.
        /// </summary>
        public void RefreshSeriverItem( int tenantId , BuildingServiceData buildingServiceData )
        {
            model.RecoveryLineUpTheme(tenantId);
            buildingServiceData.themesList.RemoveAt(0);
            model.SortTenant(buildingServiceData);

            // The cost turns dark grey when the player has enough material and red when not.
            buildingServiceData.costVal.color = GameData.Instance.CheckGeneralItem( buildingServiceData.matId, buildingServiceData.matCount ) ? new Color(0.2f,0.2f,0.2f,1) : new Color(1, 0, 0, 1);

            // When the last tenant leaves, the entry loses its order flag and shows lockFrame. The
            // page is re-laid out, so in the shrunk layout the entry disappears.
            if (buildingServiceData.themesList.Count == 0)
            {
                buildingServiceData.order = false;
                buildingServiceData.lockFrame.gameObject.SetActive(true);
                if (isOpenAll)
                    SortOpenState(false);
                else
                    SortShrinkState(false);
            }
         }

        /// <summary>
        /// Puts a tenant into a slot: it reuses the slot that tenant already holds, or else takes
        /// the first free one. If neither exists, the slot stays null, so callers check for a free
        /// slot first.
        /// </summary>
        public void SetSlotValue( TenantServiceData serviceData )
        {
            var slot = model.GetSlotItemById(serviceData.tenantId);
            if (slot == null)
                slot = model.GetSlotItemWithIndex();

            var serviceConfig = model.requireConfigDic[serviceData.serviceData.demandConfId];
            slot.tenantId = serviceData.tenantId;
            slot.icon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(serviceConfig.RequireIcon);
            slot.icon.gameObject.SetActive(true);

            var tenantConfig = model.tenantConfigDic[serviceData.tenantConfigId];
            slot.tenantIcon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(tenantConfig.RentIcon);
            slot.tenantFrame.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(tenantConfig.RentType == 3 ? ServicePrefabName.SpeIconFrame : ServicePrefabName.NorIconFrame);
            slot.tenantTran.gameObject.SetActive(true);
            slot.fxTran.gameObject.SetActive(true);

            // The total time comes from CountDown; the shader's _CD value starts at 0 and the
            // blast effect is hidden.
            slot.totalTime = CountDown.Instance.GetSerivceTime(slot.tenantId);
            slot.fxMat.SetFloat("_CD", 0);
            slot.fxBlast.gameObject.SetActive(false);
        }
        #endregion

        /// <summary>
        /// Reacts to an external selection of a service id by pointing at what blocks it. Unlocked
        /// services that already have an entry get no tip.
        /// </summary>
        public void SltService( int serviceId )
        {
            if (serviceId == ServicePrefabName.slotId)
            {
                LockingTip(serviceId);
            }
            else
            {
                var buildingConfig = model.buildingConfigDic[buildingData.buildingId];
                if (buildingConfig.ServiceId.Contains(serviceId))
                {
                    // A service of this building without an entry is not yet in the list; the tip
                    // goes to the first level-up item whose id is in the building's service list.
                    if (!model.buildingServiceDic.ContainsKey(serviceId))
                    {
                        var lvUpTheme = model.GetLvUpItemLinkService(buildingConfig.ServiceId, serviceId);
                        LockingTip(lvUpTheme.id);
                        return;
                    }
                    var thmeme = model.buildingServiceDic[serviceId];
                    if (thmeme.isLock)
                        LockingTip(serviceId);
                }
            }
        }

        /// <summary>
        /// Scrolls to the level-up section first, so the tip effect spawned on the matching
        /// level-up item is on screen.
        /// </summary>
        private void LockingTip( int serviceId )
        {
            LocationToLvUp();
            model.GetLockFxTip(serviceId);
        }
    }
}
