/*
 * Drives the house-viewing screen, where the player browses candidate tenants for the current
 * house and then agrees rents with each tenant in turn. In browse mode, OnEnable generates tenants
 * and UpdateTenantList builds one row per tenant, sorted by descending rent; clicking a row shows
 * that tenant's details. OnClickTalkRentBtn switches to negotiation mode: row clicks are disabled
 * and the confirm button steps through the rows from index 0 until every tenant has been sent to
 * RequestAddTenant. Refreshing the tenants and raising a tenant's price both start an ad through
 * AdManager, and the real work happens later in OnAdCloseCallback. The isRefreshing flag blocks
 * the action buttons from the moment an asynchronous refresh starts until TenantDataManager
 * signals that it has finished.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Tiny.AB;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;


namespace Tiny.Gamelogic
{
    public class LookHouseView : UnityGuiView<LookHouseModel>
    {
        [UIPath("GoldIcon/GoldCount")]
        public Text goldCount;

        [UIPath("TenantInfo")]
        public GameObject tenantInfo;
        [UIPath("BackBtn")]
        public GameObject backBtn;


        [UIPath("TenantList")]
        public GameObject tenantList;
        [UIPath("RefreshTenantBtn")]
        public GameObject refreshTenantBtn;
        [UIPath("TalkRentBtn")]
        public GameObject talkRentBtn;
        [UIPath("ForceUpPriceViewAdaptive")]
        public GameObject ForceUpPriceViewAdaptive;



        // TenantInfo
        [UIPath("TenantInfo/Name")]
        public Text tenantName;
        [UIPath("TenantInfo/SatisfactionBg/Satisfaction")]
        public Text satisfaction;
        [UIPath("TenantInfo/JobBg/Job")]
        public Text job;
        [UIPath("TenantInfo/WealthBg/Wealth")]
        public Text wealth;

        // TenantInfo InfoType
        [UIPath("TenantInfo/InfoType")]
        public GameObject infoType;
        /// <summary>
        /// Maps each preference category number, parsed from a child name under infoType, to that
        /// child's "Bar" image. UpdateTenantInfo reads keys 1 to 5, so those five children must
        /// exist.
        /// </summary>
        private Dictionary<int, Image> infoTypeDic = new Dictionary<int, Image>();
        // TenantInfo InfoTip
        [UIPath("TenantInfo/InfoTip")]
        public GameObject infoTip;
        [UIPath("TenantInfo/InfoTip/Arrow")]
        public GameObject infoTipArrow;
        [UIPath("TenantInfo/InfoTip/ArrowPos")]
        public GameObject infoTipArrowPos;
        [UIPath("TenantInfo/InfoTip/Bg/Text")]
        public Text infoTipDesc;




        // TenantList
        [UIPath("TenantList/Scroll View")]
        public ScrollRect tenantScrollRect;
        [UIPath("TenantList/Scroll View/Viewport/Content")]
        public GameObject tenantListContent;
        [UIPath("TenantList/TenantTemplate")]
        public GameObject tenantTemplate;
        /// <summary>
        /// Keyed by position in the sorted tenantDataList, not by tenant id, so key i is the row
        /// for tenantDataList[i]; the tenant id is stored in the row's name instead.
        /// </summary>
        private Dictionary<int, GameObject> tenantGameObjectList = new Dictionary<int, GameObject>();

        private List<TenantData> tenantDataList;
        private TenantData curTenantData;
        private GameObject curTenantObj;
        /// <summary>
        /// Stays at -1 until negotiation mode starts; after that it is the position of the tenant
        /// being negotiated with. Browse-mode clicks never change it.
        /// </summary>
        private int curTenantDataIndex = -1;

        // ForceUpPriceViewAdaptive
        [UIPath("ForceUpPriceViewAdaptive/ForceUpPriceView/HeadBg/Head")]
        public Image head;
        [UIPath("ForceUpPriceViewAdaptive/ForceUpPriceView/TalkBg/Talk")]
        public Text talk;
        [UIPath("ForceUpPriceViewAdaptive/ForceUpPriceView/PriceBg/Text")]
        public Text price;
        [UIPath("ForceUpPriceViewAdaptive/ForceUpPriceView/BuildCostBg/Cost")]
        public Text cost;
        [UIPath("ForceUpPriceViewAdaptive/ForceUpPriceBtn")]
        public GameObject forceUpPriceBtn;
        [UIPath("ForceUpPriceViewAdaptive/ForceUpPriceBtn_Gray")]
        public GameObject forceUpPriceBtn_Gray;
        [UIPath("ForceUpPriceViewAdaptive/ComfirmRentBtn")]
        public GameObject comfirmRentBtn;

        bool isFirstRefresh = true;


        /// <summary>
        /// Set when an asynchronous refresh starts and cleared in OnRefreshComplete; while it is
        /// set, the refresh, talk, force-up and confirm handlers only show a popup.
        /// </summary>
        bool isRefreshing = false;

        protected override void Awake()
        {
            base.Awake();

            // This sets the starting value only; OnPlayerPropertyUpdate keeps the gold count
            // current after that.
            goldCount.text = Tools.MoneyChange(GameData.Instance.playerInfo.coin);

            // int.Parse throws if any child of infoType has a non-numeric name, so that container
            // must hold only the numbered category entries.
            foreach (Transform child in infoType.transform)
            {
                int id = int.Parse(child.name);
                infoTypeDic[id] = child.Find("Bar").GetComponent<Image>();
            }

            // Click sound is turned off for the back button, and its handler calls
            // AudioManager.PlayEffect itself.
            PointerClickListener backListener = PointerClickListener.Get(backBtn);
            backListener.onClick = OnClickBackBtn;
            backListener.isPlayUIClick = false;
            PointerClickListener.Get(refreshTenantBtn).onClick = OnClickRefreshTenantBtn;
            PointerClickListener.Get(talkRentBtn).onClick = OnClickTalkRentBtn;
            PointerClickListener.Get(forceUpPriceBtn).onClick = OnClickforceUpPriceBtn;
            PointerClickListener.Get(comfirmRentBtn).onClick = OnClickComfirmRentBtn;


            // These subscriptions are removed in OnDestroy; keep the two lists matching.
            SignalManager.Instance.playerPropertyUpdate.AddListener(OnPlayerPropertyUpdate);
            SignalManager.Instance.ReflashLookHouseTenantComplete.AddListener(OnRefreshComplete);

            // The ad data for both ad type ids is created here, before ShowAd is called with them
            // in the refresh and force-up handlers. Any closed ad is reported to
            // OnAdCloseCallback, which acts only on these two ids.
            AdManager.Instance.CreateAdData(9001);
            AdManager.Instance.CreateAdData(10001);
            AdManager.Instance.adCloseCallback += OnAdCloseCallback;


        }

        /// <summary>
        /// Unity runs this after Awake and again each time the view is re-enabled, so every visit
        /// starts in browse mode with a new set of generated tenants.
        /// </summary>
        private void OnEnable()
        {
            backBtn.SetActive(true);
            tenantInfo.SetActive(false);
            ForceUpPriceViewAdaptive.SetActive(false);
            refreshTenantBtn.SetActive(true);
            talkRentBtn.SetActive(true);

            RefreshTenantData();
        }

        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// Removes the two signal listeners and the ad callback added in Awake, so the singletons
        /// do not keep calling a destroyed view.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            SignalManager.Instance.playerPropertyUpdate.RemoveListener(OnPlayerPropertyUpdate);
            SignalManager.Instance.ReflashLookHouseTenantComplete.RemoveListener(OnRefreshComplete);

            AdManager.Instance.adCloseCallback -= OnAdCloseCallback;
        }

        /// <summary>
        /// With no current house it logs and returns, leaving the list as it was.
        /// </summary>
        public void RefreshTenantData(bool isRefresh = false)
        {
            if(MainCityManager.Instance.curHouse == null)
            {
                Debug.Log("----------- curHouse 为空");
                return;
            }

            RoomData fragData = BuildModel.Instance.GetRoomData(MainCityManager.Instance.curHouse.roomId);
            // Initial generation is followed by an immediate rebuild. A refresh instead only
            // starts the request and waits for the ReflashLookHouseTenantComplete signal, which
            // reaches OnRefreshComplete and rebuilds the list there.
            if (!isRefresh)
            {
                TenantDataManager.Instance.CreateRandomLookHouseTenants(MainCityManager.Instance.curHouse.containRoom, fragData);
                UpdateTenantList();
            }
            else
            {
                isRefreshing = true;
                TenantDataManager.Instance.ReflashLookHouseTenants(MainCityManager.Instance.curHouse.containRoom, fragData);
            }
        }
        /// <summary>
        /// Rebuilds the rows from the look-house tenants stored for the current room, then selects
        /// the first row, which is the one with the highest rent.
        /// </summary>
        public void UpdateTenantList()
        {
            // Old rows are destroyed first, so repeated calls never stack up duplicate rows.
            foreach (KeyValuePair<int, GameObject> item in tenantGameObjectList)
                Destroy(item.Value);

            tenantGameObjectList.Clear();

            Dictionary<int, TenantData> tenantDataDic = TenantDataManager.Instance.GetLookHouseTenant(MainCityManager.Instance.curHouse.roomId);

            // With no tenants, only the back button stays visible, so the player can leave but
            // cannot refresh or negotiate.
            if (null == tenantDataDic || tenantDataDic.Count <= 0)
            {
                backBtn.SetActive(true);
                tenantInfo.SetActive(false);
                ForceUpPriceViewAdaptive.SetActive(false);
                refreshTenantBtn.SetActive(false);
                talkRentBtn.SetActive(false);

                Debug.Log("--------------- 注意，看房租客列表为0");
                return;
            }

            tenantDataList = new List<TenantData>(tenantDataDic.Values);

            // Descending by Rent: rents 300, 500 and 400 become 500, 400, 300. Negotiation later
            // starts at index 0, the highest offer.
            tenantDataList.Sort((TenantData a, TenantData b) => { return b.Rent.CompareTo(a.Rent); });

            for (int i = 0; i < tenantDataList.Count; i++)
            {
                GameObject child = Tools.AddChild(tenantListContent, tenantTemplate);
                child.SetActive(true);
                tenantGameObjectList[i] = child;
                // OnClickTenantHead parses this name back into the tenant id, so it has to stay
                // the plain id.
                child.name = tenantDataList[i].Id.ToString();

                PointerClickListener.Get(child).onClick = OnClickTenantHead;
                child.transform.Find("Head").GetComponent<Image>().sprite = GameManager.Instance.LoadSprite(tenantDataList[i].ConfigData.Icon);

                child.transform.Find("ExpectRentBg/ExpectRent").GetComponent<Text>().text = Tools.MoneyChange(tenantDataList[i].Rent);
            }

            tenantScrollRect.horizontalNormalizedPosition = 0;

            // Selecting the first row calls UpdateTenantInfo, which fills in the detail panel for
            // it.
            if (tenantGameObjectList.Count > 0)
            {
                OnClickTenantHead(tenantGameObjectList[0]);
            }
        }

        /// <summary>
        /// Fills every field of the detail and negotiation panels from curTenantData, so
        /// curTenantData must be set before this is called.
        /// </summary>
        public void UpdateTenantInfo()
        {
            tenantName.text = curTenantData.ConfigData.Name;
            // Satisfaction is stored as a fraction. For example, 0.856 becomes 85.6, truncates to
            // 85 and is shown as "85%".
            satisfaction.text = ((int)(curTenantData.SatisfactionSatisfaction * 100)).ToString() + "%";
            job.text = curTenantData.ConfigData.Job;
            wealth.text = curTenantData.WealthInit.GetWealthDec();

            // Each stat is divided by 100 and clamped to at least 0.1. A stat of 5 gives 0.05 and
            // is shown as 0.1; a stat of 70 gives 0.7.
            infoTypeDic[1].fillAmount = GetInfoTypeProgressLimit(curTenantData.TechnologyInit / 100f);
            infoTypeDic[2].fillAmount = GetInfoTypeProgressLimit(curTenantData.EntertainmentInit / 100f);
            infoTypeDic[3].fillAmount = GetInfoTypeProgressLimit(curTenantData.NaturalInit / 100f);
            infoTypeDic[4].fillAmount = GetInfoTypeProgressLimit(curTenantData.ArtInit / 100f);
            infoTypeDic[5].fillAmount = GetInfoTypeProgressLimit(curTenantData.SportInit / 100f);


            foreach (Transform child in infoType.transform)
            {
                child.Find("Bar2").gameObject.SetActive(false);
            }
            // Picks the category with the largest bar. Because the comparison is strict, a tie
            // goes to the lower number; for example, bars 0.7, 0.7, 0.3, 0.2, 0.1 select category
            // 1. Only that category's "Bar2" overlay is shown.
            int maxIndex = 1;
            for (int i = 2; i <= 5; i++)
            {
                if (infoTypeDic[i].fillAmount > infoTypeDic[maxIndex].fillAmount)
                {
                    maxIndex = i;
                }
            }
            infoType.transform.Find(maxIndex.ToString() + "/Bar2").gameObject.SetActive(true);
            infoType.transform.Find(maxIndex.ToString() + "/Bar2").GetComponent<Image>().fillAmount = infoTypeDic[maxIndex].fillAmount;

            Dictionary<int, string> tenantInfoType = new Dictionary<int, string>();
            tenantInfoType[1] = "科技";
            tenantInfoType[2] = "娱乐";
            tenantInfoType[3] = "自然";
            tenantInfoType[4] = "艺术";
            tenantInfoType[5] = "运动";

            // The tip arrow keeps its own y and takes its x from the ArrowPos child whose name
            // matches the winning category, so those children must also be named 1 to 5.
            Vector2 point = (Vector2)infoTipArrowPos.transform.Find(maxIndex.ToString()).localPosition;
            infoTipArrow.transform.localPosition = new Vector2(point.x, infoTipArrow.transform.localPosition.y);
            infoTipDesc.text = string.Format("租客更喜欢<color=#f58a00>{0}</color>类家具，越满意租金越高", tenantInfoType[maxIndex]);

            head.sprite = GameManager.Instance.LoadSprite(curTenantData.ConfigData.Icon);

            // Message type 8 is used once a markup is set and 7 otherwise; the satisfaction value
            // is passed truncated to an int.
            int msgType = 7;
            if (curTenantData.RentMarkUp > 0)
            {
                // 加价消息
                msgType = 8;
            }
            MessageConfig config = MessageManager.Instance.GetMessageConfig(curTenantData.ConfigData.SenderType, msgType, (int)curTenantData.SatisfactionSatisfaction);
            if (config == null)
            {
                talk.text = "找不到MessageConfig";
                Debug.LogFormat("--------- 找不到MessageConfig SenderType = {0}, messageType = {1}, SatisfactionSatisfaction = {2}", curTenantData.ConfigData.SenderType, msgType, (int)curTenantData.SatisfactionSatisfaction);
            }
            else
            {
                talk.text = config.Text;
            }

            // A '+' goes before the satisfaction rent only when it is zero or positive; negative
            // values are shown just as Tools.MoneyChange formats them.
            if(curTenantData.SatisfactionRent >= 0)
            {
                price.text = Tools.MoneyChange(curTenantData.BaseRent) + "<color=#0db53e>+" + Tools.MoneyChange(curTenantData.SatisfactionRent) + "</color>/月";
            }
            else
            {
                price.text = Tools.MoneyChange(curTenantData.BaseRent) + "<color=#0db53e>" + Tools.MoneyChange(curTenantData.SatisfactionRent) + "</color>/月";
            }
            RoomData room = BuildModel.Instance.GetRoomData(MainCityManager.Instance.curHouse.roomId);
            cost.text = Tools.MoneyChange(room.cost);

            // Once a markup is set, the active force-up button is swapped for its gray copy, so
            // the button cannot be used again for that tenant.
            if(curTenantData.RentMarkUp > 0)
            {
                forceUpPriceBtn.SetActive(false);
                forceUpPriceBtn_Gray.SetActive(true);
            }
            else
            {
                forceUpPriceBtn.SetActive(true);
                forceUpPriceBtn_Gray.SetActive(false);
            }

            TenantDataManager.Instance.ShowFoucs(curTenantData.RoomId, curTenantData.Id, TenantAreaType.LookHouseTenant);
        }

        /// <summary>
        /// Raises any value below 0.1 to 0.1 so that a bar never looks empty; values above 1 pass
        /// through unchanged.
        /// </summary>
        float GetInfoTypeProgressLimit(float value)
        {
            if(value < 0.1f)
            {
                return 0.1f;
            }
            return value;
        }

        /// <summary>
        /// Clears the look-house tenants for this room before going back to the idle city state.
        /// </summary>
        void OnClickBackBtn(GameObject go)
        {
            AudioManager.Instance.PlayEffect(3074917712);

            TenantDataManager.Instance.ClearLookHouseTenantView(MainCityManager.Instance.curHouse.roomId);
            MainCityManager.Instance.Enter(MainCityStateEnum.MainCityIdle);
        }

        /// <summary>
        /// The refresh itself does not happen here: closing ad 9001 calls RefreshTenantData(true)
        /// through OnAdCloseCallback.
        /// </summary>
        void OnClickRefreshTenantBtn(GameObject go)
        {
            if (isRefreshing)
            {
                PopupBoxManager.ShowFlutterPopupBox("租客刷新中...");
                return;
            }

            AdManager.Instance.ShowAd(9001);
        }

        /// <summary>
        /// Enters negotiation mode. Removing each row's click listener stops OnClickTenantHead from
        /// changing the tenant partway through negotiation.
        /// </summary>
        void OnClickTalkRentBtn(GameObject go)
        {
            if (isRefreshing)
            {
                PopupBoxManager.ShowFlutterPopupBox("租客刷新中...");
                return;
            }
            if(curTenantObj != null)
            {
                curTenantObj.transform.Find("Select").gameObject.SetActive(false);
            }
            curTenantObj = null;
            curTenantData = null;
            foreach (KeyValuePair<int, GameObject> item in tenantGameObjectList)
                Destroy(item.Value.GetComponent<PointerClickListener>());


            // Negotiation always starts at index 0, the highest rent after the sort, and
            // curTenantData is set before UpdateTenantInfo reads it.
            curTenantDataIndex = 0;
            curTenantData = tenantDataList[curTenantDataIndex];
            tenantGameObjectList[curTenantDataIndex].transform.Find("Select").gameObject.SetActive(true);

            backBtn.SetActive(false);
            tenantInfo.SetActive(true);
            ForceUpPriceViewAdaptive.SetActive(true);
            refreshTenantBtn.SetActive(false);
            talkRentBtn.SetActive(false);

            UpdateTenantInfo();
            tenantScrollRect.horizontalNormalizedPosition = 0;

            // Tells the third guide step that negotiation has started.
            GuideManager.Instance.GetState<Guide_3>().OnClickTalkRentSignal.Dispatch();
        }

        /// <summary>
        /// The markup is applied only when ad 10001 closes, through OnAdCloseCallback.
        /// </summary>
        void OnClickforceUpPriceBtn(GameObject go)
        {
            if (isRefreshing)
            {
                PopupBoxManager.ShowFlutterPopupBox("租客刷新中...");
                return;
            }
            AdManager.Instance.ShowAd(10001);
        }

        /// <summary>
        /// Sends the current tenant to RequestAddTenant and moves the selection to the next row in
        /// rent order.
        /// </summary>
        void OnClickComfirmRentBtn(GameObject go)
        {
            if (isRefreshing)
            {
                PopupBoxManager.ShowFlutterPopupBox("租客刷新中...");
                return;
            }
            TenantDataManager.Instance.RequestAddTenant(curTenantData);

            tenantGameObjectList[curTenantDataIndex].transform.Find("Select").gameObject.SetActive(false);

            // When the index runs past the last tenant, the look-house view is cleared and the
            // game goes back to the idle city state.
            curTenantDataIndex++;
            if (curTenantDataIndex < tenantDataList.Count)
            {
                curTenantData = tenantDataList[curTenantDataIndex];
                tenantGameObjectList[curTenantDataIndex].transform.Find("Select").gameObject.SetActive(true);
                UpdateTenantInfo();
            }
            else
            {
                Debug.Log("看房讲价结束，跳转下一阶段");
                TenantDataManager.Instance.ClearLookHouseTenantView(MainCityManager.Instance.curHouse.roomId);
                MainCityManager.Instance.Enter(MainCityStateEnum.MainCityIdle);
                AudioManager.Instance.PlayEffect(4262332694);
            }


            // The guide signal is sent after every confirmation, including the last one.
            GuideManager.Instance.GetState<Guide_3>().sureRentSignal.Dispatch();
        }


        /// <summary>
        /// Browse-mode row click. It moves the "Select" highlight from the previous row to this one
        /// and loads the tenant from the manager using the id stored in the row name.
        /// </summary>
        void OnClickTenantHead(GameObject go)
        {
            if(curTenantObj != null)
            {
                curTenantObj.transform.Find("Select").gameObject.SetActive(false);
            }
            curTenantObj = go;
            curTenantObj.transform.Find("Select").gameObject.SetActive(true);

            int id = int.Parse(go.name);
            curTenantData = TenantDataManager.Instance.GetLookHouseTenant(MainCityManager.Instance.curHouse.roomId, id);

            tenantInfo.SetActive(true);

            UpdateTenantInfo();
        }

        /// <summary>
        /// Only the "coin" property updates the screen; all other property names are ignored.
        /// </summary>
        void OnPlayerPropertyUpdate(string name)
        {
            if (name == "coin")
            {
                goldCount.text = Tools.MoneyChange(GameData.Instance.playerInfo.coin);
            }
        }

        /// <summary>
        /// Clears the refresh lock before rebuilding the list, so the buttons work again on the new
        /// rows.
        /// </summary>
        void OnRefreshComplete()
        {
            isRefreshing = false;
            UpdateTenantList();
        }

        /// <summary>
        /// Reacts only to the two ad type ids created in Awake; closes of any other ad are ignored.
        /// </summary>
        void OnAdCloseCallback(AdData data)
        {
            if(data.typeId == 9001)
            {
                RefreshTenantData(true);
            }
            else if(data.typeId == 10001)
            {
                Debug.Log("--------------------------- 设置抬价比例 = " + data.config.rewardList[0]);
                
                // The first reward value becomes the tenant's RentMarkUp. UpdateTenantInfo then
                // grays out the force-up button and switches the talk text to message type 8.
                curTenantData.RentMarkUp = data.config.rewardList[0];
                UpdateTenantInfo();

                // The guard covers curTenantDataIndex still being -1; when the key exists, the
                // row's rent label is updated from the tenant's current Rent.
                if (tenantGameObjectList.ContainsKey(curTenantDataIndex))
                {
                    tenantGameObjectList[curTenantDataIndex].transform.Find("ExpectRentBg/ExpectRent").GetComponent<Text>().text = Tools.MoneyChange(curTenantData.Rent);
                }
            }
        }



    }
}
