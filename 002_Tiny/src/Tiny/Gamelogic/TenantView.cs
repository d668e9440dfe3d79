/*
 * Builds the tenant and house management screen. It has two tabs, each with a scrolling list of
 * pooled row objects, and one reusable detail panel per list that opens inline under the clicked
 * row. Awake caches controls, sprites and both detail panels. OnInitialize then fills both lists
 * from the tenant and house dictionaries and applies the tab state, and the click handlers toggle
 * the details or leave the screen. Rows and their nav icons are renamed to their record ids, so
 * each handler recovers the id by parsing the clicked object's name. The visible tab lives in
 * m_tabSelectedIndex, while m_selectedTenantId and m_selectedHouseId remember which row each
 * detail panel last described.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Tiny.Asset;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using Tiny.Config;
using Tiny.UIFrame;

namespace Tiny.Gamelogic
{
    public class TenantView : UnityGuiView<TenantModel>
    {

        /// <summary>
        /// Pooled tenant rows, kept so ClearTenantList can hand each one back to m_pool.
        /// </summary>
        List<FreeObject> m_foTenantItems = new List<FreeObject>();
        /// <summary>
        /// Pooled house rows, kept so ClearHouseList can hand each one back to m_pool.
        /// </summary>
        List<FreeObject> m_foHouseItes = new List<FreeObject>();
        /// <summary>
        /// Stays -1 until a tenant row is clicked; it is compared with the clicked id to decide
        /// whether a click opens the detail or toggles it.
        /// </summary>
        int m_selectedTenantId = -1;
        int m_selectedHouseId = -1;
        /// <summary>
        /// Tenant rows currently spawned inside the house detail background; they go back to the
        /// pool each time that panel is rebuilt for a house.
        /// </summary>
        List<FreeObject> m_foHouseDetail = new List<FreeObject>();

        public Dictionary<int, HouseData> MyHouses;
        /// <summary>
        /// Indexed in OnTenantItemClick by the id parsed from a row name, and scanned in
        /// OnHouseItemClick to find the tenants of one house.
        /// </summary>
        public Dictionary<int, TenantData> MyTenants;

        //科技、娱乐、自然、艺术、运动
        const string m_technologyText = "科技";
        const string m_entertainmentText = "娱乐";
        const string m_naturalText = "自然";
        const string m_artText = "艺术";
        const string m_sportText = "运动";
        //创建2个Tab页
        Transform m_btnTenant;
        Transform m_btnHouse;
        //每个Tab的背景图
        Sprite m_sprTabSelectedBg;
        Sprite m_sprTabNoSelectBg;

        Sprite m_sprTenantSelectedIcon;
        Sprite m_sprTenantNoSelectIcon;
        Sprite m_sprHouseSelectedIcon;
        Sprite m_sprHouseNoSelectIcon;

        //Tab背景图的控件
        Image m_imgTenantBg;
        Image m_imgTenantIcon;
        Image m_imgHouseBg;
        Image m_imgHouseIcon;
        //控制文字变色
        Text m_txtTenant;
        Text m_txtHouse;
        Color m_selectedTextColor;
        Color m_noSelectedTextColor;


        //2个大面板
        Transform m_tenantPanel;
        Transform m_housePanel;
        Transform m_tenantContent;
        Transform m_houseContent;

        /// <summary>
        /// A value of 0 selects the tenant tab and any other value selects the house tab; the field
        /// starts at 0, so the tenant tab shows first.
        /// </summary>
        int m_tabSelectedIndex;
        Pool m_pool;

        /// <summary>
        /// Spawned once in Awake and reused for every tenant; it is either placed under the clicked
        /// row or hidden and detached.
        /// </summary>
        FreeObject m_tenantDetal;
        /// <summary>
        /// Spawned once in Awake and reused as the container for one house's tenant rows.
        /// </summary>
        FreeObject m_houseDetalBg;

        protected override void Awake()
        {
            base.Awake();
            MyTenants = TenantDataManager.Instance.MyTenants;
            MyHouses = HouseDataManager.Instance.MyHouses;

            // The pool must exist before the detail panels here and the list rows in OnInitialize
            // are spawned from it.
            m_pool = PoolManager.Create();

            // The tab buttons and their Image and Text children are found by name, so Find returns
            // null if the prefab renames Tenant, House, Image or Text.
            m_btnTenant = transform.Find("Tenant");
            m_btnHouse = transform.Find("House");

            m_sprTabSelectedBg = resourceLoader.LoadAsset<Sprite>("zkwy_diban03");
            m_sprTabNoSelectBg = resourceLoader.LoadAsset<Sprite>("zkwy_diban04");

            m_sprTenantSelectedIcon = resourceLoader.LoadAsset<Sprite>("zkwy_icon01");
            m_sprTenantNoSelectIcon = resourceLoader.LoadAsset<Sprite>("zkwy_icon02");
            m_sprHouseSelectedIcon = resourceLoader.LoadAsset<Sprite>("zkwy_icon03");
            m_sprHouseNoSelectIcon = resourceLoader.LoadAsset<Sprite>("zkwy_icon04");

            m_imgTenantBg = m_btnTenant.GetComponent<Image>();
            m_imgTenantIcon = m_btnTenant.Find("Image").GetComponent<Image>();
            m_imgHouseBg = m_btnHouse.GetComponent<Image>();
            m_imgHouseIcon = m_btnHouse.Find("Image").GetComponent<Image>();

            m_txtTenant = m_btnTenant.Find("Text").GetComponent<Text>();
            m_txtHouse = m_btnHouse.Find("Text").GetComponent<Text>();
            //#546680  #9EC2EE
            m_selectedTextColor = new Color(0x54 / 255.0f, 0x66 / 255.0f, 0x80 / 255.0f);
            m_noSelectedTextColor = new Color(0x9E / 255.0f, 0xC2 / 255.0f, 0xEE / 255.0f);

            m_tenantPanel = transform.Find("TenantPanel");
            m_housePanel = transform.Find("HousePanel");
            // Rows and detail panels become children of these Content transforms, so their sibling
            // order decides where a detail panel appears among the rows.
            m_tenantContent = m_tenantPanel.Find("Scroll View/Viewport/Content");
            m_houseContent = m_housePanel.Find("Scroll View/Viewport/Content");

            // Both detail panels are spawned here once; the click handlers later reparent them
            // into the lists on demand.
            m_tenantDetal = m_pool.SpawnOut("TenantDetailed", false);
            m_houseDetalBg = m_pool.SpawnOut("HouseDetailBg", false);

            EventTriggerListener.Get(m_btnTenant).onClick = OnTenantTabClick;
            EventTriggerListener.Get(m_btnHouse).onClick = OnHouseTabClick;
        }

        protected override void OnInitialize()
        {
            // Both lists are built in full, and then the tab state decides which panel is visible;
            // all three steps rely on transforms cached in Awake.
            base.OnInitialize();
            LoadTenantList();
            LoadHouseList();
            ReflashTab();
        }


        //房屋列表
        void LoadHouseList()
        {
            FreeObject housItemFo;
            HouseData housData;
            // Adds one row per entry of MyHouses, in dictionary enumeration order.
            foreach (var houseItem in MyHouses)
            {
                housData = houseItem.Value;

                housItemFo = m_pool.SpawnOut("HouseListItem", m_houseContent, false, true);
                // The row is named with the house id so OnHouseItemClick can parse the id back
                // with int.Parse.
                housItemFo.ActiveObject.name = housData.Id.ToString();
                m_foHouseItes.Add(housItemFo);

                housItemFo.ActiveTransform.Find("ImgHead").GetComponent<Image>().sprite = resourceLoader.LoadAsset<Sprite>(housData.ConfigData.Icon);
                housItemFo.ActiveTransform.Find("TxtId").GetComponent<Text>().text = housData.ConfigData.BuildingNums.ToString();
                housItemFo.ActiveTransform.Find("TxtArea").GetComponent<Text>().text = housData.ConfigData.Size;
                housItemFo.ActiveTransform.Find("TxtTenantCount").GetComponent<Text>().text = housData.TenantCount.ToString();
                // The monthly rent is formatted by Tools.MoneyChange and followed by a per-month
                // suffix.
                housItemFo.ActiveTransform.Find("TxtProfit").GetComponent<Text>().text = Tools.MoneyChange(housData.MonthRen) + "/月";

                PointerClickListener.Get(housItemFo.ActiveObject).onClick = OnHouseItemClick;

                // The nav icon gets the same id as its name, so its own click handler, which is
                // separate from the row's, can also parse the id.
                Transform navTran = housItemFo.ActiveTransform.Find("ImgNav");
                navTran.name = housData.Id.ToString();
                PointerClickListener.Get(navTran.gameObject).onClick = OnHouseItemNavClick;
            }
        }
        /// <summary>
        /// Returns every house row to the pool and then empties the list, so a later LoadHouseList
        /// starts without stale entries.
        /// </summary>
        void ClearHouseList()
        {
            foreach (var item in m_foHouseItes)
            {
                m_pool.SpawnIn(item);
            }
            m_foHouseItes.Clear();
        }


        //租客列表
        void LoadTenantList()
        {
            FreeObject tenantItemFo;
            TenantData tenantData;
            foreach (var tenantItem in MyTenants)
            {
                tenantData = tenantItem.Value;

                tenantItemFo = m_pool.SpawnOut("TenantListItem", m_tenantContent, false, true);
                tenantItemFo.ActiveTransform.name = tenantData.Id.ToString();
                m_foTenantItems.Add(tenantItemFo);

                tenantItemFo.ActiveTransform.Find("ImgHead").GetComponent<Image>().sprite = resourceLoader.LoadAsset<Sprite>(tenantData.ConfigData.Icon);
                tenantItemFo.ActiveTransform.Find("TxtLike").GetComponent<Text>().text = tenantData.GetLikeText();
                // Satisfaction is a fraction shown as a truncated percentage, e.g. 0.876 becomes
                // 87%.
                tenantItemFo.ActiveTransform.Find("TxtSatisfaction").GetComponent<Text>().text = (int)(tenantData.SatisfactionSatisfaction * 100) + "%";
                Text txtMoney = tenantItemFo.ActiveTransform.Find("TxtProfit").GetComponent<Text>();
                // A '+' is added only when the satisfaction rent is zero or positive; that part is
                // shown in green after the base rent.
                var symbol = tenantData.SatisfactionRent >= 0 ? "+" : "";
                txtMoney.text = Tools.MoneyChange(tenantData.BaseRent) + "<color=#0db53e>" + symbol + Tools.MoneyChange(tenantData.SatisfactionRent) + "</color>/月";

                PointerClickListener.Get(tenantItemFo.ActiveObject).onClick = OnTenantItemClick;

                Transform navTran = tenantItemFo.ActiveTransform.Find("ImgNav");
                navTran.name = tenantData.Id.ToString();
                PointerClickListener.Get(navTran.gameObject).onClick = OnTenantItemNavClick;
            }
        }
        /// <summary>
        /// Returns every tenant row to the pool and then empties the list, mirroring
        /// ClearHouseList.
        /// </summary>
        void ClearTenantList()
        {
            foreach (var item in m_foTenantItems)
            {
                m_pool.SpawnIn(item);
            }
            m_foTenantItems.Clear();
        }


        //刷新切换页
        void ReflashTab()
        {
            // Sets both tabs together, so exactly one shows the selected sprites and text color
            // and only its panel is active.
            if (m_tabSelectedIndex == 0)
            {
                m_imgTenantBg.sprite = m_sprTabSelectedBg;
                m_imgTenantIcon.sprite = m_sprTenantSelectedIcon;
                m_imgHouseBg.sprite = m_sprTabNoSelectBg;
                m_imgHouseIcon.sprite = m_sprHouseNoSelectIcon;

                m_txtTenant.color = m_selectedTextColor;
                m_txtHouse.color = m_noSelectedTextColor;

                m_tenantPanel.gameObject.SetActive(true);
                m_housePanel.gameObject.SetActive(false);
            }
            else
            {
                m_imgTenantBg.sprite = m_sprTabNoSelectBg;
                m_imgTenantIcon.sprite = m_sprTenantNoSelectIcon;
                m_imgHouseBg.sprite = m_sprTabSelectedBg;
                m_imgHouseIcon.sprite = m_sprHouseSelectedIcon;

                m_txtTenant.color = m_noSelectedTextColor;
                m_txtHouse.color = m_selectedTextColor;

                m_tenantPanel.gameObject.SetActive(false);
                m_housePanel.gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// Switches tabs from outside this view; unlike the tab buttons, it does not check whether
        /// the module is unlocked.
        /// </summary>
        public void ShowTab(int index)
        {
            m_tabSelectedIndex = index;
            ReflashTab();
        }


        void OnTenantTabClick(GameObject trans)
        {
            // The tab switches only when IsModuleUnlock reports the tenant module unlocked;
            // otherwise nothing changes here.
            if (ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.tenant_tenant, true))
            {
                ShowTab(0);
            }

        }
        void OnHouseTabClick(GameObject trans)
        {
            if (ModuleUnlockManager.Instance.IsModuleUnlock(ModuleType.tenant_house, true))
            {
                ShowTab(1);
            }
        }

        /// <summary>
        /// Toggles the shared tenant detail: a different tenant always opens it, while the same
        /// tenant flips its current visibility.
        /// </summary>
        void OnTenantItemClick(GameObject trans)
        {
            int tenantId = int.Parse(trans.name);
            bool showDetail = false;
            if (tenantId != m_selectedTenantId)
            {
                showDetail = true;
            }
            else
            {
                showDetail = !m_tenantDetal.ActiveObject.activeSelf;
            }
            m_selectedTenantId = tenantId;
            if (showDetail)
            {
                // Reparents only when needed, because a hidden detail was detached with
                // SetParent(null).
                if (m_tenantDetal.ActiveTransform.parent != m_tenantContent)
                {
                    m_tenantDetal.SetParent(m_tenantContent);
                }

                // Places the detail right after the clicked row. If the detail sits later,
                // clickIndex + 1 is used; if it sits earlier, removing it shifts the row up, so
                // clickIndex lands after it. E.g. A(0), detail(1), B(2), C(3): clicking C gives A,
                // B, C, detail.
                var clickIndex = trans.transform.GetSiblingIndex();
                var detailIndex = m_tenantDetal.ActiveTransform.GetSiblingIndex();
                if (clickIndex < detailIndex)
                {
                    m_tenantDetal.ActiveTransform.SetSiblingIndex(clickIndex + 1);
                }
                else
                {
                    m_tenantDetal.ActiveTransform.SetSiblingIndex(clickIndex);
                }

                // The lookup uses the parsed id; the dictionary indexer throws if that id is
                // absent.
                TenantData tenantData = MyTenants[m_selectedTenantId];

                m_tenantDetal.ActiveTransform.Find("Roott/Panel/TxtNickName").GetComponent<Text>().text = tenantData.ConfigData.Name;
                m_tenantDetal.ActiveTransform.Find("Roott/Panel/TxtSatisfaction").GetComponent<Text>().text = (int)(tenantData.SatisfactionSatisfaction * 100) + "%";
                m_tenantDetal.ActiveTransform.Find("Roott/Panel/TxtJob").GetComponent<Text>().text = tenantData.ConfigData.Job;
                Text txtTenantDetailWealth = m_tenantDetal.ActiveTransform.Find("Roott/Panel/TxtMoney").GetComponent<Text>();
                // Picks the first wealth config whose inclusive range holds the tenant's wealth,
                // in enumeration order; when none matches, the text keeps its previous content.
                foreach (var kv in ConfigManager.Instance.GetDatas<TenantWealthConfig>())
                {
                    var cfg = kv.Value;
                    if (tenantData.Wealth >= cfg.WealthLimit1 && tenantData.Wealth <= cfg.WealthLimit2)
                    {
                        txtTenantDetailWealth.text = cfg.Dec;
                        break;
                    }
                }
                // This is the minimum visible fill for every bar, and it is applied only after the
                // highlighted bar has been chosen.
                float dis = 0.1f;
                Image imgTechnology = m_tenantDetal.ActiveTransform.Find("Roott/Panel/ImgTechnology").GetComponent<Image>();
                imgTechnology.sprite = resourceLoader.LoadAsset<Sprite>("czlc_jindutiao02");
                // Each bar's fill is the attribute divided by its configured upper limit, and
                // Unity clamps fillAmount to the range 0 to 1.
                imgTechnology.fillAmount = tenantData.TechnologyInit / InitConfig.player_UpperLimit_Technology;
                // Tracks the bar with the largest fill; the strict comparisons keep the earlier
                // bar on ties, so technology wins a tie with any other bar.
                var maxImage = imgTechnology;

                Image imgHappy = m_tenantDetal.ActiveTransform.Find("Roott/Panel/ImgHappy").GetComponent<Image>();
                imgHappy.sprite = resourceLoader.LoadAsset<Sprite>("czlc_jindutiao02");
                imgHappy.fillAmount = tenantData.EntertainmentInit / InitConfig.player_UpperLimit_Entertainment;
                if (imgHappy.fillAmount > maxImage.fillAmount)
                {
                    maxImage = imgHappy;
                }

                Image imgNatural = m_tenantDetal.ActiveTransform.Find("Roott/Panel/ImgNatural").GetComponent<Image>();
                imgNatural.sprite = resourceLoader.LoadAsset<Sprite>("czlc_jindutiao02");
                imgNatural.fillAmount = tenantData.NaturalInit / InitConfig.player_UpperLimit_Natural;
                if (imgNatural.fillAmount > maxImage.fillAmount)
                {
                    maxImage = imgNatural;
                }

                Image imgArt = m_tenantDetal.ActiveTransform.Find("Roott/Panel/ImgArt").GetComponent<Image>();
                imgArt.sprite = resourceLoader.LoadAsset<Sprite>("czlc_jindutiao02");
                imgArt.fillAmount = tenantData.ArtInit / InitConfig.player_UpperLimit_Art;
                if (imgArt.fillAmount > maxImage.fillAmount)
                {
                    maxImage = imgArt;
                }

                Image imgSport = m_tenantDetal.ActiveTransform.Find("Roott/Panel/ImgSport").GetComponent<Image>();
                imgSport.sprite = resourceLoader.LoadAsset<Sprite>("czlc_jindutiao02");
                imgSport.fillAmount = tenantData.SportInit / InitConfig.player_UpperLimit_Sport;
                if (imgSport.fillAmount > maxImage.fillAmount)
                {
                    maxImage = imgSport;
                }
                // The highest bar gets the highlight sprite and the others keep the normal one,
                // e.g. fills 0.05, 0.3, 0.3, 0.2, 0 highlight the entertainment bar.
                maxImage.sprite = resourceLoader.LoadAsset<Sprite>("czlc_jindutiao03");

                // Small fills are raised to 0.1 only after the comparison, so this minimum cannot
                // affect which bar is highlighted; in the example above, technology and sport show
                // 0.1.
                if (imgTechnology.fillAmount < dis) imgTechnology.fillAmount = dis;
                if (imgHappy.fillAmount < dis) imgHappy.fillAmount = dis;
                if (imgNatural.fillAmount < dis) imgNatural.fillAmount = dis;
                if (imgArt.fillAmount < dis) imgArt.fillAmount = dis;
                if (imgSport.fillAmount < dis) imgSport.fillAmount = dis;

                m_tenantDetal.SetActive(true);
            }
            else
            {
                // Hiding also detaches the panel, so it is no longer a child of the tenant
                // content.
                m_tenantDetal.SetActive(false);
                m_tenantDetal.SetParent(null);
            }
        }

        void OnHouseItemClick(GameObject trans)
        {
            int houseId = int.Parse(trans.name);
            // Clicks on a house with no tenants are ignored entirely and leave the selection and
            // any open detail unchanged.
            if (HouseDataManager.Instance.GetMyHouse(houseId).TenantCount == 0)
            {
                return;
            }

            bool showDetail = false;
            if (houseId != m_selectedHouseId)
            {
                showDetail = true;
            }
            else
            {
                showDetail = !m_houseDetalBg.ActiveObject.activeSelf;
            }
            m_selectedHouseId = houseId;
            if (showDetail)
            {
                // Rows from the previously shown house are returned to the pool first, so they
                // never pile up across selections.
                FreeObject fo;
                for (int i = 0; i < m_foHouseDetail.Count; i++)
                {
                    fo = m_foHouseDetail[i];
                    m_pool.SpawnIn(fo);
                }
                m_foHouseDetail.Clear();

                if (m_houseDetalBg.ActiveTransform.parent != m_houseContent)
                {
                    m_houseDetalBg.SetParent(m_houseContent);
                }

                var clickIndex = trans.transform.GetSiblingIndex();
                var detailIndex = m_houseDetalBg.ActiveTransform.GetSiblingIndex();
                if (clickIndex < detailIndex)
                {
                    m_houseDetalBg.ActiveTransform.SetSiblingIndex(clickIndex + 1);
                }
                else
                {
                    m_houseDetalBg.ActiveTransform.SetSiblingIndex(clickIndex);
                }

                // Acts as a vertical cursor for stacking rows from the top: 5 units of top
                // padding, then each row's height plus a 5-unit gap.
                float jishu = 5;
                foreach (var kv in MyTenants)
                {
                    var tenantData = kv.Value;
                    if (tenantData.HouseId == m_selectedHouseId)
                    {
                        var detalFo = m_pool.SpawnOut("HouseDetail", m_houseDetalBg.ActiveTransform, false, true);
                        var detailRect = detalFo.ActiveObject.GetComponent<RectTransform>();

                        // Pins the row to the background's top edge at the cursor with the row's
                        // own height, e.g. two 60-high rows land at 5 and 70, which leaves jishu
                        // at 135.
                        detailRect.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, jishu, detailRect.rect.size.y);
                        jishu += detailRect.rect.size.y + 5;
                        detalFo.ActiveTransform.Find("TxtNickName").GetComponent<Text>().text = tenantData.ConfigData.Name;
                        detalFo.ActiveTransform.Find("TxtLike").GetComponent<Text>().text = tenantData.GetLikeText();

                        Text txtTenantProfit = detalFo.ActiveTransform.Find("TxtProfit").GetComponent<Text>();
                        var symbol = tenantData.SatisfactionRent >= 0 ? "+" : "";
                        txtTenantProfit.text = Tools.MoneyChange(tenantData.BaseRent) + "<color=#0db53e>" + symbol + Tools.MoneyChange(tenantData.SatisfactionRent) + "</color>/月";

                        m_foHouseDetail.Add(detalFo);
                    }
                }
                // The inner image keeps its width and takes the cursor plus 20 as its height, 155
                // in the example; the background then copies the image's whole sizeDelta.
                var contentImgRect = m_houseDetalBg.ActiveTransform.Find("Image").GetComponent<RectTransform>();
                contentImgRect.sizeDelta = new Vector2(contentImgRect.sizeDelta.x, jishu + 20);
                m_houseDetalBg.ActiveObject.GetComponent<RectTransform>().sizeDelta = contentImgRect.sizeDelta;

                m_houseDetalBg.SetActive(true);
            }
            else
            {
                // Hiding also detaches the background from the house content, matching the tenant
                // detail's behavior.
                m_houseDetalBg.SetActive(false);
                m_houseDetalBg.SetParent(null);
            }
        }

        /// <summary>
        /// The nav icon's name holds the tenant id. That id is dispatched on locationTenant, and
        /// then the tenant screen is closed through UIManager.
        /// </summary>
        void OnTenantItemNavClick(GameObject trans)
        {
            SignalManager.Instance.locationTenant.Dispatch(int.Parse(trans.name));
            UIFrame.UIManager.Instance.Close<TenantContext>(true);
        }

        /// <summary>
        /// Does the same for houses: it dispatches the parsed id on locationHouse and then closes
        /// the tenant screen.
        /// </summary>
        void OnHouseItemNavClick(GameObject trans)
        {
            SignalManager.Instance.locationHouse.Dispatch(int.Parse(trans.name));
            UIFrame.UIManager.Instance.Close<TenantContext>(true);
        }
    }
}
