/*
 * Builds and runs the popup card for one tenant's demands. The constructor turns a TenantDemand
 * into linked TenantNeeds, picks the first need with state 0 or 1, and precomputes the plain and
 * ad-boosted payouts. LoadTenantView must then be called to build the UI. Base demands form a
 * left-to-right row through Left/Right, and each extra demand hangs below the demand before it
 * through Preview/Next, so icons are laid out in columns. RefrashView reads these chains to pick
 * the action button and the card height, and it rebuilds the card after a running demand's
 * countdown ends. Countdown and ad-close handlers are added at construction and load and removed
 * by Closed, Release and OnAdClose; m_closed and DOTween.Kill(m_tdv) stop queued animation steps.
 */
using DG.Tweening;
using MonoEngine;
using ProtoVO;
using System.Collections;
using System.Collections.Generic;
using Tiny.Asset;
using Tiny.Battle;
using Tiny.Config;
using Tiny.Coroutine;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public class TenantNeedView
    {
        private Vector2 m_orgStarPos = new Vector2(0, -84);
        /// <summary>
        /// Anchored position of the middle column. LoadTenantItem spreads the base icons around its
        /// x and places all of them at its y.
        /// </summary>
        private Vector2 m_orgPos = new Vector2(0, -80);

        /// <summary>
        /// Horizontal spacing between columns of base demands.
        /// </summary>
        private float   x_offset = 110f;
        /// <summary>
        /// Vertical spacing between an icon and the extra demand drawn below it. It is also the
        /// height added to the card for each extra row.
        /// </summary>
        private float   y_offset = 160f;
        private Vector2 m_rootPos;
        /// <summary>
        /// Gates the go and rent-only clicks. It starts true and is changed only through
        /// OnAnimationEnd.
        /// </summary>
        private bool    m_animationEnd = true;


        /// <summary>
        /// Column positions for the base icons, appended by LoadTenantItem and read by column
        /// index.
        /// </summary>
        private List<Vector2> m_iconPoss = new List<Vector2>();
        /// <summary>
        /// Set to true once LoadTenantView has built the card.
        /// </summary>
        public bool GameObjectLoaded;


        public ProtoVO.TenantDemand CurrentDemand;
        /// <summary>
        /// Holds only the non-extra demands, in server order. Extra demands are reached through
        /// each entry's Next chain.
        /// </summary>
        public List<TenantNeeds>    TenantNeeds;
        public RentTenantConfig     TenantConfig;


        // 租客当前需求
        public TenantNeeds CurrentNeed;


        /// <summary>
        /// Payout shown on the rent-only buttons, computed by FindMondy.
        /// </summary>
        public int Money;
        /// <summary>
        /// Money plus the ad bonus, computed by FindAdMoney. FindMondy must run first because this
        /// value adds Money.
        /// </summary>
        public int AdMoney;

        public Transform      RootTrans;
        public RectTransform  RootTransContainer;
        private Transform     m_iconParentPane;
        private Transform     m_iconParent;
        private Transform     m_iconParentsv;
        private Transform     m_sv;
        private ScrollRect    m_sr;
        private Image         m_imgProgress;
        /// <summary>
        /// The action button chosen by RefrashView. It is left unchanged when no button is shown.
        /// </summary>
        private Transform     m_btnCurrentButton;
        private Transform     m_btnOnlyRent;
        private Transform     m_btnGotoDemand;
        private Transform     m_pneDemandCompleted;
        /// <summary>
        /// Number of base demands, which is also the number of icon columns.
        /// </summary>
        private int           m_horizontalCount;
        /// <summary>
        /// Longest run of drawn extras under one base demand. LoadTenantItem clamps it to 2 after
        /// sizing the scroll content.
        /// </summary>
        private int           m_verticalCount;
        /// <summary>
        /// Set by CloseClip and reset by RefrashView. Pending tween callbacks check it so they skip
        /// their steps once the card is closed.
        /// </summary>
        private bool          m_closed;
        /// <summary>
        /// Also the common DOTween target, so CloseClip can kill every tween of this card in one
        /// call.
        /// </summary>
        private TenantDemandView m_tdv;
        private Transform     m_parent;
        private ResourceLoader resourceLoader;
        /// <summary>
        /// Countdown effect of the running icon. Countdown events are forwarded to it, and when
        /// several icons run, the last one created wins.
        /// </summary>
        private DemandRuningFx m_drf;
        /// <summary>
        /// Set only when the player picks the ad button, so OnAdClose reacts only to the ad this
        /// view started.
        /// </summary>
        private bool          m_lookAd;
        private Transform     m_lookAdButton;

        /// <summary>
        /// True when the tenant config's RentType is 3. It switches the reward formulas, the
        /// tenant's speech line and the multiplier badges.
        /// </summary>
        private bool IsNow
        {
            get { return TenantConfig.RentType == 3; }
        }

        /// <summary>
        /// Only loads data and subscribes to countdown events; no UI exists until LoadTenantView
        /// runs. The position is kept so RefrashView can place the card later.
        /// </summary>
        public TenantNeedView(TenantDemand data, Vector2 pos)
        {
            m_rootPos = pos;
            m_lookAd = false;
            LoadData(data);
            Utility.Singleton<CountDown>.Instance.UpdateServiceRegion += OnRuningCD;
            CountDown.OverServiceSignal.AddListener(OnRuningCDEnd);
        }
        
        /// <summary>
        /// Returns null before the card is loaded, or when RefrashView showed no button on the
        /// first build.
        /// </summary>
        public Transform GetGoDemandButton()
        {
            return m_btnCurrentButton;
        }

        public void OnAnimationEnd(bool end)
        {
            m_animationEnd = end;
        }

        /// <summary>
        /// Rebuilds all need lists from the given data. It is also called again with fresh server
        /// data when a countdown ends.
        /// </summary>
        private void LoadData(TenantDemand data)
        {
            CurrentDemand = data;
            TenantConfig = Singleton<ConfigManager>.Instance.Get<RentTenantConfig>(CurrentDemand.tenantConfId);
            TenantNeeds = new List<TenantNeeds>();

            var temps = new List<TenantNeeds>();
            // Each demand is wrapped in a TenantNeeds. Non-extra ones go into TenantNeeds, while
            // an extra one is linked below the demand just before it in server order. For example,
            // demands A, B, B1(extra), B2(extra), C give columns A, B, C with B.Next = B1 and
            // B1.Next = B2. An extra demand is expected to follow another demand, because the code
            // reads temps[i - 1].
            for (var i = 0; i < CurrentDemand.demands.Count; i++)
            {
                var item = CurrentDemand.demands[i];
                var needs = new TenantNeeds();

                needs.Demand = item;
                temps.Add(needs);

                if (!needs.Demand.extraDemand)
                {
                        TenantNeeds.Add(needs);
                }
                else
                {
                    var pre = temps[i - 1];
                    needs.Preview = pre;
                    pre.Next = needs;
                }
            }

            // Links neighbouring base demands. The first column keeps Left as null, which
            // SetTransform uses to show it without waiting on anything.
            for (var i = 0; i < TenantNeeds.Count; i++)
            {
                if (i > 0)
                {
                    var needs = TenantNeeds[i];
                    var pre = TenantNeeds[i - 1];
                    needs.Left = pre;
                    pre.Right = needs;
                }
            }

            // Order matters: CurrentNeed must be known before the tips are built, and Money must
            // exist before AdMoney adds to it.
            FindCurDemandDetail();

            FindMondy();
            FindAdMoney();
        }


        /// <summary>
        /// Picks the tenant's speech line. With no current need, it counts base demands and every
        /// extra below them, then looks for a RentDialogConfig row with Dialog 1 and both counts
        /// equal. Three columns plus two extras give originalTotal 3 and extraTotal 2. When several
        /// rows match, the last one scanned wins; when none match, the text stays empty.
        /// </summary>
        private string GetTenantTips()
        {
            var   content = "";

            if (CurrentNeed == null)
            {
                var extraTotal = 0;
                for (var i = 0; i < TenantNeeds.Count; i++)
                {
                    var tnd = TenantNeeds[i];
                    var pre = tnd.Next;
                    while (pre != null)
                    {
                        extraTotal++;
                        pre = pre.Next;
                    }
                }
                var originalTotal = TenantNeeds.Count;
                
                var dic = Singleton<ConfigManager>.Instance.GetDatas<RentDialogConfig>();
                foreach (var VARIABLE in dic)
                {
                    var item = VARIABLE.Value;
                    if (item.Dialog == 1 && item.OriginalRequire == originalTotal && item.ExtraRequire == extraTotal)
                    {
                        var dialogTxt = item.DialogTxt;
                        // DialogTxt holds '|'-separated variants. Random.Range with int bounds
                        // excludes the upper bound, so the index stays in range: "a|b|c" gives an
                        // index from 0 to 2.
                        var split = dialogTxt.Split('|');
                        var rd = Random.Range(0,split.Length);
                        content = split[rd];
                    }
                }
                
                
            }
            else
            {
                // Demand types other than BUILD and PRO leave the text empty.
                if (CurrentNeed.Demand.demandType == DemandType.BUILD)
                {
                    content = Singleton<ConfigManager>.Instance
                        .Get<BuildingDecorationConfig>(CurrentNeed.Demand.decorationId).TenantSpeak1;
                }
                else if (CurrentNeed.Demand.demandType == DemandType.PRO)
                {
                    var product = Singleton<ConfigManager>.Instance.Get<RentRequireConfig>(CurrentNeed.Demand.demandConfId);

                    // An extra demand takes its line from the require config of the demand above
                    // it, not from its own config.
                    if (CurrentNeed.Demand.extraDemand)
                    {
                        content = Singleton<ConfigManager>.Instance
                            .Get<RentRequireConfig>(CurrentNeed.Preview.Demand.demandConfId).TenantSpeak3;
                    }
                    else
                    {
                        if (IsNow)
                        {
                            content = product.TenantSpeak2;
                        }
                        else
                        {
                            content = product.TenantSpeak1;
                        }
                    }
                }
            }

            return content;
        }

        /// <summary>
        /// Walks the chain starting at tn. It returns true as soon as a node has state 1 with
        /// isComplete set while its Next still has state 0. For example, base (state 1, complete)
        /// followed by extra (state 0) gives true, and a null tn gives false.
        /// </summary>
        private bool DemandHalfCompleted(TenantNeeds tn)
        {
            var result = false;
            var currnet = tn;
            while (currnet != null)
            {
                if (currnet.Demand.state == 1 && currnet.Demand.isComplete)
                {
                    if (currnet.Next != null && currnet.Next.Demand.state == 0)
                    {
                        result = true;
                        break;
                    }
                }
                
                currnet = currnet.Next;
            }

            return result;
        }

        /// <summary>
        /// True only if every node from tn down its Next chain has state 2. A null tn yields true.
        /// </summary>
        private bool DemandCompleted(TenantNeeds tn)
        {
            var result  = true;
            var current = tn;
            while (current != null)
            {
                if (current.Demand.state == 2)
                {
                    current = current.Next;
                }
                else
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Scans columns left to right, each from its base down through its extras. The first node
        /// with state 0 or 1 becomes CurrentNeed. If no node matches, CurrentNeed keeps its
        /// previous value.
        /// </summary>
        private void FindCurDemandDetail()
        {
            for (var i = 0; i < TenantNeeds.Count; i++)
            {
                var temp = TenantNeeds[i];
                while (temp != null)
                {
                    if (temp.Demand.state == 0 || temp.Demand.state == 1)
                    {
                        CurrentNeed = temp;
                        return;
                    }

                    temp = temp.Next;
                }
            }
        }

        /// <summary>
        /// Sums, over every base and extra node, the per-unit tenant reward multiplied by
        /// totalCount, using the special formula when IsNow holds and the normal one otherwise.
        /// </summary>
        private void FindAdMoney()
        {
            var money = TechnologyContext.Instance.GetBuffValue(BuffTarget.APARTMENT, BuffEffectType.COIN_ADDITION, CurrentDemand.belongsBuilding);
            
            var count = 0;
            for (var i = 0; i < TenantNeeds.Count; i++)
            {
                var temp = TenantNeeds[i];
                while (temp != null)
                {
                    if (IsNow)
                    {
                        count += MonoEngine.MonoSingleton<BattleModel>.Instance.CountSpecialTenantReward(temp.Demand.demandConfId)*temp.Demand.totalCount;
                    }
                    else
                    {
                        count += MonoEngine.MonoSingleton<BattleModel>.Instance.CountNormlTenantReward(temp.Demand.demandConfId) *temp.Demand.totalCount;
                    }

                    temp = temp.Next;
                }
            }

            ///观看广告的倍数
            var adConfig = Singleton<ConfigManager>.Instance.Get<AdConfig>(11401);
            // Reward is parsed with the invariant culture, so "1.5" reads the same under any
            // locale. The cast truncates, so a sum of 200 with Reward "1.5" gives 300, and Money
            // 500 then makes AdMoney 800.
            var awar = (int) (count * float.Parse(adConfig.Reward, System.Globalization.CultureInfo.InvariantCulture)) ;

            var adMoney = awar + Money;
            AdMoney = adMoney;
        }
        
        /// <summary>
        /// Base pay is NowMoney (when IsNow) or the building's Rent, multiplied by the player
        /// level's RewardPer, plus a constant. Rent 100, RewardPer 3 and Constant 20 give 320.
        /// </summary>
        private void FindMondy()
        {
            var money = TechnologyContext.Instance.GetBuffValue(BuffTarget.APARTMENT, BuffEffectType.COIN_ADDITION, CurrentDemand.belongsBuilding);
            var expCfg= Singleton<ConfigManager>.Instance.Get<ExpConfig>(Singleton<GameData>.Instance.playerInfo.level);
            int totalMoney =0;
            if (IsNow)
            {
               //计算方式与公式  租客完成金币=租客基础金币 *  等级系数+常数金币；   
               totalMoney = TenantConfig.NowMoney * expCfg.RewardPer + TenantConfig.Constant;
            }
            else
            {
                var buildingId = CurrentDemand.belongsBuilding;
                var config     = Singleton<ConfigManager>.Instance.Get<BuildingBaseConfig>(buildingId);
                
                totalMoney = config.Rent * expCfg.RewardPer + config.Constant;
            }
            
            // 计算方式与公式  租客完成金币=租客基础金币 * 科技金币加成系数 * 等级系数 + 科技金币固定加成 +常数金币；   
            Money = (int) (totalMoney * (1+money.y) + money.x);

        }

        /// <summary>
        /// Creates a new card instance at m_rootPos, fills the head, derives the layout counts and
        /// completion flags from the chains, then chooses which action button to show. It runs on
        /// load and again after a countdown ends.
        /// </summary>
        void RefrashView()
        {
            // Reset so that animation callbacks of the rebuilt card are not skipped after the
            // earlier CloseClip.
            m_closed = false;
            var go = resourceLoader.Instantiate("TenantDemandItem");
            RootTrans = go.transform;
            RootTrans.SetParent(m_parent, false);
            RootTransContainer = RootTrans.GetComponent<RectTransform>();
            RootTransContainer.anchoredPosition = m_rootPos;
            
            LoadTenantHead();

            PointerClickListener.Get(RootTrans.Find("imgClose").gameObject).onClick = OnCloseClick;
            m_iconParentPane = RootTrans.Find("pneLine");
            m_iconParentsv = RootTrans.Find("pneLine/Scroll View/Viewport/Content/iconParentsv");
            m_sv = RootTrans.Find("pneLine/Scroll View");
            m_sr = m_sv.GetComponent<ScrollRect>();
            //如果需求完成触发 按钮
            m_btnGotoDemand = RootTransContainer.Find("btnGo");
            m_btnOnlyRent = RootTransContainer.Find("btnOnlyRent");

            m_pneDemandCompleted = RootTransContainer.Find("pneBottom");

            var complete = true;
            var halfComplete = false;
            // Counters are reset here because the same object rebuilds its card after a countdown
            // ends.
            m_horizontalCount = 0;
            var total = 0;
            m_verticalCount = 0;


            for (var i = 0; i < TenantNeeds.Count; i++)
            {
                var item = TenantNeeds[i];

                if (!item.Demand.extraDemand)
                {
                    m_horizontalCount++;
                    var ecount = 0;
                    // Counts only extras whose predecessor has state 2, the same rule
                    // LoadTenantItem uses for drawing. Base state 2, B1 state 2 and B2 state 0
                    // give 2, because each is checked through its predecessor.
                    if (item.Demand.state == 2)
                    {
                        var nt = item.Next;
                        while (nt != null && nt.Preview.Demand.state == 2)
                        {
                            ecount++;
                            nt = nt.Next;
                        }

                        if (ecount > m_verticalCount)
                        {
                            m_verticalCount = ecount;
                        }
                    }
                }

                if (complete)
                {
                    if (!DemandCompleted(item))
                    {
                        complete = false;
                    }
                }

                if (!halfComplete)
                {
                    if (DemandHalfCompleted(item))
                    {
                        halfComplete = true;
                    }
                }

                // Total counts every base and extra node and is compared against the ad threshold
                // below.
                var pre = item;
                while (pre != null)
                {
                    total++;
                    pre = pre.Next;
                }
            }

            // State 0 means some chain is not fully at state 2. State 1 means everything is done
            // but the node count is below InitConfig.ad_rent_require_count. State 2 offers both
            // the rent-only and the ad button. With a threshold of 3 and 4 nodes done, state is 2.
            var state = 0;
            
            if (complete)
            {
                if (total >= InitConfig.ad_rent_require_count)
                {
                    state = 2;//显示看广告拿租金，直接拿
                }
                else
                {
                    state = 1;//只有左边拿租金
                }
            }

            // More than two extra rows go into the scroll view's content; otherwise icons sit
            // directly on the pane.
            if (m_verticalCount > 2)
            {
                m_iconParent = m_iconParentsv;
                m_sv.gameObject.SetActive(true);
            }
            else
            {
                m_iconParent = m_iconParentPane;
            }
            // Needs m_iconParent and both counts set above.
            LoadTenantItem();
            
            // If a chain is half complete, no button is shown and m_btnCurrentButton keeps its
            // earlier value.
            if (state == 0)
            {
                if (!halfComplete)
                {
                    m_btnGotoDemand.gameObject.SetActive(true);
                    PointerClickListener.Get(m_btnGotoDemand.gameObject).onClick = OnGotoDemandClick;
                
                    m_btnCurrentButton = m_btnGotoDemand;
                }
            }
            else if (state == 1)
            {
                m_btnOnlyRent.Find("txtMoney").GetComponent<Text>().text = Tools.MoneyChange(Money);
                m_btnOnlyRent.gameObject.SetActive(true);
                PointerClickListener.Get(m_btnOnlyRent.gameObject).onClick = OnDemandOnlyRentClick;
                m_btnCurrentButton = m_btnOnlyRent;
            }
            else if (state == 2)
            {
                // Both buttons of the bottom panel share OnDemandOnlyRentClick and
                // OnDemandAdAndRentClick with the other states. The ad button shows AdMoney.
                m_pneDemandCompleted.Find("btnOnlyRent/txtMoney").GetComponent<Text>().text = Tools.MoneyChange(Money);
                m_pneDemandCompleted.Find("btnRenAndMoney/txtMoney").GetComponent<Text>().text = Tools.MoneyChange(AdMoney);

                PointerClickListener.Get(m_pneDemandCompleted.Find("btnOnlyRent").gameObject).onClick = OnDemandOnlyRentClick;
                var onRentAndMoney = m_pneDemandCompleted.Find("btnRenAndMoney");
                PointerClickListener.Get(onRentAndMoney.gameObject).onClick = OnDemandAdAndRentClick;
                m_btnCurrentButton = onRentAndMoney;
                m_pneDemandCompleted.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Stores the loader, parent and tween target, prepares ad data for id 11401, subscribes to
        /// ad closes and builds the card. Each call adds another ad-close subscription, and Release
        /// removes one.
        /// </summary>
        public void LoadTenantView(ResourceLoader rloader, Transform parent, TenantDemandView tdv)
        {
            m_tdv = tdv;
            m_parent = parent;
            m_closed = false;

            Utility.MonoSingleton<AdManager>.Instance.CreateAdData(11401);
            Utility.MonoSingleton<AdManager>.Instance.adCloseCallback += OnAdClose;
            resourceLoader = rloader;
            RefrashView();
            GameObjectLoaded = true;
        }


        /// <summary>
        /// Shows the tenant bust and tip text. Remaining money is the initial total minus what
        /// completed demands already earned; a negative result switches to the red text pair.
        /// </summary>
        void LoadTenantHead()
        {
            var imgIconContainer = RootTrans.Find("pneHead/imgIconBg").GetComponent<Image>();
            var icon = imgIconContainer.transform.Find("imgIcon").GetComponent<Image>();
            var sprite = resourceLoader.LoadAsset<Sprite>(TenantConfig.RentBust);
            icon.sprite = sprite;
            
            var text = RootTrans.Find("pneHead/imgInfo/txtInfo").GetComponent<Text>();

            text.text = GetTenantTips();

            var totalInitMoney = Singleton<TenantDataManager2>.Instance.GetInitMoney(TenantNeeds, TenantConfig);
            var totalHas = Singleton<TenantDataManager2>.Instance.GetDemandCompletMoney(TenantNeeds, TenantConfig);
            var current = totalInitMoney - totalHas;
            if (current >= 0)
            {
                imgIconContainer.transform.Find("imgMoney/txtMoneyDesc").gameObject.SetActive(true);

                var moneyText = imgIconContainer.transform.Find("imgMoney/txtMoney").GetComponent<Text>();
                moneyText.text = Tools.MoneyChange(current);
                moneyText.gameObject.SetActive(true);
            }
            else
            {
                imgIconContainer.transform.Find("imgMoney/txtMoneyDescRed").gameObject.SetActive(true);

                var moneyText = imgIconContainer.transform.Find("imgMoney/txtMoneyRed").GetComponent<Text>();
                moneyText.text = Tools.MoneyChange(current);
                moneyText.gameObject.SetActive(true);
            }
        }
        

        /// <summary>
        /// Layouts exist for one to five columns, centred on m_orgPos.x with x_offset spacing. For
        /// four columns, x is -165, -55, 55 and 165.
        /// </summary>
        void LoadTenantItem()
        {
            if(m_horizontalCount == 1)
            {
                m_iconPoss.Add(m_orgPos);
            }
            else if(m_horizontalCount == 2)
            {
                m_iconPoss.Add(new Vector2(m_orgPos.x - x_offset/2, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x + x_offset/2, m_orgPos.y));
            }
            else if(m_horizontalCount == 3)
            {
                m_iconPoss.Add(new Vector2(m_orgPos.x - x_offset, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x + x_offset, m_orgPos.y));
            }
            else if(m_horizontalCount == 4)
            {
                var offset = x_offset/2;
                m_iconPoss.Add(new Vector2(m_orgPos.x-offset- x_offset, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x - offset, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x + offset, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x+offset+x_offset, m_orgPos.y));
            }
            else if(m_horizontalCount == 5)
            {
                m_iconPoss.Add(new Vector2(m_orgPos.x - x_offset*2, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x - x_offset, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x + x_offset, m_orgPos.y));
                m_iconPoss.Add(new Vector2(m_orgPos.x + x_offset*2, m_orgPos.y));
            }
            
            var hasExtra = false;
            for (var i = 0; i < m_horizontalCount; i++)
            {
                var item       = TenantNeeds[i];
                var demand     = Singleton<ConfigManager>.Instance.Get<RentRequireConfig>(item.Demand.demandConfId);
                var demandType = Singleton<ConfigManager>.Instance.Get<BuildingDecorationConfig>(item.Demand.decorationId);
                var go = resourceLoader.Instantiate("TenantDemandIcon");
                go.transform.SetParent(m_iconParent, false);
                var line = go.GetComponent<RectTransform>();
                var pos = m_iconPoss[i];
                line.anchoredPosition = pos;
                // Moving each new icon to first sibling draws it behind the icons created before
                // it.
                line.SetAsFirstSibling();
                SetTransform(go.transform, item, demand, demandType);
                
                
                // Extras are drawn only under a base with state 2. Drawing stops at the first
                // extra whose predecessor is not at state 2. Each extra sits y_offset lower, so
                // with a base at y -80 the extras land at -240, then -400.
                if (item.Next != null && item.Demand.state == 2)
                {
                    var current = item.Next;
                    while (current != null)
                    {
                        //顺序替换
                        if (current.Preview.Demand.state != 2)
                        {
                           break;
                        }
                       
                            var extraDemand = Singleton<ConfigManager>.Instance.Get<RentRequireConfig>(current.Demand.demandConfId);
                            var extraDemandType = Singleton<ConfigManager>.Instance.Get<BuildingDecorationConfig>(current.Demand.decorationId);
                            go = resourceLoader.Instantiate("TenantDemandIcon");
                            go.transform.SetParent(m_iconParent, false);
                            var lineExtra = go.GetComponent<RectTransform>();
                            pos -= new Vector2(0, y_offset);
                            lineExtra.anchoredPosition = pos;
                            lineExtra.SetAsFirstSibling();
                            SetTransform(go.transform, current, extraDemand, extraDemandType);
                            current = current.Next;
                            hasExtra = true;
                    }
                }
            }

            // The shared background for extras is shown, and kept behind everything, only if at
            // least one extra was drawn.
            if (hasExtra)
            {
                var nowbg = m_iconParent.Find("imgNowBg");
                nowbg.gameObject.SetActive(true);
                nowbg.SetAsFirstSibling();
            }

            // The scroll content grows by all rows plus 110; three rows add 590. m_verticalCount
            // is then clamped to 2, so the card itself grows by at most two rows. LoopSV is
            // started as a coroutine.
            if (m_verticalCount > 2)
            {
                var bgRect = m_iconParent.GetComponent<RectTransform>();
                bgRect.sizeDelta = new Vector2(bgRect.sizeDelta.x, bgRect.sizeDelta.y + m_verticalCount * y_offset + 110);
                m_verticalCount = 2;
                new Task(System.DateTime.Now.Ticks.ToString(), LoopSV(), true);
            }
           
            // The card grows by one y_offset per visible extra row, so one row adds 160.
            var addHeight = m_verticalCount * y_offset;
            RootTransContainer.sizeDelta = new Vector2(RootTransContainer.sizeDelta.x, RootTransContainer.sizeDelta.y + addHeight);
        }

        /// <summary>
        /// Waits until the end of the frame so the ScrollRect sees the enlarged content before it
        /// jumps to the bottom (normalized position 0).
        /// </summary>
        IEnumerator LoopSV()
        {
            yield return new WaitForEndOfFrame();
            m_sr.verticalNormalizedPosition = 0;
        }
        
        /// <summary>
        /// Shows an "xN" count only when totalCount is above 1 and returns that label; otherwise it
        /// returns null.
        /// </summary>
        Text SetNeedsCount(Transform trans,TenantNeeds tn)
        {
            if (tn.Demand.totalCount > 1)
            {
                var controer = trans.Find("txtCount").GetComponent<Text>();
                controer.text = "x"+tn.Demand.totalCount.ToString();
                controer.gameObject.SetActive(true);
                return controer;
            }

            return null;  
        }

        /// <summary>
        /// Hides the demand icon and swaps the frame to a placeholder sprite for a demand that
        /// cannot start yet.
        /// </summary>
        void ShowAsk(Transform trans,TenantNeeds tn)
        {
            trans.Find("imgIcon").GetComponent<Image>().gameObject.SetActive(false);
            trans.GetComponent<Image>().sprite = resourceLoader.LoadAsset<Sprite>("sz2_tysc_diban06");
        }

        /// <summary>
        /// Marks a finished icon and shows its money. IsNow adds the wait details, and an extra
        /// demand gets the badge from ShowTufa.
        /// </summary>
        void ShowCompleted(Transform trans, TenantNeeds tn, RentRequireConfig rrc)
        {
            var completeIconBg = trans.Find("imgOkbg");
            completeIconBg.gameObject.SetActive(true);
            ShowMoney(trans,tn,rrc);

            if (IsNow)
            {
                ShowWait(trans,tn,rrc);
            }

            if (tn.Demand.extraDemand)
            {
                ShowTufa(trans);
            }
        }

        /// <summary>
        /// Puts a countdown effect on the icon. When the scroll view is active, the effect is
        /// clipped to its viewport.
        /// </summary>
        void ShowRunning(Transform trans, TenantNeeds tn, RentRequireConfig rrc)
        {
            var imgIcon = trans.Find("imgIcon").GetComponent<Image>();
            var go = resourceLoader.Instantiate("Xiao_fx_3");
            go.transform.SetParent(trans);
            go.transform.localPosition = imgIcon.transform.localPosition;
            m_drf = go.GetComponent<DemandRuningFx>();
            m_drf.SetIcon(imgIcon.sprite);

            if (m_sv.gameObject.activeSelf)
            {
                var clip    = m_sv.Find("Viewport").GetComponent<RectTransform>();
                m_drf.SetClip(clip, Utility.MonoSingleton<UIManager>.Instance.topCanvas, new Vector4(0, -50, 0, 0));    
            }
            
            
            
            
            // When the countdown ends, the card's current position is kept and the effect and card
            // are destroyed. Tweens are killed, fresh tenant data is fetched from BattleModel, and
            // the card is rebuilt at the same spot.
            m_drf.OnCdEnd = () =>
            {
                m_rootPos = RootTransContainer.anchoredPosition;
                resourceLoader.DestroyInstance(go);
                CloseClip();
                resourceLoader.DestroyInstance(RootTrans.gameObject);
                var newData = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerTenantData(CurrentDemand.tenantId);
                LoadData(newData);
                RefrashView();
                return;
            };

            // The count label is hidden while the demand runs.
            var controer = SetNeedsCount(trans,tn);
            if (controer != null)
            {
                controer.gameObject.SetActive(false);
            }            
            ShowMoney(trans,tn,rrc);  
        }

        /// <summary>
        /// Countdown events arrive for every tenant; only the one matching this card's tenant id
        /// moves the effect.
        /// </summary>
        void OnRuningCD(int tenantId, float percent)
        {
            if (m_drf != null && CurrentDemand.tenantId == tenantId)
            {
                m_drf.SetCd(percent);
            }
        }
        
        void OnRuningCDEnd(int tenantId, int serverId)
        {
            if (m_drf != null && CurrentDemand.tenantId == tenantId)
            {
                Debug.Log("TenantNeedView.OnRuningCDEnd ");
                m_drf.CdOver();
            }
        }
        
        /// <summary>
        /// ShowMoney runs again inside; with IsNow it also turns on the imgNow marker and the coin
        /// multiplier badge.
        /// </summary>
        void ShowWait(Transform trans,TenantNeeds tn, RentRequireConfig rrc)
        {
            ShowMoney(trans,tn,rrc);
            SetNeedsCount(trans,tn);
            if (IsNow)
            {
                //表示乘以2的倍数
                trans.Find("imgNow").gameObject.SetActive(true);
                ShowMoneyScale(trans, tn,rrc);
            }
        }

        /// <summary>
        /// Shows the config's SpecialCoinMultiple as "x" followed by the number.
        /// </summary>
        void ShowMoneyScale(Transform trans,TenantNeeds tn,RentRequireConfig rrc)
        {
            var scale = trans.Find("imgMoney/imgMoneyCountbg");
            var scaleText = scale.Find("txtMoneyCount").GetComponent<Text>();
            scaleText.text = "x"+rrc.SpecialCoinMultiple.ToString();
            scale.gameObject.SetActive(true);            
        }
        
        /// <summary>
        /// Shows the per-unit reward multiplied by totalCount, which is the same per-node figure
        /// FindAdMoney sums.
        /// </summary>
        void ShowMoney(Transform trans,TenantNeeds tn,RentRequireConfig rrc)
        {
             var moneyContester = trans.Find("imgMoney");
            moneyContester.gameObject.SetActive(true);
            var moneyText = moneyContester.Find("txtMoney").GetComponent<Text>();

            if (IsNow)
            {
                var money = MonoEngine.MonoSingleton<BattleModel>.Instance.CountSpecialTenantReward(tn.Demand.demandConfId);
                moneyText.text = Tools.MoneyChange(money * tn.Demand.totalCount);
            }
            else
            {
                var money = MonoEngine.MonoSingleton<BattleModel>.Instance.CountNormlTenantReward(tn.Demand.demandConfId);
                moneyText.text = Tools.MoneyChange(money*tn.Demand.totalCount);
            }
        }

        /// <summary>
        /// Turns on the imgNow badge, sets its label and returns it so the caller can animate it.
        /// </summary>
        Transform ShowTufa(Transform trans)
        {
            var imgNow = trans.Find("imgNow");
            imgNow.gameObject.SetActive(true);
            var imgNowText = imgNow.Find("txtNow").GetComponent<Text>();
            imgNowText.text = "突发";
            return imgNow;
        }
        
        /// <summary>
        /// Sets the icon from the decoration config for BUILD demands and from the require config
        /// otherwise, then picks how to draw the icon from the demand's state.
        /// </summary>
        void SetTransform(Transform trans, TenantNeeds tn, RentRequireConfig rrc,BuildingDecorationConfig bdc)
        {

            var imgIcon = trans.Find("imgIcon").GetComponent<Image>();
            if (tn.Demand.demandType == DemandType.BUILD)
            {
                imgIcon.sprite = resourceLoader.LoadAsset<Sprite>(bdc.RequireIcon);
            }
            else
            {
                imgIcon.sprite = resourceLoader.LoadAsset<Sprite>(rrc.RequireIcon);
            }

            //普通需求
            if (tn.Demand.extraDemand == false)
            {
                //已经完成
                if (tn.Demand.state == (int) DemandStatus2.Completed)
                {
                    ShowCompleted(trans, tn, rrc);
                }
                //进行中
                else if (tn.Demand.state == (int) DemandStatus2.Running)
                {
                    //进行中的突发需求已经完成，这儿显示下一个着急需求
                    if (tn.Demand.isComplete)
                    {
                        ShowCompleted(trans, tn, rrc);
                    }
                    else //基础需求 运行中
                    {
                        //表示乘以2的倍数
                        ShowRunning(trans, tn,rrc);
                        if (IsNow)
                        {
                            ShowMoneyScale(trans, tn,rrc);   
                        }
                    }
                }
                //等待中    
                else if (tn.Demand.state == (int) DemandStatus2.Waiting)
                {
                    // The first column shows its waiting demand directly. Any other column shows
                    // it only if the chain of its immediate left neighbour is fully at state 2;
                    // otherwise a placeholder is shown. Columns further left are not checked.
                    if (tn.Left == null)
                    {
                        ShowWait(trans, tn,rrc);
                    }
                    else
                    {
                        if (tn.Left != null && DemandCompleted(tn.Left))
                        {
                            ShowWait(trans, tn,rrc);
                        }
                        else
                        {
                            ShowAsk(trans, tn);
                        }    
                    }
                }
            }
            //突发需求
            else
            {
                // An extra demand is drawn in full only after the demand above it is Completed;
                // otherwise only its sprite is set.
                if (tn.Preview.Demand.state == (int) DemandStatus2.Completed)
                {
                    // 突发需求箭头
                    var imgArrow = trans.Find("imgArrow");
                    imgArrow.gameObject.SetActive(true);

                    if (tn.Demand.state == (int) DemandStatus2.Completed)
                    {
                        ShowCompleted(trans, tn, rrc);
                    }
                    //进行中
                    else if (tn.Demand.state == (int) DemandStatus2.Running)
                    {
                        //进行中的突发需求已经完成，这儿显示下一个着急需求
                        if (tn.Demand.isComplete)
                        {
                            ShowCompleted(trans, tn, rrc);
                        }
                        else //基础需求 运行中
                        {
                            ShowRunning(trans, tn,rrc);
                        }    
                    }
                    //等待中    
                    else if (tn.Demand.state == (int) DemandStatus2.Waiting)
                    {
                        // A waiting extra starts fully transparent and is revealed in steps. After
                        // 0.5s the arrow fades and scales in; 0.1s later the frame and icon
                        // appear. Then the badge, count and money are set, and after 1s the arrow
                        // and frame pulse with looping yoyo fades while the badge is shaken.
                        Color clearColor = new Color(255, 255, 255, 0);
                        imgIcon.color = clearColor;
                        var imgbgfx = trans.GetComponent<Image>();
                        imgbgfx.color = clearColor;
        
                        var imgfx = imgArrow.GetComponent<Image>();
                        imgfx.color = clearColor;
                        
                        float timer = 0f;
                        var delay = 0.5f;
                        var delay2 = 0.1f;
                        var delay3 = 0.1f;
                        var delay4 = 1f;
                        var delay5 = 1f;
                        var delay6 = 0f;
                        var strength = 0f;
                        // A tween of a local timer serves as a delay. Every tween targets m_tdv so
                        // DOTween.Kill(m_tdv) stops the chain, and the m_closed checks skip steps
                        // already queued when the card closes.
                        DOTween.To(() => timer, x => timer = x, 1, delay).SetTarget(m_tdv).onStepComplete =() =>
                        {
                            if (!m_closed)
                            {
                                imgfx.DOFade(1, delay2).SetTarget(m_tdv);
                                imgfx.transform.localScale = new Vector3(0,0,0);
                                imgfx.transform.DOScale(1, delay2).SetTarget(m_tdv).onComplete =() =>
                                {
                                    timer = 0f;
                                    DOTween.To(() => timer, x => timer = x, 1, delay3).SetTarget(m_tdv).onStepComplete = () =>
                                    {
                                        if (!m_closed)
                                        {
                                            imgbgfx.DOFade(1, delay2).SetTarget(m_tdv);
                                        
                                            imgIcon.transform.localScale = new Vector3(0,0,0);
                                        
                                            imgIcon.DOFade(1, delay2).SetTarget(m_tdv);
                                            imgIcon.transform.DOScale(1, delay2).SetTarget(m_tdv).onComplete =() => 
                                            {
                                                var imgNow = ShowTufa(trans);
                                            
                                                SetNeedsCount(trans,tn);
                                                ShowMoney(trans,tn,rrc);


                                                DOTween.To(() => timer, x => timer = x, 1, delay4).SetTarget(m_tdv).onStepComplete =() =>
                                                {
                                                    if (!m_closed)
                                                    {
                                                        imgfx.DOFade(0, delay5).SetTarget(m_tdv).SetLoops(-1, LoopType.Yoyo);
                                                        imgbgfx.DOFade(0, delay5).SetTarget(m_tdv).SetLoops(-1, LoopType.Yoyo);
                                                        imgNow.DOShakeRotation(delay6, strength,10).SetTarget(m_tdv).SetLoops(-1, LoopType.Yoyo);
                                                    }
                                                };     
                                            
                                            };     
                                        }
                                    };
                                    
                                };     
                            }
                        };  
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes and kills tweens through Closed before closing the view and signalling that
        /// the tenant view closed.
        /// </summary>
        void OnCloseClick(GameObject go)
        {
            Closed();
            ContextBase<TenantDemandContext>.Instance.CloseView<TenantDemandView>();
            HelperSignal.CloseTenantViewSignal.Dispatch();
        }

        /// <summary>
        /// Ignored until the animation has ended. An unlocked building gets
        /// OpenBuildingWithServiceSignal with the current need's building and demand config id;
        /// otherwise the unlock tip is shown.
        /// </summary>
        void OnGotoDemandClick(GameObject go)
        {
            if (!m_animationEnd)
            {
                return;
            }
            Closed();
            ContextBase<TenantDemandContext>.Instance.CloseView<TenantDemandView>();
            Debug.Log("TenantNeedView.OnGotoDemandClick buildId "+CurrentNeed.Demand.buildingId + " demandId "+CurrentNeed.Demand.demandConfId);

            ///如果在未解锁区间直接解锁建筑然后快修，否则提示解锁建筑
            if (MonoEngine.MonoSingleton<BattleManager>.Instance.IsBuildUnlock(CurrentNeed.Demand.buildingId))
            {
                BattleServerSignal.OpenBuildingWithServiceSignal.Dispatch(CurrentNeed.Demand.buildingId, CurrentNeed.Demand.demandConfId);
            }
            else
            {
                MonoEngine.MonoSingleton<BattleManager>.Instance.ShowTipToUnLockBuild(CurrentNeed.Demand.buildingId);
            }

            Singleton<GuideManager>.Instance.SwitchServiceView();
        }

        /// <summary>
        /// Asks the server to complete the tenant's demand with -1 as the ad id, flies gold from
        /// the button's "Image" child, plays the sound and ends the guide step.
        /// </summary>
        void OnDemandOnlyRentClick(GameObject go)
        {
            if (!m_animationEnd)
            {
                return;
            }
            Closed();
            ContextBase<TenantDemandContext>.Instance.CloseView<TenantDemandView>();
            MonoEngine.MonoSingleton<BattleModel>.Instance.ReqCompleteTenantDemand(CurrentDemand.tenantId, -1);
            var curr = go.transform.Find("Image");
            Singleton<EffectManager>.Instance.GoldFly(curr.position);
            AudioManager.Instance.PlayEffect("zjm_order_completed");
            Singleton<GuideManager>.Instance.OverService();
            HelperSignal.CloseTenantViewSignal.Dispatch();
        }

        /// <summary>
        /// The view stays open; it is closed in OnAdClose once the ad ends. The button is kept as
        /// the starting point of the gold effect.
        /// </summary>
        private void OnDemandAdAndRentClick(GameObject go)
        {
            Closed();


            m_lookAd = true;
            m_lookAdButton = go.transform;
            Utility.MonoSingleton<AdManager>.Instance.ShowAd(11401);
        }

        /// <summary>
        /// Reacts only to the ad with id 11401 after this view requested it. It unsubscribes,
        /// closes the view and completes the demand with 11401 instead of -1.
        /// </summary>
        void OnAdClose(AdData data)
        {
            if (data.typeId == 11401 && m_lookAd)
            {
                Debug.Log("TenantDemandView.OnAdClose ");

                Utility.MonoSingleton<AdManager>.Instance.adCloseCallback -= OnAdClose;
                ContextBase<TenantDemandContext>.Instance.CloseView<TenantDemandView>();
                MonoEngine.MonoSingleton<BattleModel>.Instance.ReqCompleteTenantDemand(CurrentDemand.tenantId,11401);
                var curr = m_lookAdButton.Find("Image (1)");
                Singleton<EffectManager>.Instance.GoldFly(curr.position);
            }
        }

        /// <summary>
        /// Removes only the ad-close handler; countdown handlers are removed by Closed.
        /// </summary>
        public void Release()
        {
            Utility.MonoSingleton<AdManager>.Instance.adCloseCallback -= OnAdClose;
        }

        /// <summary>
        /// Besides stopping animations, it re-enables player info clicks and drops both countdown
        /// handlers, so the effect no longer updates.
        /// </summary>
        void Closed()
        {
            CloseClip();
            Singleton<SignalManager>.Instance.SetPlayerInfoClick.Dispatch(true);
            Utility.Singleton<CountDown>.Instance.UpdateServiceRegion -= OnRuningCD;
            CountDown.OverServiceSignal.RemoveListener(OnRuningCDEnd);
        }

        /// <summary>
        /// Setting m_closed before the kill makes callbacks from tweens that still fire skip their
        /// work.
        /// </summary>
        private void CloseClip()
        {
            m_closed = true;
            DOTween.Kill(m_tdv);
        }
    }
}
