/*
 * Runs a market screen in which each seller offers three goods. One pooled row is spawned per
 * seller from HomeExpoDataManager.Instance.MyGoods, each seller's dialog line rotates on a timer,
 * and the goods are refreshed every 60 seconds. Clicking a good either opens a bargaining popup or
 * goes straight to purchase. In the popup a pointer sweeps across three randomly placed discount
 * bands, and each hit lowers m_goodsMoney. A purchase opens a panel that reveals, after a delay
 * and a mirror tween, whether the good is fake or genuine, and then offers destroy or sell
 * actions; the m_buy* fields carry the selection and the open panel between these steps, and
 * OnAdClose resumes the flow by ad type id.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Tiny.Asset;
using Tiny.Config;
using Tiny.Coroutine;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;
namespace Tiny.Gamelogic
{

    /// <summary>
    /// Awake subscribes to two signals and to AdManager.adCloseCallback, and OnDestroy undoes each
    /// of them. Keep the two lists in step when adding a listener, or a destroyed view keeps
    /// receiving callbacks.
    /// </summary>
    public class HomeExpoView : UnityGuiView<HomeExpoModel>
    {
        #region UI
        /// <summary>
        /// Created in Awake. Every row, popup, purchase panel and effect here is spawned from this
        /// pool and handed back to it: rows through Destory, panels and effects through SpawnIn.
        /// </summary>
        Pool m_pool;
        /// <summary>
        /// Rows spawned by LoadGoodsList, kept so that ClearGoodsList can return them before the
        /// list is rebuilt.
        /// </summary>
        List<FreeObject> m_foGoodsList = new List<FreeObject>();
        /// <summary>
        /// Dialog text per seller, keyed by HomeExpoData.Id. Update writes to it for every entry of
        /// m_myGoods, so each seller needs a row. Dictionary.Add throws on a duplicate key, which
        /// is why ClearGoodsList empties it before LoadGoodsList runs again.
        /// </summary>
        Dictionary<int, Text> m_txtSayTips = new Dictionary<int, Text>();
        //所有货物
        Dictionary<int, HomeExpoData>  m_myGoods;
        //显示秒数
        Text m_txtReflash;

        ScrollRect m_scorllRect;
        Transform m_goodsContent;
        /// <summary>
        /// 刷新
        /// </summary>
        float m_maxSecond = 60;
        /// <summary>
        /// Seconds since the last timed goods refresh; Update resets it to 0 when it reaches
        /// m_maxSecond.
        /// </summary>
        float m_secondCounter = 0f;
        //购买数据
        HomeExpoData m_buyData;
        /// <summary>
        /// Selected good, looked up in OnGoodsItemClick and used by every later buy, bargain, sell
        /// and destroy step.
        /// </summary>
        HomeExpoGoodsData m_buyGoods;
        /// <summary>
        /// Currently open pooled panel. It holds the bargaining popup first, then the purchase
        /// panel once OnOkBuy has returned the popup; the close handlers return whichever one is
        /// held.
        /// </summary>
        FreeObject m_buyFo;
        /// <summary>
        /// ImgClick object of the chosen slot. Its parent holds the ImgPrice and ImgBuyed children
        /// that ShowGoodsBuy toggles.
        /// </summary>
        GameObject m_buyGo;
        /// <summary>
        /// Set by ShowBuyGoodsUI. Update then waits m_startTrueFalseInterval seconds, clears the
        /// flag and starts the authenticity animation, so the animation runs once per purchase.
        /// </summary>
        bool m_isStartTrueFalseCau = false;
        float m_startTrueFalseInterval = 1f;
        float m_startTrueFalseInervalCounter = 0f;
        Text m_txtTips;

        Image m_imgGoods;

        Transform m_imgBigMirror;

        Transform m_imgFalse;

        Transform m_imgTrue;

        /// <summary>
        /// Sparkle effect spawned for a genuine good; both sell paths return it to the pool.
        /// </summary>
        FreeObject m_foTrueFx;
        //倒计时提示
        Text m_txtSecondTips;
        //倒计时时间
        Text m_txtSecond;

        /// <summary>
        /// Sweeping pointer of the bargaining bar. OnDiscount compares its anchored x with the
        /// three band ranges.
        /// </summary>
        RectTransform m_imgArrow;
        //是否开始移动
        bool m_arrowMoving = false;

        /// <summary>
        /// Countdown task, created in ShowDiscountUI and driven only through TaskDiscountWaiting,
        /// so that method must not run before the popup has been built.
        /// </summary>
        Task m_taskTimeSeconding;

        /// <summary>
        /// Pointer-sweep task, created once in Awake. It is paused and resumed across bargaining
        /// rounds rather than recreated.
        /// </summary>
        Task m_taskArrowMoving;

        /// <summary>
        /// Price cut for each band, computed in ShowDiscountUI from m_goodsMoney. The center band
        /// uses the Scale3 settings and the right band uses the Scale2 settings.
        /// </summary>
        int m_leftDiscountPrice;
        int m_centerDiscountPrice;
        int m_rightDiscountPrice;

        /// <summary>
        /// Bargain turns used. HasDiscount compares it with furnitureFair_Bargain_Turn; the end of
        /// the countdown forces it to that limit, and each watched bargain ad lowers it by one to
        /// grant an extra turn.
        /// </summary>
        int m_discountedCount = 0;

        /// <summary>
        /// Sum of the percent settings of every band hit. OnOkBuy caps it at 1 and stores it on the
        /// good.
        /// </summary>
        float m_discountPercent = 0f;

        /// <summary>
        /// Yield instructions cached here and reused by the coroutines, so no new one is allocated
        /// per wait.
        /// </summary>
        WaitForSeconds m_timeWaitSeconds = new WaitForSeconds(1f);

        WaitForEndOfFrame m_waitFrame = new WaitForEndOfFrame();

        /// <summary>
        /// Step time of the pointer sweep. With a 7-unit stride the pointer crosses the 480-unit
        /// track in about 69 steps, roughly 1.4 s.
        /// </summary>
        WaitForSeconds m_waitSeconds = new WaitForSeconds(0.02f);

        /// <summary>
        /// 讨价还价的按钮间隔
        /// </summary>
        float m_btnDiscountInterval = 0.75f;
        /// <summary>
        /// Starts equal to the interval so that the first bargain press is accepted. Update adds
        /// frame time to it and OnDiscount resets it to 0.
        /// </summary>
        float m_btnDiscounter = 0.75f;

        /// <summary>
        /// Band ranges in the pointer's anchored-x space, filled in by ShowDiscountUI and tested in
        /// OnDiscount.
        /// </summary>
        float leftAreaStart;
        float leftAreaEnd;

        float centerAreaStart;
        float centerAreaEnd;

        float rightAreaStart;
        float rightAreaEnd;

        Text m_txtDiscount;

        Transform m_imgDiscount;

        /// <summary>
        /// 广告砍价
        /// </summary>
        Transform m_imgLookAd;

        Transform m_imgNormal;

        Transform m_imgGray;

        /// <summary>
        /// Price the player would pay right now. It starts from the good's Discount or Price and
        /// drops as bands are hit.
        /// </summary>
        int m_goodsMoney;

        Text m_txtMoney;

        Text m_txtLookAd;

        Text m_txtLookAdGray;

        /// <summary>
        /// Bargain ads watched in the current popup, capped by furnitureFair_Bargain_AD_Turn.
        /// </summary>
        int m_lookAdCount;

        /// <summary>
        /// Unlock popup spawned by ShowUnlockGoods and returned by OnUnLockGoodsClick.
        /// </summary>
        FreeObject m_foUnlockGoods;

        Transform m_imgRedPoint;

        //--------ui--------
        protected override void Awake()
        {
            base.Awake();

            // Keeps the dictionary instance the manager exposes at this moment; Update and
            // LoadGoodsList both iterate it.
            m_myGoods = HomeExpoDataManager.Instance.MyGoods;

            m_pool = PoolManager.Create();
            //时间
            m_txtReflash = transform.Find("Imgbg/TxtReflash").GetComponent<Text>();
            m_txtReflash.text = "00:00:00";
            m_scorllRect = transform.Find("Scroll View").GetComponent<ScrollRect>();
            m_goodsContent = transform.Find("Scroll View/Viewport/Content");
            //广告刷新展位
            Image imgLookAd = transform.Find("imgLookAd").GetComponent<Image>();
            PointerClickListener.Get(imgLookAd.gameObject).onClick = OnLookAdGetStall;
            m_imgRedPoint = imgLookAd.transform.Find("ImgRedPoint");
            // The red dot mirrors HomeExpoDataManager.IsRefreshGoods. It is re-evaluated after the
            // timed refresh and after the stall ad.
            ShowRedPoint();

            PointerClickListener.Get(transform.Find("Panel/imgBack").gameObject).onClick = OnBack;

            //刷新
            Singleton<SignalManager>.Instance.ReflashHomeExpoStalllist.AddListener(ReflashGoodslist);
            ActivitySignal.ExpoActTimeSignal.AddListener(ShowReflashTime);

            // Switches the shared player-info bar to this screen's mode; OnDestroy switches it
            // back to Default.
            Singleton<SignalManager>.Instance.updatePlayerInfoType.Dispatch(PlayerInfoType.HomeExpo);
            // One handler serves every ad type shown here; OnAdClose branches on the ad's typeId.
            AdManager.Instance.adCloseCallback += OnAdClose;

            // The current tick count names the task, so names differ between calls. ShowDiscountUI
            // later calls Start on it, or Resume if an earlier round paused it.
            m_taskArrowMoving = new Task(System.DateTime.Now.Ticks.ToString(), ReflashDiscountArrowMoving(), false);
            // The reply arrives through ExpoActTimeSignal and lands in ShowReflashTime, so that
            // listener must be added before this dispatch.
            ActivitySignal.RequestActTimeSignal.Dispatch();

            Singleton<SignalManager>.Instance.SetPlayerInfoTop.Dispatch();
        }


        public override void OnDestroy()
        {
            base.OnDestroy();
            //刷新
            Singleton<SignalManager>.Instance.ReflashHomeExpoStalllist.RemoveListener(ReflashGoodslist);
            ActivitySignal.ExpoActTimeSignal.RemoveListener(ShowReflashTime);

            Singleton<SignalManager>.Instance.updatePlayerInfoType.Dispatch(PlayerInfoType.Default);
            AdManager.Instance.adCloseCallback -= OnAdClose;

            // Resets the manager's red-dot flag and clears IsRefreshGoods, so the next open hides
            // the dot until something sets that flag again.
            HomeExpoDataManager.Instance.SetRedPointFlag(1);
            HomeExpoDataManager.Instance.IsRefreshGoods = false;

        }

        protected override void OnInitialize()
        {

            base.OnInitialize();
            // Registers the ad ids that this view later shows or queries: 2002 in OnOkBuy and
            // OnAddPlayerMoney, 11101 for a stall, 11201 for an extra bargain turn and 11301 for
            // an ad sale. This happens before any click can reach them.
            AdManager.Instance.CreateAdData(2002);
            AdManager.Instance.CreateAdData(11101);
            AdManager.Instance.CreateAdData(11201);
            AdManager.Instance.CreateAdData(11301);
            // Clears bargaining state left over from a previous open before the rows are built.
            m_discountedCount = 0;
            m_discountPercent = 0f;
            LoadGoodsList();
           
        }
        #endregion
        private void Update()
        {
            // Cooldown clock for the bargain button, read by OnDiscount.
            m_btnDiscounter += Time.deltaTime;

            //刷新
            //倒计时
            m_secondCounter += Time.deltaTime;
            // Every m_maxSecond (60) seconds, asks the manager to refresh goods with the
            // configured reset time. The rows themselves are rebuilt by ReflashGoodslist when
            // ReflashHomeExpoStalllist fires, not here.
            if (m_secondCounter >= m_maxSecond)
            {
                m_secondCounter = 0;
                HomeExpoDataManager.Instance.RefreshGoods(InitConfig.player_init_reset_time);
                ShowRedPoint();
            }

            //台词

            foreach (var curv in m_myGoods)
            {
                var curd = curv.Value;
                curd.SayTimeCounter += Time.deltaTime;

                if (curd.SayTimeCounter >= curd.ConfigData.Interval)
                {
                    curd.SayTimeCounter = 0f;

                    var count = curd.ConfigData.Dialog.Count;
                    var randomCache = Random.Range(0, count);
                    var txt = curd.ConfigData.Dialog[randomCache];

                    m_txtSayTips[curd.Id].text = txt;
                }

            }

            // After the delay, moves the mirror along p1 to p5 at 0.5 s per leg (2.5 s in total),
            // ending at its start point before TrueFalseComplete runs.
            if (m_isStartTrueFalseCau)
            {
                m_startTrueFalseInervalCounter += Time.deltaTime;
                if (m_startTrueFalseInervalCounter >= m_startTrueFalseInterval)
                {
                    m_isStartTrueFalseCau = false;
                    m_startTrueFalseInterval = 0;
                    AudioManager.Instance.PlayEffect("jbh_bargainfailure");
                    m_txtTips.text = "鉴定真伪";
                    //设置位置
                    Vector3 curv = m_imgBigMirror.localPosition;

                    m_imgBigMirror.gameObject.SetActive(true);

                    Vector3 p1 = curv + new Vector3(25f, 25f, 0);
                    Vector3 p2 = curv + new Vector3(-50f, -50f, 0);
                    Vector3 p3 = curv + new Vector3(0, 25f, 0);
                    Vector3 p4 = curv + new Vector3(50f, -50f, 0);
                    Vector3 p5 = curv;

                    DOTween.Sequence()
                        .Append(m_imgBigMirror.DOLocalMove(p1, 0.5f))
                        .Append(m_imgBigMirror.DOLocalMove(p2, 0.5f))
                        .Append(m_imgBigMirror.DOLocalMove(p3, 0.5f))
                        .Append(m_imgBigMirror.DOLocalMove(p4, 0.5f))
                        .Append(m_imgBigMirror.DOLocalMove(p5, 0.5f))
                        .Play()
                        .onComplete = TrueFalseComplete;
                }
            }
        }

        /// <summary>
        /// Reads Identify from the bought good's config. A value of 0 shows the fake panel; 1 shows
        /// the genuine panel with the sell price and sell buttons; any other value only hides the
        /// mirror and leaves the tip text showing.
        /// </summary>
        private void TrueFalseComplete()
        {
            m_imgBigMirror.gameObject.SetActive(false);

            if (m_buyGoods.ConfigData.Identify == 0)
            {
                //虚假
                m_txtTips.text = "不走运，鉴定到了假货";
                m_imgFalse.gameObject.SetActive(true);
                AudioManager.Instance.PlayEffect("jbh_failure");
            }
            else if (m_buyGoods.ConfigData.Identify == 1)
            {
                //真实
                m_txtTips.gameObject.SetActive(false);
                m_imgTrue.gameObject.SetActive(true);

                // The effect handle is kept so that either sell path can return it to the pool.
                m_foTrueFx = m_pool.SpawnOut("SparkleAreaYellow", m_imgGoods.transform.position, Quaternion.identity);

                var txtSellGet = m_imgTrue.Find("txtSellTips/txtSellGet").GetComponent<Text>();
                txtSellGet.text = Tools.MoneyChange(HomeExpoDataManager.Instance.GetSellGoodsPrice(m_buyGoods));

                //直接出售
                PointerClickListener.Get(m_imgTrue.Find("imgSell").gameObject).onClick = OnGoodsSellClick;
                //出售
                var adData = ConfigManager.Instance.Get<AdConfig>(11301);
                var imgAdSell = m_imgTrue.Find("imgAdSell");
                var sellTxt = imgAdSell.Find("Text").GetComponent<Text>();
                sellTxt.text = "获得奖励x" + adData.Reward;
                PointerClickListener.Get(imgAdSell.gameObject).onClick = OnGoodsAdSellClick;

                AudioManager.Instance.PlayEffect("jbh_true");

            }
        }

        /// <summary>
        /// 加载物品
        /// </summary>
        /// <param name="config"></param>
        private void LoadItem(HomeExpoData data, HomeExpoGoodsData config, Transform activeTransform, int dirIndex)
        {
            // Fills one of the three slots (ImgItem1 to ImgItem3) of a row; dirIndex picks the
            // slot.
            var curName = "Panel/ImgItem" + dirIndex.ToString();
            activeTransform.Find(curName + "/TxtTitle").GetComponent<Text>().text = config.ConfigData.Name;
            activeTransform.Find(curName + "/TxtQuality").GetComponent<Text>().text = config.ConfigData.Description;
            var priceBg = activeTransform.Find(curName + "/ImgPrice");

            var imgClick = activeTransform.Find(curName + "/ImgClick").GetComponent<Image>();
            // Encodes the seller id and goods index as "id_index" in the object name, which
            // OnGoodsItemClick splits on '_' to recover them. For example, seller 12 with index 2
            // gives "12_2".
            imgClick.name = data.Id.ToString() + "_" + config.Index.ToString();
            PointerClickListener.Get(imgClick.gameObject).onClick = OnGoodsItemClick;

            var goodsPrice = activeTransform.Find(curName + "/ImgPrice/TxtPrice");
            var txtPriceValue = goodsPrice.GetComponent<Text>();
            // TxtPrice appears together with ImgLine and TxtPercentPrice when the good has a
            // Discount; otherwise TxtPriceOnly appears alone. Both hold the same list price.
            txtPriceValue.text = config.ConfigData.Price.ToString();

            var txtPriceValueOnly = activeTransform.Find(curName + "/ImgPrice/TxtPriceOnly").GetComponent<Text>();
            txtPriceValueOnly.text = config.ConfigData.Price.ToString();

            //拟物价
            var txtPercentPrice = activeTransform.Find(curName + "/ImgPrice/TxtPercentPrice").GetComponent<Text>();
            txtPercentPrice.text = config.ConfigData.Discount.ToString();

            var imgGoods = activeTransform.Find(curName + "/ImgGoods").GetComponent<Image>();
            imgGoods.sprite = GameManager.Instance.LoadSprite(config.ConfigData.Icon);

            //边框图标
            var imgItem = activeTransform.Find(curName).GetComponent<Image>();
            var imgGoodsbg = activeTransform.Find(curName + "/ImgGoodsbg").GetComponent<Image>();
            var imgLine = activeTransform.Find(curName + "/ImgPrice/ImgLine").GetComponent<Image>();
            var lfImgBuyed = activeTransform.Find(curName + "/ImgBuyed");
            // Only Normal and Rare set frame sprites here. Other levels keep whatever sprites the
            // pooled object already has.
            if (config.ConfigData.HomeExpoLevel == HomeExpoLevelType.Normal)
            {
                //普通
                imgItem.sprite = resourceLoader.LoadAsset<Sprite>("bxkj_diban03");
                imgGoodsbg.sprite = resourceLoader.LoadAsset<Sprite>("zjm_diban13");
            }
            else if (config.ConfigData.HomeExpoLevel == HomeExpoLevelType.Rare)
            {
                //稀有
                imgItem.sprite = resourceLoader.LoadAsset<Sprite>("jbh_diban03");
                imgGoodsbg.sprite = resourceLoader.LoadAsset<Sprite>("jbh_diban02");
            }

            // A Discount of 0 or less means there is no sale price, so only TxtPriceOnly shows.
            // Otherwise the list price, the line and the Discount value all show, and
            // OnGoodsItemClick charges the Discount value.
            if (config.ConfigData.Discount <= 0)
            {
                imgLine.gameObject.SetActive(false);
                txtPercentPrice.gameObject.SetActive(false);
                txtPriceValue.gameObject.SetActive(false);
                txtPriceValueOnly.gameObject.SetActive(true);
            }
            else
            {
                imgLine.sprite = resourceLoader.LoadAsset<Sprite>("jbh_xiegang");
                txtPercentPrice.gameObject.SetActive(true);
                txtPriceValue.gameObject.SetActive(true);
                txtPriceValueOnly.gameObject.SetActive(false);
            }

            // Sold goods show ImgBuyed and hide both the price and the click target, so they
            // cannot be bought again.
            if (config.SellState == GoodsSellStateType.Selled)
            {
                lfImgBuyed.gameObject.SetActive(true);
                priceBg.gameObject.SetActive(false); ;
                imgClick.gameObject.SetActive(false);

            }
            else if (config.SellState == GoodsSellStateType.Sell)
            {
                lfImgBuyed.gameObject.SetActive(false);
                priceBg.gameObject.SetActive(true);
                imgClick.gameObject.SetActive(true);
            }


        }

        private void LoadGoodsList()
        {

            // Every seller must have at least three Goods; indexes 0 to 2 fill slots 1 to 3.
            foreach (var curv in m_myGoods)
            {
                var curd = curv.Value;
                var lfData1 = curd.Goods[0];
                var lfData2 = curd.Goods[1];
                var lfData3 = curd.Goods[2];

                // The row object is named after the seller id.
                var lfgo = m_pool.SpawnOut("HomeExpoItem", m_goodsContent, false, true);
                lfgo.ActiveObject.name = curd.Id.ToString();
                var imgIngHead = lfgo.ActiveTransform.Find("ImgHeadbg/IngHead").GetComponent<Image>();
                imgIngHead.sprite = resourceLoader.LoadAsset<Sprite>(curd.ConfigData.Icon);

                var lfTips = lfgo.ActiveTransform.Find("ImgTipsbg/TxtTips").GetComponent<Text>();
                m_txtSayTips.Add(curd.Id, lfTips);

                LoadItem(curd, lfData1, lfgo.ActiveTransform, 1);
                LoadItem(curd, lfData2, lfgo.ActiveTransform, 2);
                LoadItem(curd, lfData3, lfgo.ActiveTransform, 3);

                m_foGoodsList.Add(lfgo);
            }

        }

        /// <summary>
        /// Returns every row to the pool and drops the tip references, leaving both collections
        /// empty for the next LoadGoodsList.
        /// </summary>
        private void ClearGoodsList()
        {
            foreach (var cur in m_foGoodsList)
            {
                m_pool.Destory(cur);
            }
            m_foGoodsList.Clear();
            m_txtSayTips.Clear();
        }

        private void ReflashGoodslist()
        {
            ClearGoodsList();
            LoadGoodsList();
            // Scrolls only after the end of the frame, so the rebuilt rows are in place first. A
            // verticalNormalizedPosition of 0 is the bottom of the list.
            new Task(System.DateTime.Now.Ticks.ToString(), ReflashGoodslistScorview());
        }

        IEnumerator ReflashGoodslistScorview()
        {
            yield return m_waitFrame;
            m_scorllRect.verticalNormalizedPosition = 0;
        }

        /// <summary>
        /// 刷新倒计时
        /// </summary>
        private IEnumerator ReflashDiscountSecond()
        {
            // Counts down furnitureFair_Bargain_Time one-second ticks; with 10, the text goes from
            // 9S to 0S and a tick sound plays each second. When time runs out, all turns are
            // marked used, the remaining-turns text hides, the ad/buy panel replaces the bargain
            // button and the pointer stops.
            var count = 0;
            var txtValue = 0;
            while (count < InitConfig.furnitureFair_Bargain_Time)
            {
                yield return m_timeWaitSeconds;
                ++count;
                txtValue = InitConfig.furnitureFair_Bargain_Time - count;
                m_txtSecond.text = txtValue.ToString() + "S";
                AudioManager.Instance.PlayEffect("jbh_countdown");
            }
            m_discountedCount = InitConfig.furnitureFair_Bargain_Turn;
            m_txtDiscount.gameObject.SetActive(false);
            ShowAdDiscount(true);
            m_taskArrowMoving.Pause();
            Debug.Log("HomeExpoView.ReflashDiscountSecond end");

        }

        private IEnumerator ReflashDiscountArrowMoving()
        {
            // Sweeps the pointer between x 15 and 495 in 7-unit steps while m_arrowMoving is true.
            // The bound check runs before the step, so the pointer overshoots by up to one step
            // before turning. From 491 it goes to 498, is clamped to 495 and then steps to 488; at
            // the low end, 19 goes to 12, then to 15 and 22.
            var startPosx = 15f;
            var endPos = 495f;
            var indexPos = 0f;
            var space = 7f;

            var toRight = true;
            while (m_arrowMoving)
            {
                yield return m_waitSeconds;

                if (indexPos < startPosx)
                {
                    indexPos = startPosx;
                    toRight = true;
                }
                else if (indexPos > endPos)
                {
                    indexPos = endPos;
                    toRight = false;
                }

                if (toRight)
                {
                    indexPos += space;
                }
                else
                {
                    indexPos -= space;
                }

                m_imgArrow.anchoredPosition = new Vector2(indexPos, m_imgArrow.anchoredPosition.y);
            }
        }
       

        /// <summary>
        /// Animates the price cut over at most 90 frames, subtracting ceil(discountPrice / 90) per
        /// frame and clamping at the target. For example, a cut of 100 from 1000 removes 2 per
        /// frame and reaches 900 on frame 50, where the loop breaks; the ReflashGoodsMoney after
        /// the loop then shows the clamped value.
        /// </summary>
        private IEnumerator ReflashDiscountValue(int discountPrice)
        {
            var frameCount = 90;
            int index = 0;
            var endvalue = m_goodsMoney - discountPrice;
           
            while (index < frameCount)
            {
                yield return m_waitFrame;
                m_goodsMoney -= Mathf.CeilToInt((float)discountPrice / frameCount);
                ++index;
        
       
                if (m_goodsMoney <= endvalue)
                {
                    m_goodsMoney = endvalue;
                    break;
                }

                ReflashGoodsMoney();


            }
            ReflashGoodsMoney();


            // If turns are left, the pointer and countdown resume and the bargain button returns;
            // otherwise the ad/buy panel shows.
            if (HasDiscount())
            {
                m_taskArrowMoving.Resume();
                TaskDiscountWaiting(1);
                ShowDiscount(true);
            }
            else
            {
                ShowAdDiscount(true);
            }
        }

        private void ReflashEndDiscount()
        {
            // Remaining turns. For example, a limit of 3 with 1 used shows "2次"; an ad-granted
            // turn lowers m_discountedCount, so the number rises again.
            var txtValue = InitConfig.furnitureFair_Bargain_Turn - m_discountedCount;
            m_txtDiscount.text = txtValue.ToString() + "次";
        }

        private void ReflashGoodsMoney()
        {
            m_txtMoney.text = Tools.MoneyChange(m_goodsMoney);
        }

        private void ReflashAdTimes()
        {
            m_txtLookAd.text = "看广告再砍一次(" + m_lookAdCount.ToString() + "/" + InitConfig.furnitureFair_Bargain_AD_Turn.ToString() + ")";
            m_txtLookAdGray.text = m_txtLookAd.text;
        }

        private void ShowRedPoint()
        {
            m_imgRedPoint.gameObject.SetActive(HomeExpoDataManager.Instance.IsRefreshGoods);
        }

        /// <summary>
        /// The ad panel and the bargain button are mutually exclusive. true shows the panel, in
        /// normal or gray art depending on whether ad views remain, and hides the button; false
        /// does the reverse. The ad-count label is refreshed either way.
        /// </summary>
        private void ShowAdDiscount(bool show)
        {
            m_imgLookAd.gameObject.SetActive(show);
            if (m_imgLookAd.gameObject.activeSelf)
            {
                if (m_lookAdCount < InitConfig.furnitureFair_Bargain_AD_Turn)
                {
                    m_imgNormal.gameObject.SetActive(true);
                    m_imgGray.gameObject.SetActive(false);
                   
                }
                else
                {
                    m_imgNormal.gameObject.SetActive(false);
                    m_imgGray.gameObject.SetActive(true);
                 
                }

            }

            m_imgDiscount.gameObject.SetActive(!show);

            ReflashAdTimes();

        }

        private void ShowDiscount(bool show)
        {
            m_imgDiscount.gameObject.SetActive(show);
         
        }

        /// <summary>
        /// Switches the clicked slot between buyable and bought; after a purchase it is called with
        /// false, so the slot shows ImgBuyed.
        /// </summary>
        private void ShowGoodsBuy(bool show)
        {
            m_buyGo.transform.parent.Find("ImgPrice").gameObject.SetActive(show);
            m_buyGo.gameObject.SetActive(show);
            m_buyGo.transform.parent.Find("ImgBuyed").gameObject.SetActive(!show);
        }

        private bool HasDiscount()
        {
            return m_discountedCount < InitConfig.furnitureFair_Bargain_Turn;
        }

        private void ShowSecondTips(bool show)
        {
            m_txtSecondTips.gameObject.SetActive(show);
            m_txtSecond.gameObject.SetActive(show);
        }
        /// <summary>
        /// Currency item id passed to GameData.CheckMoney for every affordability check here.
        /// </summary>
        const int itemId = 96000;

        /// <summary>
        /// If the player can afford m_goodsMoney, sends the buy request first, arms the delayed
        /// authenticity check and opens the purchase panel on the top canvas. The panel's parts are
        /// cached for Update and TrueFalseComplete. When money is short, no request is sent and the
        /// money-deficit popup is shown instead.
        /// </summary>
        private void ShowBuyGoodsUI(GameObject trans)
        {
            if (Singleton<GameData>.Instance.CheckMoney(itemId, m_goodsMoney))
            {
                HomeExpoDataManager.Instance.RequestBuyGoods(m_buyData, m_buyGoods);
                m_isStartTrueFalseCau = true;

                var lfGo = m_pool.SpawnOut("HomeExpoBuyGoods", MonoSingleton<UIManager>.Instance.topCanvas);
                lfGo.ActiveTransform.localPosition = Vector3.zero;
                m_buyFo = lfGo;
                //提示文字
                m_txtTips = lfGo.ActiveTransform.Find("txtTips").GetComponent<Text>();
                m_txtTips.text = "购买成功";
                m_txtTips.gameObject.SetActive(true);

                m_imgGoods = lfGo.ActiveTransform.Find("imgGoods").GetComponent<Image>();
                m_imgGoods.sprite = GameManager.Instance.LoadSprite(m_buyGoods.ConfigData.Icon);

                m_imgBigMirror = lfGo.ActiveTransform.Find("imgBigMirror");
                m_imgBigMirror.gameObject.SetActive(false);


                m_imgFalse = lfGo.ActiveTransform.Find("imgFalse");
                m_imgFalse.gameObject.SetActive(false);
                // The fake panel is itself the button that destroys the good.
                PointerClickListener.Get(m_imgFalse.gameObject).onClick = OnGoodsDestoryClick;

                m_imgTrue = lfGo.ActiveTransform.Find("imgTrue");
                m_imgTrue.gameObject.SetActive(false);

                ShowGoodsBuy(false);
            }
            else
            {
                Debug.Log("HomeExpoView.OnGoodsItemClick 不够钱 ");
                //播放广告
                MonoSingleton<AdManager>.Instance.ShowHomeExpoMoneyDeficitPopupBox();
            }
        }

        /// <summary>
        /// Opens the bargaining popup for the selected good and resets the turn, percent and ad
        /// counters for this round.
        /// </summary>
        private void ShowDiscountUI(GameObject trans)
        {
        
            AudioManager.Instance.PlayEffect("jbh_bargain");
            m_discountedCount = 0;
            m_discountPercent = 0f;
            m_lookAdCount = 0;
            var lfGo = m_pool.SpawnOut("HomeExpoDiscount", MonoSingleton<UIManager>.Instance.uiCanvasPopupBox);
            lfGo.ActiveTransform.localPosition = Vector3.zero;
            m_buyFo = lfGo;

            var imgGoods = lfGo.ActiveTransform.Find("imgbg/imgGoodsbg/imgGoods").GetComponent<Image>();
            imgGoods.sprite = resourceLoader.LoadSprite(m_buyGoods.ConfigData.Icon);
            //名字
           var  txtGoodsName1 = lfGo.ActiveTransform.Find("imgbg/imgGoodsbg/txtGoodsName").GetComponent<Text>();
            txtGoodsName1.text = m_buyGoods.ConfigData.Name;
            //购物金额
            m_txtMoney= lfGo.ActiveTransform.Find("imgbg/imgGoodsbg/txtMoney").GetComponent<Text>();
            ReflashGoodsMoney();

            //倒计时
            m_txtSecondTips = lfGo.ActiveTransform.Find("imgbg/imgDiscountbg/txtSecondTips").GetComponent<Text>();
            m_txtSecond = lfGo.ActiveTransform.Find("imgbg/imgDiscountbg/txtSecond").GetComponent<Text>();
            m_txtSecond.text = InitConfig.furnitureFair_Bargain_Time.ToString() + "S";

            ShowSecondTips(true);
            //划区域长度为500
            var totalSpace = 500f;
            //三个折扣
            m_leftDiscountPrice = (int)(m_goodsMoney * InitConfig.FurnitureFair_Bargain_Scale1_percent);
            m_centerDiscountPrice = (int)(m_goodsMoney * InitConfig.FurnitureFair_Bargain_Scale3_percent);
            m_rightDiscountPrice = (int)(m_goodsMoney * InitConfig.FurnitureFair_Bargain_Scale2_percent);

            //划区域       
            var scale1Line = totalSpace * InitConfig.FurnitureFair_Bargain_Scale1_scale;

            var imgLeftArea = lfGo.ActiveTransform.Find("imgbg/imgDiscountbg/imgLeftArea").GetComponent<RectTransform>();
            imgLeftArea.sizeDelta = new Vector2(scale1Line, imgLeftArea.sizeDelta.y);
            imgLeftArea.Find("txtLeft").GetComponent<Text>().text = "-" + m_leftDiscountPrice.ToString();

            var scale2Line = totalSpace * InitConfig.FurnitureFair_Bargain_Scale2_scale;

            var imgRightArea = lfGo.ActiveTransform.Find("imgbg/imgDiscountbg/imgRightArea").GetComponent<RectTransform>();
            imgRightArea.sizeDelta = new Vector2(scale2Line, imgRightArea.sizeDelta.y);
            imgRightArea.Find("txtRight").GetComponent<Text>().text = "-" + m_rightDiscountPrice.ToString();

            var scale3Line = totalSpace * InitConfig.FurnitureFair_Bargain_Scale3_scale;

            var imgCenterArea = lfGo.ActiveTransform.Find("imgbg/imgDiscountbg/imgCenterArea").GetComponent<RectTransform>();
            imgCenterArea.sizeDelta = new Vector2(scale3Line, imgCenterArea.sizeDelta.y);
            imgCenterArea.Find("txtCenter").GetComponent<Text>().text = "-" + m_centerDiscountPrice.ToString();

            var area1And2And3 = imgLeftArea.sizeDelta.x + imgCenterArea.sizeDelta.x + imgRightArea.sizeDelta.x;
            var freeSpace = totalSpace - area1And2And3;

            var totalScale = InitConfig.FurnitureFair_Bargain_Scale1_scale + InitConfig.FurnitureFair_Bargain_Scale2_scale + InitConfig.FurnitureFair_Bargain_Scale3_scale;

            var randomSpace1 = freeSpace * InitConfig.FurnitureFair_Bargain_Scale1_scale / totalScale;
            var randomSpace3 = freeSpace * InitConfig.FurnitureFair_Bargain_Scale3_scale / totalScale;
            var randomSpace2 = freeSpace * InitConfig.FurnitureFair_Bargain_Scale2_scale / totalScale;

            var startLeftPos = 15;

            var randomPos = Random.Range(startLeftPos, startLeftPos + randomSpace1);

            imgLeftArea.anchoredPosition = new Vector2(randomPos, imgLeftArea.anchoredPosition.y);

            leftAreaStart = imgLeftArea.anchoredPosition.x;
            leftAreaEnd = leftAreaStart + scale1Line;

            var start2Pos = startLeftPos + imgLeftArea.sizeDelta.x + randomSpace1;
            var randomCenterArea = Random.Range(start2Pos, start2Pos + randomSpace3);

            imgCenterArea.anchoredPosition = new Vector2(randomCenterArea, imgCenterArea.anchoredPosition.y);

            centerAreaStart = imgCenterArea.anchoredPosition.x;
            centerAreaEnd = centerAreaStart + scale3Line;

            var start3Pos = start2Pos + imgCenterArea.sizeDelta.x + randomSpace3;
            var randomRight = Random.Range(start3Pos, start3Pos + randomSpace2);
            imgRightArea.anchoredPosition = new Vector2(randomRight, imgRightArea.anchoredPosition.y);

            rightAreaStart = imgRightArea.anchoredPosition.x;
            rightAreaEnd = rightAreaStart + scale2Line;
            //箭头
            m_imgArrow = lfGo.ActiveTransform.Find("imgbg/imgDiscountbg/ImgArrow").GetComponent<RectTransform>();



            //讨价
            m_imgDiscount = lfGo.ActiveTransform.Find("imgbg/imgDiscount");
            PointerClickListener.Get(m_imgDiscount.gameObject).onClick = OnDiscount;

            var lookAd = lfGo.ActiveTransform.Find("imgLookAd");
            m_imgLookAd = lookAd;
            //正常状态
            m_imgNormal = m_imgLookAd.Find("imgNormal");
            // Both the normal and the gray art call OnLookAdDiscount, which refuses once the ad
            // limit is reached.
            PointerClickListener.Get(m_imgNormal).onClick = OnLookAdDiscount;
            //非状态
            m_imgGray = m_imgLookAd.Find("imgGray");
            PointerClickListener.Get(m_imgGray).onClick = OnLookAdDiscount;

            m_txtLookAd = m_imgNormal.Find("txtLookAd").GetComponent<Text>();
            m_txtLookAdGray = m_imgGray.Find("txtLookAd").GetComponent<Text>();
            ReflashAdTimes();

            var imgBuy = m_imgLookAd.Find("imgBuy").GetComponent<Image>();
            // The buy button sits inside the ad panel, so buying is offered only while that panel
            // shows.
            PointerClickListener.Get(imgBuy.gameObject).onClick = OnOkBuy;

            m_txtDiscount = lfGo.ActiveTransform.Find("imgbg/txtDiscount").GetComponent<Text>();
            m_txtDiscount.gameObject.SetActive(true);
            ReflashEndDiscount();


            // Starts the pointer, resuming the shared task if an earlier round paused it. It then
            // creates and starts a fresh countdown and shows the bargain button rather than the ad
            // panel.
            m_arrowMoving = true;
            if (m_taskArrowMoving.Paused)
            {
                m_taskArrowMoving.Resume();
            }
            else
            {
                m_taskArrowMoving.Start();
            }

            m_taskTimeSeconding = new Task(System.DateTime.Now.Ticks.ToString(), ReflashDiscountSecond(), false);

            TaskDiscountWaiting(3);
            ShowAdDiscount(false);
        }

        /// <summary>
        /// The only entry point to the countdown task. Flag 2 also hides the countdown texts, and
        /// any flag outside 0 to 3 does nothing.
        /// </summary>
        private void TaskDiscountWaiting(int flag)
        {
            Debug.Log("HomeExpoView.TaskDiscountWaiting " + flag.ToString());
            switch (flag)
            {
                //0:暂停 1恢复 2停止 3开始
                case 0: m_taskTimeSeconding.Pause(); break;
                case 1: m_taskTimeSeconding.Resume(); break;
                case 2: m_taskTimeSeconding.Stop(); ShowSecondTips(false); break;
                case 3: m_taskTimeSeconding.Start(); break;
            }
            
        }

        /// <summary>
        /// Called after a good is destroyed or sold, and acts only when the manager reports a
        /// BuyItemConfig. ShowExpoUnlockGoods carries true when the popup opens and false when it
        /// closes.
        /// </summary>
        private void ShowUnlockGoods()
        {
            var itemConfig = HomeExpoDataManager.Instance.BuyItemConfig;
            if (itemConfig != null)
            {
                m_foUnlockGoods = m_pool.SpawnOut("HomeExpoUnlockGoods", MonoSingleton<UIManager>.Instance.uiCanvasPopupBox);
                m_foUnlockGoods.ActiveTransform.localPosition = Vector3.zero;

                var lftxt = m_foUnlockGoods.ActiveTransform.Find("imgTitle/txtGoods").GetComponent<Text>();
                lftxt.text = itemConfig.Name;

                var imgGoods = m_foUnlockGoods.ActiveTransform.Find("imgGoods").GetComponent<Image>();
                imgGoods.sprite = itemConfig.iconSprite;

                var imgOk = m_foUnlockGoods.ActiveTransform.Find("imgOk").GetComponent<Image>();
                PointerClickListener.Get(imgOk.gameObject).onClick = OnUnLockGoodsClick;

                Singleton<SignalManager>.Instance.ShowExpoUnlockGoods.Dispatch(true);
                Debug.Log("HomeExpoView.ShowUnlockGoods 显示已解锁的物品 ");
            }
        }

        private void OnUnLockGoodsClick(GameObject trans)
        {
            if (m_foUnlockGoods != null)
            {
                m_pool.SpawnIn(m_foUnlockGoods);
            }

            Singleton<SignalManager>.Instance.ShowExpoUnlockGoods.Dispatch(false);
        }

        /// <summary>
        /// Recovers the seller id and goods index from the "id_index" name set in LoadItem and
        /// stores the selection in the m_buy* fields. The starting price is Discount when it is
        /// above 0, otherwise Price; Price 500 with Discount 400 starts at 400. The manager then
        /// decides between bargaining and direct purchase.
        /// </summary>
        private void OnGoodsItemClick(GameObject trans)
        {
            var strName = trans.name.Split('_');
            var id = int.Parse(strName[0]);
            var index = int.Parse(strName[1]);
            m_buyData = Singleton<HomeExpoDataManager>.Instance.Get(id);
            m_buyGoods = m_buyData.GetGoods(index);
            m_goodsMoney = m_buyGoods.ConfigData.Discount <= 0 ? m_buyGoods.ConfigData.Price : m_buyGoods.ConfigData.Discount;
            m_buyGo = trans;

            if (Singleton<HomeExpoDataManager>.Instance.IsTriggerBargaining())
            {
                ShowDiscountUI(trans);
            }
            else
            {
                ShowBuyGoodsUI(trans);
            }
        }

        /// <summary>
        /// Sends the destroy request, returns the purchase panel and may show the unlock popup.
        /// </summary>
        private void OnGoodsDestoryClick(GameObject trans)
        {
            HomeExpoDataManager.Instance.RequestDestroyGoods(m_buyData, m_buyGoods);
            m_pool.SpawnIn(m_buyFo);
            ShowUnlockGoods();
        }

        /// <summary>
        /// lockUpdateGold is raised before the sell request; the ad sell path also raises it,
        /// before the ad shows.
        /// </summary>
        private void OnGoodsSellClick(GameObject trans)
        {
            Singleton<SignalManager>.Instance.lockUpdateGold.Dispatch(true);
            HomeExpoDataManager.Instance.RequestSellGoods(m_buyData, m_buyGoods);
            m_pool.SpawnIn(m_buyFo);
            ShowUnlockGoods();
            AudioManager.Instance.PlayEffect("jbh_sell");
            if (m_foTrueFx != null)
            {
                m_pool.SpawnIn(m_foTrueFx);
            }
        }

        private void OnGoodsAdSellClick(GameObject trans)
        {
            Singleton<SignalManager>.Instance.lockUpdateGold.Dispatch(true);
            AdManager.Instance.ShowAd(11301);
        }

        /// <summary>
        /// Routes by ad type. 11301 completes an ad sale the same way OnGoodsSellClick does. 11201
        /// counts the ad, gives back one used turn and restarts the pointer and countdown with the
        /// bargain button visible. 11101 requests a new stall; other ids are ignored.
        /// </summary>
        private void OnAdClose(AdData data)
        {
            Debug.Log("HomeExpoView.OnAdClose ");
            if (data.typeId == 11301)
            {
                //出售
                HomeExpoDataManager.Instance.RequestAdSellGoods(m_buyData, m_buyGoods);
                m_pool.SpawnIn(m_buyFo);
                ShowUnlockGoods();
                AudioManager.Instance.PlayEffect("jbh_sell");
                if (m_foTrueFx != null)
                {
                    m_pool.SpawnIn(m_foTrueFx);
                }
            }
            else if (data.typeId == 11201)
            {
                m_lookAdCount++;
                ShowAdDiscount(false);
                m_discountedCount--;
                ReflashEndDiscount();
                m_taskArrowMoving.Resume();
                TaskDiscountWaiting(1);
            }
            else if (data.typeId == 11101)
            {
                HomeExpoDataManager.Instance.RequestLookAdGetStall();
                ShowRedPoint();
            }

        }

        private void OnAddPlayerMoney(GameObject trans)
        {
            AdManager.Instance.ShowTimeLimitGiftPopupBox(2002);
        }

        private void OnLookAdGetStall(GameObject trans)
        {
            // The stall ad is shown only when the manager reports at least one stall not yet
            // obtained; otherwise a message is shown instead.
            var count = HomeExpoDataManager.Instance.GetUnGetStallCount();
            if (count <= 0)
            {
                PopupBoxManager.ShowFlutterPopupBox("还没有新的卖家可供获取!");
                return;
            }

            AdManager.Instance.ShowAd(11101);
        }

        /// <summary>
        /// 讨价还价
        /// </summary>
        /// <param name="trans"></param>
        private void OnDiscount(GameObject trans)
        {
            // Presses within 0.75 s of the last accepted one are ignored.
            if (m_btnDiscounter >= m_btnDiscountInterval)
            {
                m_btnDiscounter = 0f;
                // The pointer is paused before its position is read, so the tested x is where it
                // stood at the press. Every accepted press consumes a turn, whether or not it hits
                // a band.
                m_taskArrowMoving.Pause();
                m_discountedCount++;
                ReflashEndDiscount();

                var discountPrice = 0;

                // The pointer x is shifted by 17 before testing. Bands are tested in the order
                // left, right, center and the first match wins; no match leaves the cut at 0.
                var arrowPos = m_imgArrow.anchoredPosition.x + 17f;

                if (arrowPos >= leftAreaStart && arrowPos <= leftAreaEnd)
                {
                    discountPrice = m_leftDiscountPrice;
                    m_discountPercent += InitConfig.FurnitureFair_Bargain_Scale1_percent;
                }
                else if (arrowPos >= rightAreaStart && arrowPos <= rightAreaEnd)
                {
                    discountPrice = m_rightDiscountPrice;
                    m_discountPercent += InitConfig.FurnitureFair_Bargain_Scale2_percent;
                }
                else if (arrowPos >= centerAreaStart && arrowPos <= centerAreaEnd)
                {
                    discountPrice = m_centerDiscountPrice;
                    m_discountPercent += InitConfig.FurnitureFair_Bargain_Scale3_percent;
                }

                Debug.Log("HomeExpoView.OnDiscount " + m_discountPercent.ToString());
                // On a hit, the countdown pauses and the button hides while ReflashDiscountValue
                // animates the cut and then resumes or ends the round. On a miss with no turns
                // left, the round ends on the ad/buy panel; otherwise the pointer and countdown
                // resume at once.
                if (discountPrice > 0)
                {
                    Debug.Log("HomeExpoView.OnDiscount ok pause ");
                    TaskDiscountWaiting(0);
                    AudioManager.Instance.PlayEffect("jbh_bargainsuccess");
                    ShowDiscount(false);
                    new Task(System.DateTime.Now.Ticks.ToString(), ReflashDiscountValue(discountPrice));
                }
                else
                {
                    Debug.Log("HomeExpoView.OnDiscount nook Resume ");

                    PopupBoxManager.ShowFlutterPopupBox("没有砍到价格!");
                    if (!HasDiscount())
                    {
                        TaskDiscountWaiting(0);
                        m_txtDiscount.gameObject.SetActive(false);
                        ShowAdDiscount(true);
                    }
                    else
                    {
                        m_taskArrowMoving.Resume();
                        TaskDiscountWaiting(1);
                    }
                    AudioManager.Instance.PlayEffect("jbh_bargainfailure");
                }

            }
        }

        /// <summary>
        /// Stops the countdown before the ad plays; the extra turn is granted in OnAdClose.
        /// </summary>
        private void OnLookAdDiscount(GameObject trans)
        {
            if (m_lookAdCount >= InitConfig.furnitureFair_Bargain_AD_Turn)
            {
                PopupBoxManager.ShowFlutterPopupBox("已到达观看广告上限!");
                return;

            }

            TaskDiscountWaiting(2);
            AdManager.Instance.ShowAd(11201);
        }

        /// <summary>
        /// If the bargained price is affordable, saves m_discountPercent on the good, capped at 1
        /// (hits of 0.4, 0.4 and 0.3 store 1). It then stops the countdown, returns the popup and
        /// calls ShowBuyGoodsUI, which checks money again and replaces m_buyFo.
        /// </summary>
        private void OnOkBuy(GameObject trans)
        {
            if (Singleton<GameData>.Instance.CheckMoney(itemId, m_goodsMoney))
            {
                m_buyGoods.Discount = m_discountPercent > 1 ? 1 : m_discountPercent;

                TaskDiscountWaiting(2);
                m_pool.SpawnIn(m_buyFo);
                ShowBuyGoodsUI(trans);
            }
            else
            {

                // When money is short and ad 2002 has reached its TimesLimit, the popup closes
                // with a message. Otherwise the deficit popup opens and the bargain popup moves to
                // first sibling, which UGUI draws beneath its siblings.
                var adData = AdManager.Instance.GetAd(2002);
                if (adData.curShowCount >= adData.config.TimesLimit)
                {
                    PopupBoxManager.ShowFlutterPopupBox("不够钱买哦!");                    
                    m_pool.SpawnIn(m_buyFo);
                }
                else
                {
                    AdManager.Instance.ShowHomeExpoMoneyDeficitPopupBox();
                    m_buyFo.ActiveTransform.SetAsFirstSibling();
                }
            }
        }

        /// <summary>
        /// Receives the activity time string requested in Awake.
        /// </summary>
        private void ShowReflashTime(string txtime)
        {
            m_txtReflash.text = txtime;
        }

        /// <summary>
        /// Asks for confirmation through ActivityConfirmWinSignal with id 1002. Only the exit
        /// callback closes the view; staying does nothing.
        /// </summary>
        void OnBack(GameObject trans)
        {
            Debug.Log("HomeExpoView.OnBack");
            ActivitySignal.ActivityConfirmWinSignal.Dispatch(1002, OnExitActived, OnStayActived);
        }

        void OnExitActived()
        {
            ContextBase<HomeExpoContext>.Instance.CloseView<HomeExpoView>(true);
        }

        void OnStayActived()
        {
        }
    }
}
