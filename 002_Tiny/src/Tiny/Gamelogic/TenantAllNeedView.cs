/*
 * Builds one tenant's demand card. The server demand list becomes linked TenantNeeds nodes:
 * top-level demands are chained left to right, and each extra demand hangs below the entry listed
 * just before it. LoadTenantView is the entry point; it creates the card, fills the header with
 * the tenant icon and net money, then places one icon per top-level demand with its unlocked
 * extras stacked beneath. SetTransform picks each icon's look from the demand state and its
 * neighbours. A running demand's effect is driven by CountDown events filtered by tenant id, and
 * Dispose drops those subscriptions and destroys the card.
 */
using System;
using System.Collections.Generic;
using Tiny.Asset;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;
using ProtoVO;

namespace Tiny.Gamelogic
{
    public class TenantAllNeedView
    {
        /// <summary>
        /// Rent type 3 switches the card to the alternative sprites, the special reward calculation
        /// and the multiplier badge.
        /// </summary>
        private bool IsNow => TenantConfig.RentType == 3;
        /// <summary>
        /// Server data this card renders; its tenantId filters the countdown events.
        /// </summary>
        public ProtoVO.TenantDemand CurrentDemand;
        /// <summary>
        /// Holds top-level demands only, in server order, linked through Left and Right; extra
        /// demands are reachable only through Next.
        /// </summary>
        public List<TenantNeeds> TenantNeeds;
        private Vector2 m_orgStarPos = new Vector2(0, -68);
        /// <summary>
        /// Anchored position of the first column icon; further columns add x_offset and extra
        /// demands subtract y_offset.
        /// </summary>
        private Vector2 m_orgPos = new Vector2(-165, -57);
        private float x_offset = 110;
        private float y_offset = 160;
        public RentTenantConfig TenantConfig;
        public TenantNeeds CurrentNeed;
        public Transform RootTrans;
        private Transform m_iconParent;
        private Image m_imgProgress;


        private int m_horizontalCount;
        private int m_verticalCount;


        /// <summary>
        /// Effect of the running demand; each ShowRunning call overwrites it, so only the last
        /// effect created is driven by the countdown.
        /// </summary>
        private DemandRuningFx m_drf;

        private ResourceLoader resourceLoader;
        private Transform m_parent;
        private RectTransform m_sv;


        private List<Vector2> m_iconPoss = new List<Vector2>();

        /// <summary>
        /// Loads the data at once and subscribes to the countdown events; the card objects are only
        /// built later by LoadTenantView.
        /// </summary>
        public TenantAllNeedView(ProtoVO.TenantDemand data)
        {
            LoadData(data);
            Singleton<CountDown>.Instance.UpdateServiceRegion += OnRuningCD;
            CountDown.OverServiceSignal.AddListener(OnRuningCDEnd);
        }

        /// <summary>
        /// Every demand is also kept in a list indexed like CurrentDemand.demands, so an extra at
        /// index i hangs below the entry at i - 1, which may itself be an extra: A, extra B, extra
        /// C become A.Next = B and B.Next = C. An extra demand therefore needs some entry before it
        /// in the list.
        /// </summary>
        private void LoadData(ProtoVO.TenantDemand data)
        {
            CurrentDemand = data;
            TenantConfig = Singleton<ConfigManager>.Instance.Get<RentTenantConfig>(CurrentDemand.tenantConfId);
            TenantNeeds = new List<TenantNeeds>();
            List<TenantNeeds> tempTempTenantNeeds = new List<TenantNeeds>();
            for (int i = 0; i < CurrentDemand.demands.Count; i++)
            {
                ProtoVO.DemandDetail demandDetail = CurrentDemand.demands[i];
                TenantNeeds tempTenantNeeds = new TenantNeeds();
                tempTenantNeeds.Demand = demandDetail;
                tempTempTenantNeeds.Add(tempTenantNeeds);
                if (!tempTenantNeeds.Demand.extraDemand)
                {
                    TenantNeeds.Add(tempTenantNeeds);
                }
                else
                {
                    TenantNeeds preview = tempTempTenantNeeds[i - 1];
                    tempTenantNeeds.Preview = preview;
                    preview.Next = tempTenantNeeds;
                }
            }
            // Second pass links neighbouring top-level demands both ways, so SetTransform can
            // check whether the demand to the left is finished.
            for (int i = 0; i < TenantNeeds.Count; i++)
            {
                if (i > 0)
                {
                    TenantNeeds left = TenantNeeds[i];
                    TenantNeeds left_left = TenantNeeds[i - 1];
                    left.Left = left_left;
                    left_left.Right = left;
                }
            }
        }

        /// <summary>
        /// Returns true only when tn and every extra chained after it through Next have state 2;
        /// the first unfinished node stops the walk with false.
        /// </summary>
        private bool DemandCompleted(TenantNeeds tn)
        {
            bool ret = true;
            TenantNeeds currentDemand = tn;
            while (currentDemand != null)
            {
                if (currentDemand.Demand.state == 2) //完成
                {
                    currentDemand = currentDemand.Next;
                }
                else
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Needs resourceLoader and m_parent, which LoadTenantView sets first. It creates the card,
        /// then counts the columns and the tallest visible stack of extras before LoadTenantItem
        /// places the icons.
        /// </summary>
        private void RefrashView()
        {
            GameObject itemGo = resourceLoader.Instantiate("TenantAllDemandItem", null, false);
            RootTrans = itemGo.transform;
            RootTrans.SetParent(m_parent, false);

            // The parent's parent RectTransform is passed to the running effect as its clip area.
            m_sv = m_parent.parent.GetComponent<RectTransform>();

            LoadTenantHead();
            // Icons are parented straight onto the card root, whose height LoadTenantItem grows
            // when extras are shown.
            m_iconParent = RootTrans;
            m_horizontalCount = 0;
            m_verticalCount = 0;
            for (int i = 0; i < TenantNeeds.Count; i++)
            {
                TenantNeeds tn = TenantNeeds[i];
                // Entries in TenantNeeds are never extra, so this counts every top-level demand.
                if (!tn.Demand.extraDemand)
                {
                    m_horizontalCount++;
                    int extraDemandCount = 0;
                    // Extras count only under a finished demand. Example: A done, its extra B
                    // done, B's extra C pending: B counts because A is done, C counts because B is
                    // done, giving 2 rows.
                    if (tn.Demand.state == 2) //完成
                    {
                        TenantNeeds find = tn.Next;
                        while (find != null && find.Preview.Demand.state == 2)
                        {
                            extraDemandCount++;
                            find = find.Next;
                        }
                        if (extraDemandCount > m_verticalCount)
                        {
                            m_verticalCount = extraDemandCount;
                        }
                    }
                }
            }
            LoadTenantItem();
        }
        public void LoadTenantView(ResourceLoader rloader, Transform parent)
        {
            resourceLoader = rloader;
            m_parent = parent;
            RefrashView();
        }

        /// <summary>
        /// Background and head sprites are chosen by rent type; the tenant icon comes from the
        /// tenant config.
        /// </summary>
        private void LoadTenantHead()
        {
            Image bg = RootTrans.GetComponent<Image>();
            Image imgIconBg = RootTrans.Find("imgIconBg").GetComponent<Image>();
            string bgurl;
            string headurl;
            if (IsNow)
            {
                bgurl = "sz2_tysc_diban10";
                headurl = "sz2_tysc_diban03";
            }
            else
            {
                bgurl = "sz2_tysc_diban11";
                headurl = "sz2_tysc_diban02";
            }
            bg.sprite = resourceLoader.LoadAsset<Sprite>(bgurl);
            imgIconBg.sprite = resourceLoader.LoadAsset<Sprite>(headurl);

            Image imgIcon = imgIconBg.transform.Find("imgIcon").GetComponent<Image>();
            imgIcon.sprite = resourceLoader.LoadAsset<Sprite>(TenantConfig.RentIcon);

            int din = Singleton<TenantDataManager2>.Instance.GetInitMoney(TenantNeeds, TenantConfig);
            int dcm = Singleton<TenantDataManager2>.Instance.GetDemandCompletMoney(TenantNeeds, TenantConfig);
            // Net money is the initial money minus the completion money. A result below zero goes
            // into the red text object instead of the normal one, e.g. 500 - 700 shows -200 in
            // red.
            int txtval = din - dcm;
            if (txtval >= 0)
            {
                Text txtMoney = imgIconBg.transform.Find("imgMoney/txtMoney").GetComponent<Text>();
                txtMoney.text = Tools.MoneyChange(txtval);
                txtMoney.gameObject.SetActive(true);
            }
            else
            {
                Text txtMoney = imgIconBg.transform.Find("imgMoney/txtMoneyRed").GetComponent<Text>();
                txtMoney.text = Tools.MoneyChange(txtval);
                txtMoney.gameObject.SetActive(true);
            }
        }
        private void LoadTenantItem()
        {
            // Five column slots, 110 apart from x = -165: -165, -55, 55, 165, 275, all at y = -57.
            // This gives positions for five top-level demands.
            m_iconPoss.Clear();
            for (int i = 0; i < 5; i++)
            {
                float x = x_offset * i;
                m_iconPoss.Add(new Vector2(m_orgPos.x + x, m_orgPos.y));
            }
            for (int i = 0; i < m_horizontalCount; i++)
            {
                TenantNeeds tn = TenantNeeds[i];
                // Both configs are looked up because demand type 1000 takes its icon from the
                // decoration config and other types from the requirement config.
                RentRequireConfig rentRequireConfig = Singleton<ConfigManager>.Instance.Get<RentRequireConfig>(tn.Demand.demandConfId);
                BuildingDecorationConfig bdc = Singleton<ConfigManager>.Instance.Get<BuildingDecorationConfig>(tn.Demand.decorationId);
                GameObject ggo = resourceLoader.Instantiate("TenantDemandIcon", null, false);
                ggo.transform.SetParent(m_iconParent, false);
                RectTransform ggorr = ggo.GetComponent<RectTransform>();
                Vector2 ltmp = m_iconPoss[i];
                ggorr.anchoredPosition = ltmp;
                // Each new icon goes first among its siblings, so it draws beneath the children
                // already on the card.
                ggorr.SetAsFirstSibling();

                SetTransform(ggo.transform, tn, rentRequireConfig, bdc);



                // Same walk as in RefrashView, so the stacks drawn here match the height counted
                // there. Each extra sits y_offset below the one above it, e.g. column 0 gives y =
                // -217, then -377.
                if (tn.Next != null && tn.Demand.state == 2) //完成
                {
                    TenantNeeds find = tn.Next;
                    while (find != null && find.Preview.Demand.state == 2)
                    {
                        RentRequireConfig rentRequireConfig2 =
                            Singleton<ConfigManager>.Instance.Get<RentRequireConfig>(find.Demand.demandConfId);
                        BuildingDecorationConfig bdc2 =
                            Singleton<ConfigManager>.Instance.Get<BuildingDecorationConfig>(find.Demand.decorationId);
                        ggo = resourceLoader.Instantiate("TenantDemandIcon", null, false);
                        ggo.transform.SetParent(m_iconParent, false);
                        RectTransform ggorr2 = ggo.GetComponent<RectTransform>();
                        ltmp = ltmp - new Vector2(0, y_offset);
                        ggorr2.anchoredPosition = ltmp;
                        ggorr2.SetAsFirstSibling();
                        SetTransform(ggo.transform, find, rentRequireConfig2, bdc2);

                        find = find.Next;
                    }
                }
            }
            // The card grows by 160 per row of the tallest stack, e.g. two rows add 320 to its
            // height.
            if (m_verticalCount > 0)
            {
                RectTransform iconParentRect = m_iconParent.GetComponent<RectTransform>();
                iconParentRect.sizeDelta = new Vector2(iconParentRect.sizeDelta.x, iconParentRect.sizeDelta.y + m_verticalCount * y_offset);
            }
        }


        /// <summary>
        /// Shows an 'x' count label and returns it only when more than one unit is required; for a
        /// single unit nothing is shown and null is returned.
        /// </summary>
        private Text SetNeedsCount(Transform trans, TenantNeeds tn)
        {
            if (tn.Demand.totalCount > 1)
            {

                Text text = trans.Find("txtCount").GetComponent<Text>();
                text.text = "x" + tn.Demand.totalCount;
                text.gameObject.SetActive(true);
                return text;
            }
            return null;
        }
        /// <summary>
        /// Locked look for a demand whose left neighbour is not finished: hides the icon and swaps
        /// in a fixed background sprite.
        /// </summary>
        private void ShowAsk(Transform trans, TenantNeeds tn)
        {
            Image imgIcon = trans.Find("imgIcon").GetComponent<Image>();
            imgIcon.gameObject.SetActive(false);
            Image bg = trans.GetComponent<Image>();
            bg.sprite = resourceLoader.LoadAsset<Sprite>("sz2_tysc_diban06");
        }
        /// <summary>
        /// For rent type 3 the wait view is applied as well, which adds the count, the now badge
        /// and the multiplier.
        /// </summary>
        private void ShowCompleted(Transform trans, TenantNeeds tn, RentRequireConfig rrc)
        {
            Transform ok = trans.Find("imgOkbg");
            ok.gameObject.SetActive(true);
            ShowMoney(trans, tn, rrc);
            if (IsNow)
            {
                ShowWait(trans, tn, rrc);
            }

        }

        /// <summary>
        /// Places a countdown effect over the icon, copies its sprite, clips it to the scroll area
        /// and raises OnRefrash when its countdown ends; the count label is hidden while it runs.
        /// </summary>
        private void ShowRunning(Transform trans, TenantNeeds tn, RentRequireConfig rrc)
        {

            Image imgIcon = trans.Find("imgIcon").GetComponent<Image>();
            GameObject choukaFx = resourceLoader.Instantiate("Xiao_fx_3", null, false);
            choukaFx.transform.SetParent(trans);
            choukaFx.transform.localPosition = imgIcon.transform.localPosition;
            m_drf = choukaFx.GetComponent<DemandRuningFx>();
            m_drf.SetIcon(imgIcon.sprite);
            m_drf.SetClip(m_sv, MonoSingleton<UIManager>.Instance.topCanvas, new Vector4(0f, 10f, 10f, 0f));
            m_drf.OnCdEnd = () =>
            {
                OnRefrash?.Invoke();
            };
            Text text = SetNeedsCount(trans, tn);
            if (text != null)
            {
                text.gameObject.SetActive(false);
            }
            ShowMoney(trans, tn, rrc);
        }

        /// <summary>
        /// Forwards countdown progress only when a running effect exists and the event concerns
        /// this card's tenant.
        /// </summary>
        private void OnRuningCD(int tenantId, float percent)
        {
            if (m_drf != null && CurrentDemand.tenantId == tenantId)
            {
                m_drf.SetCd(percent);
            }
        }

        /// <summary>
        /// Ends the effect for this tenant; the server id argument is not used.
        /// </summary>
        private void OnRuningCDEnd(int tenantId, int serverId)
        {
            if (m_drf != null && CurrentDemand.tenantId == tenantId)
            {
                Debug.Log("TenantNeedView.OnRuningCDEnd "); ;
                m_drf.CdOver();
            }
        }
        /// <summary>
        /// Shows money and count for a purchasable demand, plus the now badge and multiplier for
        /// rent type 3.
        /// </summary>
        private void ShowWait(Transform trans, TenantNeeds tn, RentRequireConfig rrc)
        {
            ShowMoney(trans, tn, rrc);
            SetNeedsCount(trans, tn);
            if (IsNow)
            {
                trans.Find("imgNow").gameObject.SetActive(true);
                ShowMoneyScale(trans, tn, rrc);
            }
        }

        /// <summary>
        /// Writes the special coin multiple from the requirement config, e.g. 2 shows as x2.
        /// </summary>
        private void ShowMoneyScale(Transform trans, TenantNeeds tn, RentRequireConfig rrc)
        {
            Transform moneys = trans.Find("imgMoney/imgMoneyCountbg");
            moneys.Find("txtMoneyCount").GetComponent<Text>().text = "x" + rrc.SpecialCoinMultiple;
            moneys.gameObject.SetActive(true);
        }
        /// <summary>
        /// 显示金币
        /// </summary>
        private void ShowMoney(Transform trans, TenantNeeds tn, RentRequireConfig rrc)
        {
            // The shown reward is the per-unit reward from BattleModel times totalCount, e.g. 150
            // per unit for 3 units shows 450; rent type 3 uses the special reward calculation.
            Transform moneys = trans.Find("imgMoney");
            moneys.gameObject.SetActive(true);
            Text moneyst = moneys.Find("txtMoney").GetComponent<Text>();
            if (IsNow)
            {
                int nortCount = MonoEngine.MonoSingleton<BattleModel>.Instance.CountSpecialTenantReward(tn.Demand.demandConfId);
                moneyst.text = Tools.MoneyChange(nortCount * tn.Demand.totalCount);
                Debug.Log("TenantAllNeedView.ShowMoney id " + TenantConfig.TypeId + " now 李四方法CountSpecialTenantReward返回值 " + nortCount + " totalCount " + tn.Demand.totalCount);
            }
            else
            {
                int nortCount = MonoEngine.MonoSingleton<BattleModel>.Instance.CountNormlTenantReward(tn.Demand.demandConfId);
                moneyst.text = Tools.MoneyChange(nortCount * tn.Demand.totalCount);
                Debug.Log("TenantNeedView.ShowMoney id " + TenantConfig.TypeId + " 李四方法CountNormlTenantReward返回值 " + nortCount + " totalCount " + tn.Demand.totalCount);
            }
        }
        /// <summary>
        /// 设置meta信息
        /// </summary>
        private void SetTransform(Transform trans, TenantNeeds tn, RentRequireConfig rrc, BuildingDecorationConfig bdc)
        {
            Image imgIcon = trans.Find("imgIcon").GetComponent<Image>();
            if (tn.Demand.demandType == 1000)
            {
                imgIcon.sprite = resourceLoader.LoadAsset<Sprite>(bdc.RequireIcon);
            }
            else
            {
                imgIcon.sprite = resourceLoader.LoadAsset<Sprite>(rrc.RequireIcon);
            }
            // Top-level demands: state 2, or state 1 already flagged complete, shows as completed,
            // and any other state 1 as running. A state 0 demand is shown as purchasable only in
            // the first column or when its left neighbour's whole chain is finished; otherwise it
            // gets the locked look.
            if (!tn.Demand.extraDemand)
            {
                if (tn.Demand.state == 2) //完成
                {
                    ShowCompleted(trans, tn, rrc);
                }
                else if (tn.Demand.state == 1) //进行中
                {
                    if (tn.Demand.isComplete)
                    {
                        ShowCompleted(trans, tn, rrc);
                    }
                    else
                    {
                        ShowRunning(trans, tn, rrc);
                        if (IsNow)
                        {
                            ShowMoneyScale(trans, tn, rrc);
                        }
                    }
                }
                else if (tn.Demand.state == 0) //等待购买
                {
                    if (tn.Left == null)
                    {
                        ShowWait(trans, tn, rrc);
                    }
                    else
                    {
                        if (tn.Left != null && DemandCompleted(tn.Left))
                        {
                            ShowWait(trans, tn, rrc);
                        }
                        else
                        {
                            ShowAsk(trans, tn);
                        }
                    }

                }
            }
            else if (tn.Preview.Demand.state == 2) //特殊需求
            {
                // Extra demands reach this branch only under a finished predecessor, since
                // LoadTenantItem draws no others. They show the arrow and the now badge, with the
                // badge text replaced.
                Transform imgArrow = trans.Find("imgArrow");
                imgArrow.gameObject.SetActive(true);
                Transform imgNow = trans.Find("imgNow");
                Text txtNow = imgNow.Find("txtNow").GetComponent<Text>();
                txtNow.text = "突发";
                // The badge stays visible in every state except a running countdown.
                bool now = true;
                if (tn.Demand.state == 2) //完成
                {
                    ShowCompleted(trans, tn, rrc);
                }
                else if (tn.Demand.state == 1) //进行中
                {
                    if (tn.Demand.isComplete)
                    {
                        ShowCompleted(trans, tn, rrc);
                    }
                    else
                    {
                        ShowRunning(trans, tn, rrc);
                        now = false;
                    }

                }
                else if (tn.Demand.state == 0) //等待购买
                {
                    SetNeedsCount(trans, tn);
                    ShowMoney(trans, tn, rrc);
                }
                if (now)
                {
                    imgNow.gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Raised when the running effect's countdown ends, so the owner can rebuild the card.
        /// </summary>
        public Action OnRefrash;
        /// <summary>
        /// Destroys the card through the loader that created it and unsubscribes both countdown
        /// handlers; without this call the handlers stay registered.
        /// </summary>
        public void Dispose()
        {
            if (RootTrans != null)
            {
                resourceLoader.DestroyInstance(RootTrans.gameObject, 0f);
            }
            Singleton<CountDown>.Instance.UpdateServiceRegion -= OnRuningCD;
            CountDown.OverServiceSignal.RemoveListener(OnRuningCDEnd);
        }
    }
}
