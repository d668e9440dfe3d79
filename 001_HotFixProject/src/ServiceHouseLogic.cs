/*
 * Builds and lays out the house section of a service screen's scroll list. DisplayHouseFitup turns
 * each tenant's active house-change demand into a clickable item and records pending furniture
 * changes in ServiceServer.fitUpFurnDic. It then calls SortHouseLvUp, which stacks one level-up
 * frame per apartment under those items. All positions are derived from the running
 * model.typesetting offset, and the later relayout methods (TypesettingHouseItem,
 * HouseLvUpToTypesetting) shift the already placed frames instead of rebuilding the list.
 * showHouse and sltHouseId decide which house scene is displayed while the list is built.
 */
using System;
using System.Collections.Generic;
using ProtoVO;
using Tiny;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = UnityEngine.Random;

namespace HotFix_Project
{
    /// <summary>
    /// Holds no list data of its own; items, frames and the y cursor live in the model and view
    /// passed to Init, which must run before any other method.
    /// </summary>
    public class ServiceHouseLogic
    {
        private ServiceView view;
        private ServiceModel model;
        public RectTransform houseRoot;
        /// <summary>
        /// Set once a house scene has been displayed during the current list build, so that later
        /// steps do not replace it.
        /// </summary>
        private bool showHouse = false;

        /// <summary>
        /// Building id of the house to preselect; 0 means none, and it is reset to 0 once that
        /// house has been displayed.
        /// </summary>
        public int sltHouseId = 0;
        #region 初始化
        public void Init(ServiceView _view, ServiceModel _model)
        {
            view = _view;
            model = _model;
            // Expects the view's scroll content to have a child named "House"; all items and
            // frames are parented under it.
            houseRoot = view.scrollContent.Find("House") as RectTransform;
        }
        #endregion
        #region 显示列表
        /// <summary>
        /// 绘制设备并布局
        /// </summary>
        public void DisplayHouseFitup()
        {
            model.buildingType = BuildingType.House;
            showHouse = false;
            // Config 152001 supplies the page description text; the lookup throws if that entry is
            // missing.
            view.ResetView(BuildingType.House, true, model.buildingConfigDic[152001].PageDec);
            view.houseServiceDic.Clear();

            // For each tenant, only the first demand in Processing or Executing state is
            // considered. If that demand is not a house change, the inner break skips the tenant
            // entirely.
            for (int i = 0; i < model.serverTenantDataList.Count; ++i)
            {
                foreach (ProtoVO.DemandDetail name in model.serverTenantDataList[i].demands)
                {
                    if (name.state == (int) Tiny.Gamelogic.DemandState.Processing ||
                        name.state == (int) Tiny.Gamelogic.DemandState.Executing)
                    {
                        if (name.demandType != (int) Tiny.Gamelogic.DemandType.HouseChange)
                        break;
                        TenantServiceData temp = new TenantServiceData();
                        temp.tenantId = model.serverTenantDataList[i].tenantId;
                        temp.tenantConfigId = model.serverTenantDataList[i].tenantConfId;
                        temp.buildingId = model.serverTenantDataList[i].belongsBuilding;
                        temp.serviceData = name;
                        // One entry per tenant, because the loop breaks after the first matching
                        // demand; houseServiceDic was cleared above, so rebuilding the list does
                        // not collide with old keys.
                        view.houseServiceDic.Add(model.serverTenantDataList[i].tenantId, temp);

                        if (name.state == (int) Tiny.Gamelogic.DemandState.Executing)
                        {
                            // An executing demand with no countdown entry is still listed, but its
                            // reform state and furniture change are not restored.
                            if (!CountDown.Instance.serviceTimeDic.ContainsKey(model.serverTenantDataList[i].tenantId))
                            {
                                break;
                            }

                            if (model.reformingDic.ContainsKey(model.serverTenantDataList[i].tenantId) == false)
                                model.reformingDic.Add(model.serverTenantDataList[i].tenantId, true);

                            // Rebuilds the pending furniture change for an executing demand when
                            // it is missing, using the same rules as ReformBuilding.
                            if (!ServiceServer.fitUpFurnDic.ContainsKey(model.serverTenantDataList[i].tenantId))
                            {
                                BuildingDecorationConfig config = model.fitUpConfigDic[name.decorationId];
                                //判断是否新建
                                if (config.RequireId == ((int) Tiny.Gamelogic.DecorationType.New))
                                {
                                    if (ServiceServer.fitUpFurnDic.ContainsKey(model.serverTenantDataList[i].tenantId))
                                    {
                                        continue;
                                    }

                                    FitUpFurnData fitData = new FitUpFurnData();
                                    fitData.typeId = config.TypeId;
                                    fitData.buildingId = config.BuildingId;
                                    fitData.oId = 0;
                                    fitData.nId = config.PositionId[0];
                                    ServiceServer.fitUpFurnDic.Add(model.serverTenantDataList[i].tenantId, fitData);
                                }
                                else
                                {
                                    // Exchange case: gather every position belonging to a relation
                                    // config that includes this decoration's first position, then
                                    // take the first furniture piece standing on one of them. Its
                                    // position becomes oId and the decoration's second position
                                    // becomes nId.
                                    ApartmentData apaData =
                                        model.serverApartmentDataList.Find(a => a.buildingId == name.buildingId);
                                    List<int> lForDem = new List<int>(); //可替换列表集合
                                    List<BuildingDecorationConfig> relationList = model.fitUpRelationIdDic[config.BuildingId]; //替换类型集合
                                    int positionId = config.PositionId[0];
                                    for (int j = 0; j < relationList.Count; j++)
                                    {
                                        //查找可替换机位询
                                        if (!relationList[j].PositionId.Contains(positionId)) continue;
                                        foreach (int x in relationList[j].PositionId)
                                        {
                                            if (!lForDem.Contains(x)) lForDem.Add(x);
                                        }
                                    }

                                    for (int j = 0; j < apaData.furnitureList.Count; j++)
                                    {
                                        if (!lForDem.Contains(apaData.furnitureList[j].position))
                                        {
                                            continue;
                                        }

                                        if (ServiceServer.fitUpFurnDic.ContainsKey(model.serverTenantDataList[i].tenantId))
                                            continue;
                                        FitUpFurnData fitData = new FitUpFurnData();
                                        fitData.typeId = apaData.furnitureList[j].typeId;
                                        fitData.buildingId = config.BuildingId;
                                        fitData.oId = apaData.furnitureList[j].position;
                                        fitData.nId = config.PositionId[1];
                                        ServiceServer.fitUpFurnDic.Add(model.serverTenantDataList[i].tenantId, fitData);
                                        break;
                                    }
                                }
                            }
                        }

                        break;
                    }
                }
            }

            // Items start 60 units below the top and step down 175 each. For example, two items
            // sit at -60 and -235, leaving typesetting at -410.
            model.typesetting = -60f;
            foreach (KeyValuePair<int, TenantServiceData> item in view.houseServiceDic)
            {
                FitUpItemData temp = model.GetFitUpItem(item.Value.tenantId);
                temp.tran.SetParent(houseRoot, false);

                BuildingDecorationConfig decConfig = model.fitUpConfigDic[item.Value.serviceData.decorationId];
                BuildingBaseConfig buildConfig = model.buildingConfigDic[decConfig.BuildingId];
                ApartmentData data = model.serverApartmentDataList.Find(a => a.buildingId == item.Value.serviceData.buildingId);
                BuildingUpgradeConfig upgradeConfig = model.buildingUpConfigDic[data.lvId];

                // Clicks are ignored while the list is being dragged. Otherwise the clicked house
                // is loaded if it is not already shown, and then its reform is started.
                temp.btn.onClick = delegate (GameObject go, PointerEventData ed)
                {
                    if (model.draging) return;
                    if (model.IsDisplayed(buildConfig.Prefabs) == false) DisplayHouse(buildConfig, data, upgradeConfig.Level);
                    ReformBuilding(item.Key, decConfig, data);
                };
                temp.icon.sprite = MonoSingleton<GameManager>.Instance.LoadAsset<Sprite>(decConfig.RequireIcon);           
                temp.title.text = buildConfig.Name;
                // Places the level label 10 units to the right of the title's rendered text width.
                temp.lvTran.anchoredPosition = new Vector2(temp.title.rectTransform.anchoredPosition.x + temp.title.preferredWidth + 10f, temp.lvTran.anchoredPosition.y);
                temp.lv.text = "Lv." + upgradeConfig.Level;
                temp.typeIconNew.gameObject.SetActive(decConfig.RequireId.Equals(((int) Tiny.Gamelogic.DecorationType.New)));
                temp.typeIconChe.gameObject.SetActive(decConfig.RequireId.Equals(((int) Tiny.Gamelogic.DecorationType.Exchange)));
                temp.content.text = decConfig.TenantSpeak1;
                temp.profit.text = "收益：     " + Tools.MoneyChange(
                  (long) BattleModel.Instance.CountNormlTenantReward(decConfig.RequireId)
                  );
                temp.profit.rectTransform.sizeDelta = new Vector2(temp.profit.preferredWidth + 10, 50);
                temp.tran.anchoredPosition = new Vector2(0f, model.typesetting);

                model.typesetting -= 175f;
                // With no preselected building, the house of the first item laid out is displayed.
                if (sltHouseId.Equals(0) && showHouse == false)
                {
                    showHouse = true;
                    DisplayHouse(buildConfig, data, upgradeConfig.Level);
                }

                // A preselected building found among the items is displayed, and the selection is
                // cleared so it is not applied again.
                if (!sltHouseId.Equals(0) && sltHouseId.Equals(item.Value.serviceData.buildingId))
                {
                    showHouse = true;
                    sltHouseId = 0;
                    DisplayHouse(buildConfig, data, upgradeConfig.Level);
                }
            }
            // Must run after the item loop, because it continues from the typesetting value the
            // items left behind.
            SortHouseLvUp(model.serverApartmentDataList);
            HelperSignal.ServiceViewCallbackSignal.Dispatch(false, model.fitupItemDic);
        }
        #endregion

        public void DisplayHouse(BuildingBaseConfig config, ApartmentData data, int lv)
        {
            BuildingUpgradeConfig upLvConfig = model.buildingUpConfigDic[data.lvId];
            view.SetBuildingNameAndLv(config.Name, lv.ToString());

            // The current house is exited before the new prefab is displayed, so only one house
            // scene is loaded at a time.
            model.ExitHouse();
            model.DisplayHouse(config.Prefabs, data);
        }
        #region 改造
        /// <summary>
        /// Starts a tenant's reform: marks it in reformingDic, sends the demand operation, masks
        /// the screen and records the furniture change in ServiceServer.fitUpFurnDic.
        /// </summary>
        private void ReformBuilding(int tenantId, BuildingDecorationConfig bidDecConfig, ApartmentData apaData)
        {
            int nPositionId = 0;
            // A tenant already marked as reforming is only logged; no request is sent again.
            if (model.reformingDic.ContainsKey(tenantId) && model.reformingDic[tenantId])
            {
                if (ServiceServer.fitUpFurnDic.ContainsKey(tenantId))
                    nPositionId = ServiceServer.fitUpFurnDic[tenantId].nId;
                Debug.Log("改造房屋异常 model.reformingDic 已有租客id " + tenantId);
                return;
            }

            model.reformingDic.Add(tenantId, true);
            TenantServiceData tempData = view.houseServiceDic[tenantId];
            BattleModel.Instance.ReqTenantOperateDemand(tenantId, tempData.serviceData.demandId, 1, 1);
            ScreenMask.OpenMask();
            if (bidDecConfig.RequireId == ((int) Tiny.Gamelogic.DecorationType.New))
            {
                // If a change is already recorded for this tenant, the method returns here and the
                // selection signal below is not dispatched.
                if (ServiceServer.fitUpFurnDic.ContainsKey(tenantId)) return;
                AudioManager.Instance.PlayEffect("fw_AddItem");
                FitUpFurnData fitData = new FitUpFurnData();
                fitData.typeId = bidDecConfig.TypeId;
                fitData.buildingId = bidDecConfig.BuildingId;
                fitData.oId = 0;
                // New decorations have no old piece, so oId is 0 and the piece goes to the first
                // configured position.
                fitData.nId = bidDecConfig.PositionId[0];
                nPositionId = fitData.nId;
                ServiceServer.fitUpFurnDic.Add(tenantId, fitData);
            }
            else
            {
                List<int> lForDem = new List<int>(); //可替换列表集合
                List<BuildingDecorationConfig> relationList = model.fitUpRelationIdDic[bidDecConfig.BuildingId]; //替换类型集合
                int positionId = bidDecConfig.PositionId[0];
                for (int j = 0; j < relationList.Count; j++)
                {
                    //查找可替换机位询
                    if (!relationList[j].PositionId.Contains(positionId)) continue;
                    foreach (int x in relationList[j].PositionId)
                    {
                        if (!lForDem.Contains(x)) lForDem.Add(x);
                    }
                }

                // Only the first furniture piece on a matching position is used, because the loop
                // breaks after recording it.
                foreach (ProtoVO.FurnitureData t in apaData.furnitureList)
                {
                    if (!lForDem.Contains(t.position)) continue;

                    if (ServiceServer.fitUpFurnDic.ContainsKey(tenantId)) continue;
                    AudioManager.Instance.PlayEffect("fw_replace");
                    FitUpFurnData fitData = new FitUpFurnData();
                    fitData.typeId = t.typeId;
                    fitData.buildingId = bidDecConfig.BuildingId;
                    fitData.oId = t.position;
                    fitData.nId = bidDecConfig.PositionId[1];
                    nPositionId = fitData.nId;
                    ServiceServer.fitUpFurnDic.Add(tenantId, fitData);
                    break;
                }
            }

            HelperSignal.SelectServiceSignal.Dispatch(false, tenantId);
        }
        #endregion

        #region 等级提升相关
        /// <summary>
        /// 排序等级提升项
        /// </summary>
        private void SortHouseLvUp(List<ApartmentData> list)
        {
            // When house items exist, the level-up title is pushed down to at least showArea. For
            // example, with showArea 500 and one item (typesetting -235), the title goes to -500.
            if (view.houseServiceDic.Count != 0)
            {
                if (-model.typesetting < model.showArea) model.typesetting = -model.showArea;
            }

            view.SetLvUpTitlePos(0f, model.typesetting);
            model.typesetting -= 50f;
            // Records the distance from the top at which the level-up section begins.
            model.addToPos = -model.typesetting;

            // Sorts the shared apartment list in place by buildingId, so frames appear in building
            // order and list[0] is the lowest id.
            list.Sort(delegate(ApartmentData a, ApartmentData b) { return a.buildingId.CompareTo(b.buildingId); });

            for (int i = 0; i < list.Count; ++i)
            {
                LevelUpFrameData temp = GetLvUpFrame(list[i]);
                // Each frame takes its height plus a 20 gap. The last one takes at least showArea
                // - 5, so the final frame can fill the visible area.
                if (i == list.Count - 1)
                    model.typesetting -= temp.frame.sizeDelta.y < model.showArea
                        ? model.showArea - 5f
                        : temp.frame.sizeDelta.y + 20f;
                else
                    model.typesetting -= temp.frame.sizeDelta.y + 20f;
            }

            // The content height equals the total distance consumed by items and frames.
            view.scrollContent.sizeDelta = new Vector2(0f, -model.typesetting);

            // If nothing was displayed, the first apartment's house is shown; list[0] requires at
            // least one apartment in this case.
            if (!showHouse)
            {
                sltHouseId = 0;
                showHouse = true;
                ApartmentData apaData = list[0];
                BuildingBaseConfig config = model.buildingConfigDic[apaData.buildingId];
                BuildingUpgradeConfig upgradeConfig = model.buildingUpConfigDic[apaData.lvId];
                DisplayHouse(config, apaData, upgradeConfig.Level);
            }
        }
        /// <summary>
        /// 设置等级提升项
        /// </summary>
        private LevelUpFrameData SetLvUpFrame(ApartmentData apaData, float area)
        {
            LevelUpFrameData temp = model.GetHouseLvUpFrame(apaData.buildingId);
            temp.buildingId = apaData.buildingId;

            temp.tran.SetParent(houseRoot, false);
            temp.tran.anchoredPosition = new Vector2(0f, -area);

            BuildingBaseConfig buildingConfig = model.buildingConfigDic[apaData.buildingId];
            BuildingUpgradeConfig upLvConfig = model.buildingUpConfigDic[apaData.lvId];

            temp.name.text = buildingConfig.Name;
            model.SetLvUpFrame(temp, upLvConfig, delegate ()
            {
                BattleModel.Instance.ReqApartmentUpgrade(buildingConfig.TypeId, 0);
            });

            var itemCount = temp.itemsTran.childCount;
            // Recycles old attribute rows from the last child back to the first, so indexes stay
            // valid if a recovered child leaves itemsTran.
            for (var i = itemCount - 1; i >= 0; i--) model.RecoveryLevelUpItem(temp.itemsTran.GetChild(i));

            var attrsCount = model.SetLvUpAttr(temp, buildingConfig.TypeId, upLvConfig.Level);

            // Service ids other than the New and Exchange decoration types request a lock effect
            // tip for the open building.
            if (ServiceServer.sltServiceId > 0)
            {
                if (ServiceServer.sltServiceId != ((int) Tiny.Gamelogic.DecorationType.New) &&
                    ServiceServer.sltServiceId != ((int) Tiny.Gamelogic.DecorationType.Exchange))
                    model.GetLockFxTipByHouse(ServiceServer.sltServiceId, ServiceServer.openBuildingId);
            }

            return temp;
        }

        /// <summary>
        /// 获取等级提升项
        /// </summary>
        public LevelUpFrameData GetLvUpFrame(ApartmentData apaData)
        {
            LevelUpFrameData temp = model.GetHouseLvUpFrame(apaData.buildingId);
            // A frame already tagged with this building is only refreshed and moved to the cursor.
            // Otherwise it is fully rebuilt by SetLvUpFrame, which places it at the same y because
            // it is given -typesetting.
            if (temp.buildingId == apaData.buildingId)
            {
                BuildingBaseConfig buildingConfig = model.buildingConfigDic[apaData.buildingId];
                BuildingUpgradeConfig upLvConfig = model.buildingUpConfigDic[apaData.lvId];

                model.SetLvUpFrame(temp, upLvConfig, delegate ()
                {
                    BattleModel.Instance.ReqApartmentUpgrade(buildingConfig.TypeId, 0);
                });
                temp.tran.anchoredPosition = new Vector2(0f, model.typesetting);

                if (!sltHouseId.Equals(0) && sltHouseId.Equals(apaData.buildingId))
                {
                    sltHouseId = 0;
                    showHouse = true;
                    DisplayHouse(buildingConfig, apaData, upLvConfig.Level);

                    // Scrolls the content so the selected building's frame sits 10 units below the
                    // top edge.
                    view.scrollContent.anchoredPosition =
                        new Vector2(0f, -model.typesetting - 10f);
                }

                return temp;
            }
            else
            {
                return SetLvUpFrame(apaData, -model.typesetting);
            }
        }

        /// <summary>
        /// 初始化等级提升项
        /// </summary>
        public void InitHouseLvUpFrame()
        {
            for (int i = 0; i < model.serverApartmentDataList.Count; ++i)
            {
                LevelUpFrameData temp = SetLvUpFrame(model.serverApartmentDataList[i], 0f);
                temp.tran.SetParent(houseRoot, false);
            }
        }
        /// <summary>
        /// 排序
        /// </summary>
        public void TypesettingHouseItem(int tenantId)
        {
            FitUpItemData cellData = model.houseFitUpDic[tenantId];
            foreach (FitUpItemData data in model.houseFitUpDic.Values)
            {
                if (data.tenantId.Equals(tenantId)) continue;
                if (data.tran.anchoredPosition.y > cellData.tran.anchoredPosition.y) continue;
                data.tran.anchoredPosition = new Vector2(0f, data.tran.anchoredPosition.y + 175f);
            }

            // When the dictionary holds only this tenant, the title returns to -60. For example, a
            // title at -600 gives addToPos -540, so frames rise by 540 and the content shrinks by
            // 540.
            if (model.houseFitUpDic.Count == 1)
            {
                model.typesetting = -60f;
                float addToPos = view.GetLvUpTitlePos() - model.typesetting;
                view.SetLvUpTitlePos(0f, view.GetLvUpTitlePos() - addToPos);
                foreach (LevelUpFrameData upFrame in model.lvUpframeList)
                    upFrame.tran.anchoredPosition =
                        new Vector2(0f, upFrame.tran.anchoredPosition.y - addToPos);
                view.scrollContent.sizeDelta -= new Vector2(0f, -addToPos);
            }
            else
            {
                // The section moves up a full 175 only while the title stays at or below
                // -showArea. Otherwise it moves just enough to land exactly on -showArea; for
                // example, with showArea 500 and the title at -600, it moves up 100.
                if (view.GetLvUpTitlePos() + 175f <= -model.showArea)
                {
                    view.SetLvUpTitlePos(0f, view.GetLvUpTitlePos() + 175f);
                    foreach (LevelUpFrameData upFrame in model.lvUpframeList)
                        upFrame.tran.anchoredPosition =
                            new Vector2(0f, upFrame.tran.anchoredPosition.y + 175f);
                    view.scrollContent.sizeDelta -= new Vector2(0f, 175f);
                }
                else
                {
                    float addToPos = -model.showArea - view.GetLvUpTitlePos();
                    view.SetLvUpTitlePos(0f, view.GetLvUpTitlePos() + addToPos);
                    foreach (LevelUpFrameData upFrame in model.lvUpframeList)
                        upFrame.tran.anchoredPosition =
                            new Vector2(0f, upFrame.tran.anchoredPosition.y + addToPos);
                    view.scrollContent.sizeDelta -= new Vector2(0f, addToPos);
                }
            }
        }

        /// <summary>
        /// 房屋升级
        /// </summary>
        public void HouseLvUpToTypesetting(int buildingId, ApartmentData apaData)
        {
            // If no frame matches buildingId, y and sub stay 0 and nothing moves.
            float y = 0f, height = 0f, sub = 0f;
            for (int i = 0; i < model.lvUpframeList.Count; i++)
            {
                if (!model.lvUpframeList[i].buildingId.Equals(buildingId)) continue;

                LevelUpFrameData lev = model.lvUpframeList[i];
                y = lev.tran.anchoredPosition.y;
                height = lev.frame.sizeDelta.y;

                int itemCount = lev.itemsTran.childCount;
                for (int j = itemCount - 1; j >= 0; j--) model.RecoveryLevelUpItem(lev.itemsTran.GetChild(j));

                // The frame is rebuilt at its own y; sub is the change in its height after the
                // upgrade.
                model.typesetting = lev.tran.anchoredPosition.y;
                LevelUpFrameData levNew = SetLvUpFrame(apaData, -model.typesetting);
                sub = levNew.frame.sizeDelta.y - height;
            }

            foreach (LevelUpFrameData up in model.lvUpframeList)
            {
                // Only frames lying below the upgraded one are shifted by sub, and the content
                // height grows by the same amount.
                if (up.tran.anchoredPosition.y >= y) continue;
                up.tran.anchoredPosition -= new Vector2(0f, sub);
            }

            view.scrollContent.sizeDelta += new Vector2(0f, sub);
        }
        #endregion
    }
}
