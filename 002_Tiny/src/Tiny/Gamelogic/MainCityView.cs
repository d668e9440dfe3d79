/*
 * Main-city overlay that pins pop-up boxes and tips to houses in the 3D scene. Signals that locate
 * a house or a tenant pick curHouse, fill the house box or tenant box, and store an offset from
 * SetBoxPosition. Each frame Update projects the house's world position into the parent UI space
 * again and adds that offset plus m_tipOffset, so the boxes follow the camera; it also clears the
 * selection when the house leaves the screen vertically. The buy-house tip is driven by the view
 * model's CurBuyHouse binding, and rent tips are kept in getRentTipDic by house id.
 */
using DG.Tweening;
using ICSharpCode.SharpZipLib.Core;
using System;
using System.Collections.Generic;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Tiny.Gamelogic
{
    public class MainCityView : UnityGuiView<MainCityViewModel>
    {
        [UIPath("PlayerInfo")] public GameObject playerInfo;
        [UIPath("HouseBox")] public GameObject houseBox;
        [UIPath("HouseBox/BuildBtn")] public GameObject buildBtn;
        [UIPath("HouseBox/LetBtn")] public GameObject letBtn;
        [UIPath("TenantBox")] public GameObject tenantBox;
        [UIPath("TenantBox/TerminateBtn")] public GameObject terminateBtn;
        [UIPath("AdList")] public GameObject adList;
        [UIPath("AdList/2011")] public GameObject adBtn2011;
        [UIPath("AdList/2021")] public GameObject adBtn2021;
        [UIPath("AdList/2022")] public GameObject adBtn2022;
        [UIPath("Tips")] public GameObject tips;
        [UIPath("TopTips")] public GameObject topTips;
        [UIPath("Tips/BuyHouseTip")] public GameObject buyHouseTip;
        [UIPath("Tips/GetRentTip")] public GameObject getRentTip;
        /// <summary>
        /// Rent-collection tips keyed by house id; Update repositions every entry each frame, and
        /// OnClickGetRentBtn removes an entry before destroying its object.
        /// </summary>
        public Dictionary<int, GameObject> getRentTipDic = new Dictionary<int, GameObject>();
        [UIPath("Vitality")] public GameObject vitality;

        private RectTransform rectTransform;
        // 当前选中的房屋
        private House curHouse;
        private AdData adData1;
        private AdData adData2;
        private GameObject curSelectMainBtn;
        private House curBuyHouse;
        /// <summary>
        /// Mouse position at press time; it is only set when the press did not land on UI.
        /// </summary>
        private Vector3 touchDownPos;
        /// <summary>
        /// Offset from the house's UI position to the box, stored by SetBoxPosition and re-added
        /// every frame in Update so the box keeps its placement relative to the house.
        /// </summary>
        private Vector3 houseBoxPositionOffset;
        private Vector3 tenantBoxPositionOffset;
        private TenantData curTenantData;
        // 延时更新金币时间
        private float delayUpdateGoldTime;
        // 是否锁定(离线收益特效播放时间，不去更新金币)
        private bool isLockUpdateGold;
        // 提示UI抬高 跟随摄像机抬高
        private const int tip_camera_offset = 200;
        /// <summary>
        /// Extra vertical lift added to every tip and box position in Update and
        /// UpdateBuyHouseTipPos.
        /// </summary>
        private float m_tipOffset;
        /// <summary>
        /// Handlers and listeners registered here are removed in OnDestroy; ad buttons get their
        /// AdButton component and ad id once, at creation.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            rectTransform = GetComponent<RectTransform>();
            PointerClickListener.Get(buyHouseTip).onClick = OnClickBuyHouseTip;
            PointerClickListener.Get(buildBtn).onClick = OnClickBuildBtn;
            PointerClickListener.Get(letBtn).onClick = OnClickLetBtn;
            PointerClickListener.Get(terminateBtn).onClick = OnClickTerminateBtn;
            MonoSingleton<AdManager>.Instance.CreateAdData(2001);
            adBtn2011.AddComponent<AdButton>().CreateAdData(2011);
            adBtn2021.AddComponent<AdButton>().CreateAdData(2021);
            adBtn2022.AddComponent<AdButton>().CreateAdData(2022);

            Singleton<SignalManager>.Instance.locationTenant.AddListener(OnLocationTenant);
            Singleton<SignalManager>.Instance.locationHouse.AddListener(OnLocationHouse);
            Singleton<SignalManager>.Instance.ShowHideVitalityUI.AddListener(OnShowHideVitalityUI);

            vitality.AddComponent<VitalityView>();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            Singleton<SignalManager>.Instance.locationTenant.RemoveListener(OnLocationTenant);
            Singleton<SignalManager>.Instance.locationHouse.RemoveListener(OnLocationHouse);
            Singleton<SignalManager>.Instance.ShowHideVitalityUI.RemoveListener(OnShowHideVitalityUI);
        }

        void Start()
        {
            HideHouseBox();
        }

        /// <summary>
        /// Order per frame: buy tip, rent tips, boxes, then the off-screen check, so a house
        /// deselected this frame has already had its boxes moved once before they are hidden.
        /// </summary>
        void Update()
        {
            UpdateBuyHouseTipPos();
            // Each key must be a house id known to MainCityManager, since the house's transform is
            // read without a null check.
            foreach (var o in getRentTipDic)
            {
                House house = MonoSingleton<MainCityManager>.Instance.GetHouse(o.Key);
                o.Value.transform.localPosition = Tools.WorldToLocalPoint(o.Value.transform.parent, house.transform.position) +
                                                                  new Vector3(0, 150 + m_tipOffset , 0);
            }
            // The house box is only moved while active; it relies on curHouse being set whenever
            // the box is shown.
            if (houseBox.activeSelf)
            {
                houseBox.transform.localPosition = Tools.WorldToLocalPoint(houseBox.transform.parent, curHouse.transform.position) +
                                                                                       houseBoxPositionOffset + new Vector3(0, m_tipOffset, 0);
            }

            if (tenantBox.activeSelf && curTenantData != null && curHouse != null)
            {
                tenantBox.transform.localPosition = Tools.WorldToLocalPoint(tenantBox.transform.parent, curHouse.transform.position) +
                                                    tenantBoxPositionOffset + new Vector3(0, m_tipOffset, 0);
            }
        
            // 判断是否超出摄像机范围 
            if (curHouse != null)
            {
                // Only the screen y is compared, so a house that scrolls off to the left or right
                // stays selected.
                Vector3 houseWorldPos = Camera.main.WorldToScreenPoint(curHouse.transform.position);
                if (houseWorldPos.y < 0 || houseWorldPos.y > Screen.height)
                {
                    Debug.Log("当前选中房屋超出摄像机范围，取消选中");
                    HideHouseBox();
                    HideTenantBox();
                    // Turns off the highlight of the manager's selected house, then clears both
                    // the manager's and this view's selection.
                    MonoSingleton<MainCityManager>.Instance.curHouse?.highlighter.ConstantOff(0.25f);
                    MonoSingleton<MainCityManager>.Instance.curHouse = null;
                    curHouse = null;
                }
            }

            // Counts down the gold delay; the lock is released on the frame the timer first
            // reaches zero or below.
            if (delayUpdateGoldTime > 0)
            {
                delayUpdateGoldTime -= Time.deltaTime;
                if (delayUpdateGoldTime <= 0)
                {
                    isLockUpdateGold = false;
                }
            }

            // Returning early on a UI press skips the rest of Update for that frame, so
            // touchDownPos keeps its previous value.
            if (Input.GetMouseButtonDown(0))
            {
                if (MonoSingleton<UIManager>.Instance.IsClickUI())
                {
                    return;
                }
            
                touchDownPos = Input.mousePosition;
            }
        
            if (Input.GetMouseButtonUp(0))
            {
                if (MonoSingleton<UIManager>.Instance.IsClickUI())
                {
                    return;
                }
           
                var distance = Vector3.Distance(Input.mousePosition, touchDownPos);
            }
            
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Each change of the view model's CurBuyHouse replaces the cached house and re-runs
            // ShowBuyHouseTip, which hides the tip when the new value is null.
            Binder.Add<House>("CurBuyHouse", (oldValue, newValue) => { curBuyHouse = newValue; ShowBuyHouseTip(); });
        }

        private void OnClickGoldInfo(GameObject go)
        {
            Debug.Log("点击添加金币按钮");
            BindingContext.AddGold();
        }
    
        private void OnClickTenantInfo(GameObject go)
        {
            Debug.Log("点击租客按钮");
            Singleton<TenantDataManager2>.Instance.OpenTenantAllDemand();
        }

        private void OnClickBuyHouseTip(GameObject go)
        {
            Debug.Log("点击购买房屋提示按钮");

            // The manager's curBuyHouse is set before BuyHouse opens the purchase pop-up.
            MonoSingleton<MainCityManager>.Instance.curBuyHouse = curBuyHouse;
            BindingContext.BuyHouse();
        }

        private void OnClickTenantBtn(GameObject go)
        {
            Debug.Log("点击租客按钮");
            Singleton<SignalManager>.Instance.clickTenantBtn.Dispatch();
        }
    
        private void OnClickHouseBtn(GameObject go)
        {
            Debug.Log("点击租房按钮");
            Singleton<SignalManager>.Instance.clickHouseBtn.Dispatch();
        }

        private void OnClickBuildBtn(GameObject go)
        {
            Debug.Log("点击装修按钮");
            HideHouseBox();
            // Both main-city views are hidden before switching MainCityManager into Build state.
            MonoSingleton<UIManager>.Instance.Open<MainCityContext>().GetView<MainCityView>().Hide();
            MonoSingleton<UIManager>.Instance.Open<MainCityTopContext>().GetView<MainCityTopView>().Hide();
            MonoSingleton<MainCityManager>.Instance.Enter(MainCityStateEnum.Build);
        }
    
        private void OnClickLetBtn(GameObject go)
        {
            Debug.Log("点击招租按钮");
            HideHouseBox();
            MonoSingleton<MainCityManager>.Instance.Enter(MainCityStateEnum.LookHouse);
        }

        private void OnClickTerminateBtn(GameObject go)
        {
            Debug.Log("点击解约按钮");
            HideTenantBox();
            Singleton<TenantDataManager>.Instance.RequestDelTenant(curTenantData);
        }

        /// <summary>
        /// The tip's GameObject name carries the house id; a name that is not an integer makes
        /// int.Parse throw before anything is removed.
        /// </summary>
        private void OnClickGetRentBtn(GameObject go)
        {
            Debug.Log("点击收租");
            int houseId = int.Parse(go.name);
            // Removed from the dictionary before Destroy so Update never touches the destroyed
            // tip.
            getRentTipDic.Remove(houseId);
            // The position is read before Destroy, because the gold effect is spawned where the
            // tip was.
            Vector3 getRentBtnPos = go.transform.position;
            Destroy(go);
            ShowHouseMoney(houseId, getRentBtnPos);
            
            TaskSignal.UpdateDailyTaskSignal.Dispatch(DailyTaskType.Rent);
            
            AudioManager.Instance.PlayEffect("FurnitureSell_sell", 0);
        }

        // 设置房屋弹出框位置
        public void SetBoxPosition(GameObject box, Vector3 worldPosition , out Vector3 positionOffset)
        {
            // The box size is read from sizeDelta, so for the house box it reflects the 316 or 246
            // height set by UpdateHouseBox when that runs first.
            float boxWidth = box.GetComponent<RectTransform>().sizeDelta.x;
            float boxHeight = box.GetComponent<RectTransform>().sizeDelta.y;
            // 获取UI画面区域大小
            float uiScreenWidth = MonoSingleton<UIManager>.Instance.bottomCanvas.GetComponent<RectTransform>().sizeDelta.x;
            float uiScreenHeight = MonoSingleton<UIManager>.Instance.bottomCanvas.GetComponent<RectTransform>().sizeDelta.y;

            Debug.LogFormat("---------boxWidth={0},boxHeight={1},uiScreenWidth={2},uiScreenHeight={3}",boxWidth,boxHeight
                ,uiScreenWidth,uiScreenHeight);
            // 房屋坐标是世界坐标系的坐标
            Vector3 houseCenterWorldPosition = Camera.main.WorldToScreenPoint(worldPosition);
            // 转换为UI坐标
            Vector2 houseCenterUIPosition;
            // Converts the house's screen point into the box parent's local space using the UI
            // camera, giving the house centre in the same space as the box's localPosition.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(box.transform.parent as RectTransform, houseCenterWorldPosition, MonoSingleton<UIManager>.Instance.uiCamera, out houseCenterUIPosition);
            Vector3 position = houseCenterUIPosition;
            Debug.LogFormat("---------position.x={0},position.y={1}",position.x,position.y);
            // 设置弹出框左上角坐标 房屋中心点上偏移50水平偏移50
            int positionOffset2 = 50;
            Vector3 leftTopPosition = new Vector3(position.x + positionOffset2, position.y + positionOffset2, position.z);
            Debug.LogFormat("---------leftTopPosition.x={0},leftTopPosition.y={1}",leftTopPosition.x,leftTopPosition.y);
            // 判断是否超出画面 
            Vector3 curPosition = leftTopPosition;
            // Compares against half the canvas width, measuring from the parent's origin; e.g. box
            // 300 wide, canvas 1080, house x 300: leftTop x 350, 350+300+10=660>540, so x becomes
            // 300-300-50=-50, placing the box on the left.
            if (leftTopPosition.x + boxWidth + 10 > uiScreenWidth * 0.5f)
            {
                curPosition = new Vector3(position.x - boxWidth - positionOffset2, curPosition.y, curPosition.z);
            }
            // Same test vertically; e.g. box 246 high, canvas 1920, house y 800:
            // 850+246+10=1106>960, so y becomes 800-246-50=504, below the house.
            if (leftTopPosition.y + boxHeight + 10 > uiScreenHeight * 0.5f)
            {
                curPosition = new Vector3(curPosition.x, position.y - boxHeight - positionOffset2, curPosition.z);
            }

            Vector3 curUIPosition = curPosition;
            box.transform.localPosition = curPosition;
            // The offset is relative to the house centre; in the examples above it is (-350,-296),
            // and Update re-adds it to the freshly projected house position each frame.
            positionOffset = curUIPosition - new Vector3(houseCenterUIPosition.x , houseCenterUIPosition.y);
        }

        // 更新房屋弹出框
        public void UpdateHouseBox(House house)
        {
            houseBox.transform.Find("NumberValue").GetComponent<Text>().text = $"{house.config.BuildingNums}号";
            Text totalRevenueValueText = houseBox.transform.Find("TotalRevenue/TotalRevenueValue").GetComponent<Text>();
            // Assumes the house has data in HouseDataManager and RoomDataManager under its roomId;
            // both results are used without null checks.
            HouseData houseData = Singleton<HouseDataManager>.Instance.GetMyHouse(house.roomId);
            totalRevenueValueText.text = houseData.MonthRen.ToString();
            
            Text tenantCountValueText = houseBox.transform.Find("TenantCount/TenantCountValue").GetComponent<Text>();
            tenantCountValueText.text = houseData.TenantCount.ToString();
            MyRoomData myRoomData = Singleton<RoomDataManager>.Instance.GetMyRoomData(house.roomId);
            int bedCount = myRoomData.GetBedCount();
            // Overwrites the previous text with occupied/total beds, e.g. 3 tenants in 4 beds
            // gives "3/4".
            tenantCountValueText.text = $"{houseData.TenantCount}/{bedCount}";
            int bedFreeCount = myRoomData.GetFreeBedCount();
            Debug.Log("----------------------------- 当前空床位 = " + bedFreeCount);
            bool isOverBuild = Singleton<TaskSysManager>.Instance.IsRenovationOver(house);
            // Let is offered only with a free bed and finished renovation; the box grows from 246
            // to 316 to make room for the button.
            if (bedFreeCount > 0 && isOverBuild)
            {
                letBtn.SetActive(true);
                houseBox.transform.rectTransform().sizeDelta = new Vector2(houseBox.transform.rectTransform().sizeDelta.x, 316f);
            }
            else
            {
                letBtn.SetActive(false);
                houseBox.transform.rectTransform().sizeDelta = new Vector2(houseBox.transform.rectTransform().sizeDelta.x, 246f);
            }
        }

        // 更新租客弹出框
        public void UpdateTenantBox(TenantData tenantData)
        {
            tenantBox.transform.Find("Head").GetComponent<Image>().sprite = resourceLoader.LoadAsset<Sprite>(tenantData.ConfigData.Icon);
            GameObject male = tenantBox.transform.Find("Man").gameObject;
            GameObject woman = tenantBox.transform.Find("Woman").gameObject; 
            // Sex 0 shows the Man icon; any other value shows Woman.
            if (tenantData.ConfigData.Sex == 0)
            {
                male.SetActive(true);
                woman.SetActive(false);
            }
            else
            {
                male.SetActive(false);
                woman.SetActive(true);
            }
            tenantBox.transform.Find("TenantName/TenantNameValue").GetComponent<Text>().text = tenantData.ConfigData.Name;
            tenantBox.transform.Find("MonthlyRent/MonthlyRentValue").GetComponent<Text>().text =$"{tenantData.Rent}/月";
            tenantBox.transform.Find("Interest/InterestValue").GetComponent<Text>().text = tenantData.GetLikeText();
            // Satisfaction is a fraction truncated to a percent, e.g. 0.756 gives 75%.
            tenantBox.transform.Find("Satisfaction/SatisfactionValue").GetComponent<Text>().text = $"{(int)(tenantData.SatisfactionSatisfaction * 100)}%";
        }

        // 更新购买房屋提示位置
        public void UpdateBuyHouseTipPos()
        {
            // Places the tip 150 units above the house in the tip parent's local space, plus
            // m_tipOffset.
            if (curBuyHouse != null)
            {
                Vector2 worldPos = Tools.WorldToLocalPoint(buyHouseTip.transform.parent, curBuyHouse.transform.position);
                buyHouseTip.transform.localPosition = new Vector3(worldPos.x, worldPos.y + 150 + m_tipOffset , 0);
            }
        }

        // 显示购买房屋提示
        public void ShowBuyHouseTip()
        {
            // The tip is positioned before activation so it does not show for a frame at its old
            // place.
            if (curBuyHouse == null)
            {
                buyHouseTip.SetActive(false);
                return;
            }
        
            UpdateBuyHouseTipPos();
            buyHouseTip.SetActive(true);
        }

        #region 房租收入
        // 显示收取房租金额
        public void ShowHouseMoney(int houseId, Vector3 getRentBtnPos)
        {
            // The rent figures are read before RequestTakedRent, so the effects show the amounts
            // as they were when the tip was clicked.
            HouseData houseData = Singleton<HouseDataManager>.Instance.GetMyHouse(houseId);
            // 房租本身掉落 + 广告房租掉落 超时效之后在特效
            int baseRent = houseData.RentSum - houseData.RentAdSum;
            int addRent = houseData.RentAdSum;
            // With an ad bonus, the base gold appears first and the bonus 0.5 seconds later at the
            // same spot; otherwise only the base amount is shown.
            if (addRent > 0)
            {
                Singleton<HouseDataManager>.Instance.RequestTakedRent(houseId);
                Sequence sequence = DOTween.Sequence();
                sequence.AppendCallback(() =>
                {
                    Singleton<EffectManager>.Instance.ShowAddGold(baseRent, getRentBtnPos);
                });
                sequence.AppendInterval(0.5f);
                sequence.AppendCallback(() =>
                {
                    Singleton<EffectManager>.Instance.ShowAddGold(addRent, getRentBtnPos);
                });
            }
            else
            {
                Singleton<HouseDataManager>.Instance.RequestTakedRent(houseId);
                Singleton<EffectManager>.Instance.ShowAddGold(baseRent, getRentBtnPos);
            }
        }
        #endregion
    
        /// <summary>
        /// Plays the close sound only when the box was actually open, so repeated calls are silent.
        /// </summary>
        private void HideHouseBox()
        {
            if (houseBox.activeSelf)
            {
                AudioManager.Instance.PlayEffect("ui_interfaceclose", 0);
                houseBox.SetActive(false);
            }
        }
    
        private void HideTenantBox()
        {
            if (tenantBox.activeSelf)
            {
                AudioManager.Instance.PlayEffect("ui_interfaceclose", 0);
                tenantBox.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the tenant's house box state: the house box is hidden, the tenant box opened, and
        /// curHouse becomes the tenant's house, which Update then uses to follow it.
        /// </summary>
        private void OnLocationTenant(int tenantId)
        {
            Debug.Log("定位租客 tenantId = " + tenantId);
            HideHouseBox();
            tenantBox.SetActive(true);
            // The tenant must be found in TenantDataManager; its HouseId is used directly on the
            // next line.
            curTenantData = Singleton<TenantDataManager>.Instance.GetMyHouseTenant(tenantId);
            curHouse = MonoSingleton<MainCityManager>.Instance.GetHouse(curTenantData.HouseId);
            MonoSingleton<MainCityManager>.Instance.OpenHouseRoof(curTenantData.HouseId);
            UpdateTenantBox(curTenantData);
            // curHouse must be assigned before this call, since its position seeds
            // tenantBoxPositionOffset.
            SetBoxPosition(tenantBox, curHouse.transform.position , out tenantBoxPositionOffset);
            Singleton<TenantDataManager>.Instance.ShowFoucs(curTenantData.HouseId, tenantId, TenantAreaType.MyTenant);
        }

        /// <summary>
        /// Selects a house: hides the tenant box, opens the house roof, fills and places the house
        /// box, and highlights the house until the selection is cleared.
        /// </summary>
        private void OnLocationHouse(int houseId)
        {
            Debug.Log("定位房屋 houseId = " + houseId);
            HideTenantBox();
            curHouse = MonoSingleton<MainCityManager>.Instance.GetHouse(houseId);
            MonoSingleton<MainCityManager>.Instance.OpenHouseRoof(houseId);
            // Activated before UpdateHouseBox and SetBoxPosition so the box's size set there is
            // the one measured for placement.
            houseBox.SetActive(true);
            UpdateHouseBox(curHouse);
            SetBoxPosition(houseBox, curHouse.transform.position , out houseBoxPositionOffset);
            curHouse.highlighter.ConstantOnImmediate();
        }

        /// <summary>
        /// Sets only the countdown; Update clears isLockUpdateGold when it runs out.
        /// </summary>
        private void OnDelayUpdateGold(float delayTime)
        {
            delayUpdateGoldTime = delayTime;
        }

        private void OnShowMainCityPlayerInfo(bool isShow)
        {
            playerInfo.SetActive(isShow);
        }
        /// <summary>
        /// Driven by the ShowHideVitalityUI signal registered in Awake.
        /// </summary>
        private void OnShowHideVitalityUI(bool isShow)
        {
            vitality.SetActive(isShow);
        }
    }
}
