/*
 * Shows a scrollable list of pavilion challenges built from PavilionConfig rows, plus a separate
 * home panel for the config with ChallengeType 2 and a popup for collecting accumulated reward. On
 * the first enable, the InitView coroutine clones one Exhibition per non-home config, one per
 * frame, and then asks the model for the pavilion list. Later enables only repeat that request.
 * The server state comes back through the two UpdateView overloads, which pass each state to
 * Exhibition.SetState, refresh the home panel and then tween the scroll view to a chosen entry.
 * The isInit, isOpenHome and noMove flags are shared between the coroutines, the update methods
 * and OnEnable/OnDisable.
 */
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;
using ProtoVO;
using DG.Tweening;


#region using Header

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using ILRuntime.CLR.Method;
using Newtonsoft.Json;
using Tiny.UIFrame;
using Tiny.Utility;
using Tiny.Timers;

#endregion

namespace Tiny.Gamelogic
{
    /// <summary>
    /// View bound to ExhibitionModel through BindingContext. List entries are identified by their
    /// config TypeId, which is also used as the name of each cloned GameObject.
    /// </summary>
    public class ExhibitionView : UnityGuiView<ExhibitionModel>
    {
        /// <summary>
        /// One Exhibition per non-home PavilionConfig. Every lookup goes through Find on
        /// config.TypeId, which yields null when no entry matches.
        /// </summary>
        private List<Exhibition> itemList = new List<Exhibition>();

        [UIPath("Image/CloseBtn")] public PointerClickListener closeBtn;

        [UIPath("BgRoot/RewardBtn")] public PointerClickListener rewardBtn;
        /// <summary>
        /// Red dot on the reward button, re-evaluated every second in SetAllReward from
        /// IsMaxMoneyShowRed.
        /// </summary>
        [UIPath("BgRoot/RewardBtn/Red")] public GameObject redObj;
        [UIPath("BgRoot/ScrollView")] public ScrollRect scrollRect;
        [UIPath("BgRoot/ScrollView/Viewport/Content")] public RectTransform itemRoot;
        /// <summary>
        /// Template row, hidden in OnInjectComplete and cloned under itemRoot once for each
        /// pavilion.
        /// </summary>
        [UIPath("BgRoot/ScrollView/Viewport/Content/Item")] public GameObject itemCache;

        [UIPath("BgRoot/Home/UnLock")] public GameObject homeUnLock;
        [UIPath("BgRoot/Home/UnLock/Fineness")] public Text fineness;
        [UIPath("BgRoot/Home/UnLock/TicketItem")] public GameObject ourHomeTicket;
        [UIPath("BgRoot/Home/UnLock/EnterBuildBtn")] public PointerClickListener enterBuildBtn;
        [UIPath("BgRoot/Home/Lock")] public GameObject homeLock;
        [UIPath("BgRoot/Home/Lock/UnEnterBtn")] public PointerClickListener unEnterHomeBtn;
        [UIPath("BgRoot/Home/Lock/EnterBtn")] public PointerClickListener enterHomeBtn;
        /// <summary>
        /// Total collectable reward, refreshed once per second through SetAllReward.
        /// </summary>
        [UIPath("BgRoot/RewardBtn/TicketItem/Info")] public Text allRewardTex;

        public PopTip popTip;

        /// <summary>
        /// When true, UpdateView scrolls to the entry named by the home config's skip parameter
        /// instead of the first actionable challenge. It is cleared in OnDisable, but only while in
        /// the MainGame state.
        /// </summary>
        public bool isOpenHome;
        /// <summary>
        /// Suppresses the automatic scroll in the non-home branch of UpdateView. It is reset
        /// together with isOpenHome in OnDisable.
        /// </summary>
        public bool noMove;

        /// <summary>
        /// Set once InitView has built the list and sent the first list request. OnEnable uses it
        /// to choose between building the list and re-requesting it, and StartActiveEffect waits on
        /// it.
        /// </summary>
        public bool isInit;

        /// <summary>
        /// Runs after the UIPath fields are injected. The template row is hidden so only clones
        /// show, PopTip wraps the child "PopTip" and starts hidden, and all five buttons share one
        /// OnClick that tells them apart by sender.
        /// </summary>
        public override void OnInjectComplete(List<object> components)
        {
            base.OnInjectComplete(components);

            itemCache.SetActive(false);

            popTip = new PopTip(obj.transform.Find("PopTip").gameObject);
            popTip.obj.SetActive(false);

            closeBtn.onClick += OnClick;
            rewardBtn.onClick += OnClick;
            enterHomeBtn.onClick += OnClick;
            enterBuildBtn.onClick += OnClick;
            unEnterHomeBtn.onClick += OnClick;
        }

        /// <summary>
        /// Builds the list over several frames and then requests the data. The guard assumes
        /// exactly one home config: with 10 configs, 9 built entries counts as complete and the
        /// whole body is skipped, so no request is sent from here. Configs with ChallengeType 2 are
        /// skipped without waiting a frame, and every built row waits one frame before the next.
        /// </summary>
        IEnumerator InitView()
        {


            List<PavilionConfig> cfgList = ConfigManager.Instance.GetDataList<PavilionConfig>();
            // The negated comparison sorts by TypeId in descending order, e.g. 3,1,2 becomes
            // 3,2,1. Instantiate appends each clone as the last child, so higher ids come first in
            // the content.
            cfgList.Sort((x, y) => -x.TypeId.CompareTo(y.TypeId));
            if (itemList.Count != cfgList.Count - 1)
            {
                for (int i = 0; i < cfgList.Count; i++)
                {
                    var cfg = cfgList[i];

                    // The home config is shown in the separate Home panel, not as a row.
                    if (cfg.ChallengeType == 2)
                    {
                        continue;
                    }

                    // Skips configs that already have a row, so a later run never clones a
                    // pavilion twice.
                    if (itemList.Find(x => x.config.TypeId.Equals(cfg.TypeId)) != null)
                    {
                        continue;
                    }

                    GameObject go = GameObject.Instantiate(itemCache, itemRoot);
                    go.name = cfg.TypeId.ToString();
                    go.SetActive(true);
                    Exhibition item = new Exhibition(go, cfg);
                    // Placeholder state 1 until the list response reaches UpdateView and sets the
                    // real state.
                    item.SetState(1);
                    itemList.Add(item);
                    //等下一帧
                    yield return 1;
                }

                //获取展馆列表数据
                BindingContext.ReqPavilionList();
                // Set only after the request is sent, so StartActiveEffect cannot run before every
                // row exists.
                isInit = true;

            }
        }

        /// <summary>
        /// 更新所有展馆
        /// </summary>
        /// <param name="pavilionDatas"></param>
        public void UpdateView(List<PavilionData> pavilionDatas)
        {
            // Applies each server entry to its row. Home entries are skipped here because
            // UpdateHome below reads the home state from BindingContext instead.
            for (int i = 0; i < pavilionDatas.Count; i++)
            {
                var data = pavilionDatas[i];
                var cfg = ConfigManager.Instance.Get<PavilionConfig>(data.id);
                
                if (cfg.ChallengeType != 2)
                {
                    // The Find result is used directly, so each non-home id in the data must
                    // already have a row.
                    itemList.Find(x => x.config.TypeId.Equals(data.id)).SetState(data.state);
                }

            }

            UpdateHome();

            //这里要更新界面位置
            //有2个情况
            //如果是从主界面点击过来的
            if (isOpenHome)
            {
                // The home config's SkipId leads to a SkipConfigData whose Par string is parsed as
                // the TypeId of the row to focus, e.g. Par "1005" focuses the row named 1005.
                var cfgHome = ConfigManager.Instance.GetDataList<PavilionConfig>().Find(x => x.ChallengeType.Equals(2));
                var skipCfg = ConfigManager.Instance.Get<SkipConfigData>(cfgHome.SkipId);
                var item = itemList.Find(x => x.config.TypeId.Equals(int.Parse(skipCfg.Par))).obj.transform;
                // Only the y of the computed normalized position is used. The scroll view is
                // tweened vertically to it over 0.1 seconds.
                Vector2 index = UIUtil.GetScrollRectFocusOnRTHV(scrollRect, new Vector2(0, 0.5f),
                    item.GetComponent<RectTransform>(),
                    new Vector2(0.5f, 0.5f));
                scrollRect.DOVerticalNormalizedPos(index.y, 0.1f);
            }

            //如果刚刷新界面
            //如果刚解锁了奖励，就会往下滚了
            else
            {
                // Picks the first entry, in server order, with ChallengeType 1 whose state is
                // UNLOCK, ENTER or REWARD, i.e. a challenge the player can act on. If none
                // matches, nothing scrolls.
                var data = pavilionDatas.Find(x => (x.state.Equals((int)PavilionState.UNLOCK) || x.state.Equals((int)PavilionState.ENTER) || x.state.Equals((int)PavilionState.REWARD)) && ConfigManager.Instance.Get<PavilionConfig>(x.id).ChallengeType.Equals(1));
                if (data != null)
                {
                    // Also requires ChallengeType 1, which always holds for a data entry chosen
                    // above. The lookup is null only when that id has no row.
                    var item = itemList.Find(x => x.config.TypeId.Equals(data.id) && x.config.ChallengeType.Equals(1));
                    if (!noMove)
                    {
                        if (item != null)
                        {
                            var item1 = item.obj.transform;

                            Vector2 index = UIUtil.GetScrollRectFocusOnRTHV(scrollRect, new Vector2(0, 0.5f),
                                item1.GetComponent<RectTransform>(),
                                new Vector2(0.5f, 0.5f));
                            scrollRect.DOVerticalNormalizedPos(index.y, 0.1f);
                        }
                        else
                        {
                            // Normalized vertical position 0 is the bottom of a ScrollRect.
                            scrollRect.DOVerticalNormalizedPos(0, 0.1f);
                        }
                    }
                    
                }
                

            }

            
            


        }

        /// <summary>
        /// 更新单个展馆
        /// </summary>
        public void UpdateView(PavilionData pavilionData)
        {
            // For the home config the passed state is ignored, because UpdateHome re-reads
            // BindingContext.HomeState.
            var cfg = ConfigManager.Instance.Get<PavilionConfig>(pavilionData.id);
            if (cfg.ChallengeType == 2)
            {
                UpdateHome();
                return;
            }

            itemList.Find(x => x.config.TypeId.Equals(pavilionData.id)).
                SetState(pavilionData.state);
        }



        /// <summary>
        /// Switches the Home panel on BindingContext.HomeState. In state 2 it shows the lock panel
        /// with an inactive button naming the prerequisite challenge. In state 3 it shows the lock
        /// panel with the enter button. In state 5 it shows the unlocked panel with fineness and
        /// reward rate. Any other value leaves both panels as they were.
        /// </summary>
        void UpdateHome()
        {
            var cfgHome = ConfigManager.Instance.GetDataList<PavilionConfig>().Find(x => x.ChallengeType.Equals(2));
            Debug.LogWarning("更新我的家状态 state="+BindingContext.HomeState());
            switch (BindingContext.HomeState())
            {
                case 2:
                    homeUnLock.SetActive(false);
                    homeLock.SetActive(true);
                    unEnterHomeBtn.gameObject.SetActive(true);
                    enterHomeBtn.gameObject.SetActive(false);

                    // The home config's UnlockCond is read as the PavilionConfig id of the
                    // prerequisite challenge. Its ChallengeTitle fills the "完成…解锁" text.
                    var exTaskCfg = ConfigManager.Instance.Get<PavilionConfig>(cfgHome.UnlockCond);
                    unEnterHomeBtn.GetComponentInChildren<Text>().text = "完成" + exTaskCfg.ChallengeTitle + "解锁";
                    break;
                case 3:
                    homeUnLock.SetActive(false);
                    homeLock.SetActive(true);
                    unEnterHomeBtn.gameObject.SetActive(false);
                    enterHomeBtn.gameObject.SetActive(true);
                    break;

                case 5:
                    homeUnLock.SetActive(true);
                    homeLock.SetActive(false);

                    // Reads attribute 77001 from BuildModel. Its totalComfort is floored before
                    // formatting with MoneyChange.
                    var expValCfg = MonoSingleton<BuildModel>.Instance.GetAttribute(77001);
                    fineness.text = "我家精美度：" + Tools.MoneyChange(Mathf.FloorToInt(expValCfg.totalComfort));

                    // CountReward is shown as a per-minute rate.
                    ourHomeTicket.transform.Find("Info").GetComponent<Text>().text = Tools.MoneyChange(BindingContext.CountReward()) + "/分钟";
                    break;
            }
        }

        
        /// <summary>
        /// Refreshes everything derived from the collectable total. It is called every second by
        /// UpdatePerSecond and again just before the popup opens. The cooldown material's _CD value
        /// is CountTotalRewardPer scaled by 0.65, e.g. 0.5 gives 0.325.
        /// </summary>
        public void SetAllReward()
        {
            int val = BindingContext.CountTotalReward();

            allRewardTex.text = Tools.MoneyChange(val);

            popTip.rewardTex.text = "x" + Tools.MoneyChange(val);

            popTip.cdMat.SetFloat("_CD", BindingContext.CountTotalRewardPer() * 0.65f);

            redObj.SetActive(BindingContext.IsMaxMoneyShowRed());
        }

        /// <summary>
        /// Returns null when no row was built for the id.
        /// </summary>
        public Exhibition GetExhibitionItem(int id)
        {
            return itemList.Find(x => x.config.TypeId.Equals(id));
        }

        #region 	OnClick	ui点击事件处理        

        /// <summary>
        /// 显示展馆特效
        /// </summary>
        /// <param name="par"></param>
        public void ActiveEffect(int par)
        {
            // Runs as a coroutine so it may be called before InitView has finished.
            StartCoroutine(StartActiveEffect(par));
        }

        /// <summary>
        /// Polls isInit once per frame before touching itemList. It then spawns the "Xiao_fx_5"
        /// effect on the row at offset (0, 115) with scale (27, 37, 1), hands it to DestroyInstance
        /// with 3, and scrolls the row into focus.
        /// </summary>
        IEnumerator StartActiveEffect(int par)
        {

            while (true)
            {
                if (isInit)
                {
                    break;
                }

                yield return 1;
            }
            
            // par must be the TypeId of a built row, because the next line uses the result
            // directly.
            var item = itemList.Find(x => x.config.TypeId.Equals(par));
            var root = item.obj.transform;
            var go = resourceLoader.Instantiate("Xiao_fx_5", root);
            go.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 115f);
            go.transform.localScale =new Vector3(27, 37, 1);
            resourceLoader.DestroyInstance(go, 3);



            //移动镜头
            MonoSingleton<UIManager>.Instance.ShowMask();
            // The mask shown just above is hidden only in the tween's OnComplete, after the 0.1 s
            // delay plus the 0.1 s tween. DOKill first stops any scroll tween already running,
            // such as one started by UpdateView, so the two do not fight.
            vp_Timer.In(0.1f, () =>
            {
                scrollRect.DOKill();
                Vector2 index = UIUtil.GetScrollRectFocusOnRTHV(scrollRect, new Vector2(0, 0.5f),
                    root.GetComponent<RectTransform>(),
                    new Vector2(0.5f, 0.5f));
                scrollRect.DOVerticalNormalizedPos(index.y, 0.1f).OnComplete(()=> {
                    MonoSingleton<UIManager>.Instance.HideMask();
                });
            });



        }



        /// <summary>
        /// Each branch compares the sender with one button's GameObject. The checks are independent
        /// ifs, not else-ifs.
        /// </summary>
        private void OnClick(GameObject go)
        {
            if (go.Equals(rewardBtn.gameObject))
            {
                // With nothing to collect, only a floating message appears and the popup stays
                // closed.
                if (BindingContext.CountTotalReward() <= 0)
                {
                    PopupBoxManager.ShowFlutterPopupBox("没有可领取的收益!");
                    return;
                }
                // Refreshes before showing, so the popup does not show a value up to a second old.
                SetAllReward();
                popTip.obj.SetActive(true);
            }

            if (go.Equals(enterBuildBtn.gameObject))
            {
                Hide();
                // The exTask flag is set before OpenBuildingSignal is dispatched with 153001.
                MonoSingleton<BuildManager>.Instance.exTask = true;
                BattleServerSignal.OpenBuildingSignal.Dispatch(153001);
            }

            if (go.Equals(enterHomeBtn.gameObject))
            {
                Hide();
                Singleton<SignalManager>.Instance.RestoreMainCityBtn.Dispatch();
                // Uses the first BuildingBaseConfig of type ENTRANCE, then moves the camera to it
                // and dispatches a house click for it.
                var preBuildCfg = ConfigManager.Instance.GetDataList<BuildingBaseConfig>().Find(x => x.Type.Equals((int)EBuildingType.ENTRANCE));
                MonoEngine.MonoSingleton<BattleManager>.Instance.CameraMoveToBuild(preBuildCfg.TypeId);
                BattlesSignal.onClickHouse.Dispatch(preBuildCfg.TypeId);
            }

            if (go.Equals(closeBtn.gameObject))
            {
                Hide();
                Singleton<SignalManager>.Instance.RestoreMainCityBtn.Dispatch();
            }
        }
        #endregion	

        #region 	UnityHook	Unity生命周期函数(Awake,Start,Update,FixedUpdate,LateUpdate) 
        

        /// <summary>
        /// Removes PopTip's handler from the AdManager singleton and stops scroll tweens on the
        /// destroyed ScrollRect.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            popTip.Destroy();

            scrollRect.DOKill();
        }

        /// <summary>
        /// Ticks the reward display once per second.
        /// </summary>
        protected override void UpdatePerSecond()
        {
            base.UpdatePerSecond();
            SetAllReward();
        }

        /// <summary>
        /// The first enable builds the list through InitView. Later enables only request fresh
        /// data, which then reaches UpdateView. The tenant info hidden here is shown again in
        /// OnDisable.
        /// </summary>
        void OnEnable()
        {
            //解决当刷新之后展馆换了位置
            scrollRect.enabled = true;

            PlayerInfoContext.Instance.GetView<PlayerInfoView>().tenantInfo.SetActive(false);

            if (isInit)
            {
                //这里会导致界面抖动
                BindingContext.ReqPavilionList();
            }
            else
            {
                StartCoroutine(InitView());
            }
        }

        /// <summary>
        /// Leaving for a state other than MainGame returns early. In that case the flags keep their
        /// values, tenant info stays hidden and RestoreMainCityBtn is not dispatched.
        /// </summary>
        void OnDisable()
        {

            //进入pk时销毁不做发送
            if (MonoSingleton<GameManager>.Instance.curGameState != GameState.MainGame)
            {
                return;
            }

            isOpenHome = false;
            noMove = false;

            scrollRect.DOKill();

            PlayerInfoContext.Instance.GetView<PlayerInfoView>().tenantInfo.SetActive(true);
            Singleton<SignalManager>.Instance.RestoreMainCityBtn.Dispatch();
        }
        #endregion

        #region 	Nested class	ui组件

        /// <summary>
        /// Wraps one cloned row. The constructor finds its children by fixed paths, fills static
        /// text from the config and computes the idle reward label. SetState then decides which
        /// buttons, background and colors show.
        /// </summary>
        public class Exhibition
        {
            public GameObject obj;

            public PavilionConfig config;

            public Image bg;

            public Text nameTex;

            public Text infoTex;

            public Text rewardTex;
            public Text unLockTipTex;

            public Image icon;

            public GameObject reward;

            public GameObject ticketItem;

            public UIEventListener enterBtn;
            public UIEventListener unLockBtn;
            public UIEventListener receiveBtn;

            //状态1=未激活 
            private Sprite activeBg;

            /// <summary>
            /// The four sprites are taken from reference children in the constructor. The row
            /// background uses activeBg only in FINISH and disActiveBg in every other state.
            /// </summary>
            private Sprite disActiveBg;

            private Sprite activeUnLockBg;
            private Sprite disActiveUnLockBg;

            ExhibitionModel exhibitionModel
            {
                get { return ContextBase<ExhibitionContext>.Instance.GetModel<ExhibitionModel>(); }
            }

            ExhibitionView exhibitionView
            {
                get { return ContextBase<ExhibitionContext>.Instance.GetView<ExhibitionView>(); }
            }
            /// <summary>
            /// InitConfig 20 decides whether the idle reward is labeled per minute ("1") or per
            /// hour ("60").
            /// </summary>
            InitConfig initCycleConfig
            {
                get { return ConfigManager.Instance.Get<InitConfig>(20); }
            }

            public Exhibition(GameObject go, PavilionConfig cfg)
            {
                obj = go;

                config = cfg;

                bg = obj.GetComponent<Image>();

                icon = obj.transform.Find("Icon/Icon").GetComponent<Image>();

                nameTex = obj.transform.Find("Name").GetComponent<Text>();

                infoTex = obj.transform.Find("Info").GetComponent<Text>();

                rewardTex = obj.transform.Find("Reward/Info").GetComponent<Text>();

                enterBtn = UIEventListener.Get(obj.transform.Find("EnterBtn"));

                receiveBtn = UIEventListener.Get(obj.transform.Find("ReceiveBtn"));

                unLockBtn = UIEventListener.Get(obj.transform.Find("UnLock"));
                unLockTipTex = unLockBtn.transform.Find("UnLockTip/Text").GetComponent<Text>();

                reward = obj.transform.Find("Reward").gameObject;

                ticketItem = obj.transform.Find("TicketItem").gameObject;

                enterBtn.onClick += OnClick;
                receiveBtn.onClick += OnClick;
                unLockBtn.onClick += OnClick;

                //更新信息

                nameTex.text = cfg.ChallengeTitle;


                infoTex.text = cfg.ChallengeDec;

                // OnceReward is split on '_' and the second part is parsed as the amount, e.g.
                // "x_500_y" shows 500. A string without '_' would leave no index 1.
                rewardTex.text = Tools.MoneyChange(int.Parse(cfg.OnceReward.Split('_')[1]));

                var skillBuffData = TechnologyContext.Instance.GetBuffValue(BuffTarget.DECORATION_HANGUP, BuffEffectType.COIN_ADDITION);
                // The idle reward adds the technology buff: floor(IdleReward * (1 + y)) +
                // floor(x). For example, IdleReward 100, y 0.25 and x 10 give 125 + 10 = 135.
                int baseVal = Mathf.FloorToInt(config.IdleReward * (1 + skillBuffData.y)) + Mathf.FloorToInt(skillBuffData.x);
                // For any Value other than "1" or "60", the label keeps the prefab text.
                if (initCycleConfig.Value == "1")
                {
                    ticketItem.transform.Find("Info").GetComponent<Text>().text = baseVal.ToString() + "/分钟";
                }

                if (initCycleConfig.Value == "60")
                {
                    ticketItem.transform.Find("Info").GetComponent<Text>().text = baseVal.ToString() + "/小时";
                }



                activeBg = this.obj.transform.Find("ActiveBg").GetComponent<Image>().sprite;

                disActiveBg = this.obj.transform.Find("DisActiveBg").GetComponent<Image>().sprite;

                activeUnLockBg = unLockBtn.GetComponent<Image>().sprite;

                disActiveUnLockBg = unLockBtn.transform.Find("Gray").GetComponent<Image>().sprite;
            }

            /// <summary>
            /// The first switch sets the unlock button's text and tip by UnlockType: 1 uses the
            /// skip description with no tip, 2 uses "前往" and shows UnlockDec, and 3 uses "前往" with
            /// no tip. The state switch then sets visibility, and UNLOCK overwrites that text
            /// again. A state outside the five cases leaves the visuals unchanged.
            /// </summary>
            public void SetState(int state)
            {

                Debug.Log(config.TypeId+" 当前状态 ="+state);

                switch (config.UnlockType)
                {
                    case 1:
                        var skipCfg = ConfigManager.Instance.Get<SkipConfigData>(config.SkipId);
                        unLockBtn.transform.Find("Text").GetComponent<Text>().text = skipCfg.SkipDec;
                        unLockBtn.transform.Find("UnLockTip").gameObject.SetActive(false);
                        break;
                    case 2:
                        unLockBtn.transform.Find("Text").GetComponent<Text>().text = "前往";
                        unLockBtn.transform.Find("UnLockTip").gameObject.SetActive(true);
                        unLockTipTex.text = config.UnlockDec;
                        break;
                    case 3:
                        unLockBtn.transform.Find("Text").GetComponent<Text>().text = "前往";
                        unLockBtn.transform.Find("UnLockTip").gameObject.SetActive(false);
                        break;
                }
                
                switch ((PavilionState)state)
                {
                    // Locked: no buttons, the one-off reward preview is shown and the row is
                    // grayed.
                    case PavilionState.LOCK:

                        bg.sprite = disActiveBg;

                        enterBtn.gameObject.SetActive(false);
                        receiveBtn.gameObject.SetActive(false);
                        unLockBtn.gameObject.SetActive(false);

                        ticketItem.gameObject.SetActive(false);
                        reward.gameObject.SetActive(true);

                        SetGray();


                        break;

                    // Unlockable: only the unlock button shows, on a grayed row.
                    case PavilionState.UNLOCK:

                        bg.sprite = disActiveBg;

                        enterBtn.gameObject.SetActive(false);
                        receiveBtn.gameObject.SetActive(false);
                        unLockBtn.gameObject.SetActive(true);

                        ticketItem.gameObject.SetActive(false);
                        reward.gameObject.SetActive(true);

                        SetGray();

                        // Overrides the first switch. For level-gated rows the gray sprite and a
                        // requirement show, e.g. UnlockCond 12 gives "Lv.12解锁". Every other type
                        // shows the active sprite with "前往".
                        if (config.UnlockType==1)
                        {
                            unLockBtn.GetComponent<Image>().sprite = disActiveUnLockBg;
                            unLockBtn.transform.Find("Text").GetComponent<Text>().text = "Lv." + config.UnlockCond + "解锁";
                        }
                        else
                        {
                            unLockBtn.GetComponent<Image>().sprite = activeUnLockBg;
                            unLockBtn.transform.Find("Text").GetComponent<Text>().text =  "前往";
                        }

                        break;


                    // Playable: only the enter button shows, with normal colors.
                    case PavilionState.ENTER:
                        bg.sprite = disActiveBg;

                        enterBtn.gameObject.SetActive(true);
                        receiveBtn.gameObject.SetActive(false);
                        unLockBtn.gameObject.SetActive(false);

                        ticketItem.gameObject.SetActive(false);
                        reward.gameObject.SetActive(true);


                        SetNorml();

                        break;

                    // Completed but unclaimed: only the receive button shows.
                    case PavilionState.REWARD:

                        bg.sprite = disActiveBg;

                        enterBtn.gameObject.SetActive(false);
                        receiveBtn.gameObject.SetActive(true);
                        unLockBtn.gameObject.SetActive(false);

                        ticketItem.gameObject.SetActive(false);
                        reward.gameObject.SetActive(true);

                        SetNorml();

                        break;

                    // Claimed: the active background shows, and the idle reward ticket replaces
                    // the one-off reward.
                    case PavilionState.FINISH:

                        bg.sprite = activeBg;
                        enterBtn.gameObject.SetActive(false);
                        receiveBtn.gameObject.SetActive(false);
                        unLockBtn.gameObject.SetActive(false);

                        ticketItem.gameObject.SetActive(true);
                        reward.gameObject.SetActive(false);

                        SetNorml();

                        break;

                }
            }

            /// <summary>
            /// Enter jumps to the config's linked task, receive requests the reward and advances
            /// guide step 40009, and unlock either explains the level gate or opens the configured
            /// skip target.
            /// </summary>
            void OnClick(UIEventListener go, PointerEventData eventData)
            {
                if (go.Equals(enterBtn))
                {

                    //练习外流走主线
                    MonoSingleton<BuildManager>.Instance.exTask = true;


                    // The view is closed before GotoExbTaskTarget and the clickExhibition
                    // dispatch.
                    ContextBase<ExhibitionContext>.Instance.CloseView<ExhibitionView>(true);
                    var cfg = ConfigManager.Instance.Get<TaskListConfig>(config.LinkTask);
                    Singleton<TaskSysManager>.Instance.GotoExbTaskTarget(cfg);

                    ExhibitionSignal.clickExhibition.Dispatch(config.TypeId);

                }


                if (go.Equals(receiveBtn))
                {
                    exhibitionModel.ReqPavilionRewards(config.TypeId);
                    GuideSignal.guideStepSignal.Dispatch(40009);

                }

                if (go.Equals(unLockBtn))
                {
                    // SkipId 0 means there is nowhere to go, so only the level requirement message
                    // is shown.
                    if (config.SkipId == 0)
                    {
                        PopupBoxManager.ShowFlutterPopupBox("达到Lv."+config.UnlockCond+"解锁!");
                        return;
                    }

                    MonoSingleton<GameManager>.Instance.OpenContextFromConfig(config.SkipId);
                }

            }

            /// <summary>
            /// Applies GrayMaterial to every child Image, then clears it on the buttons and the
            /// unlock tip so they keep their own look. The tints are RGB bytes over 255, e.g.
            /// 194/255 ≈ 0.76.
            /// </summary>
            void SetGray()
            {
                bg.color = new Color(194 / 255f, 198 / 255f, 207 / 255f);
                foreach (var item in obj.GetComponentsInChildren<Image>())
                {
                    item.material = ContextBase<ExhibitionContext>.Instance.resourceLoader.LoadAsset<Material>("GrayMaterial");
                }

                enterBtn.GetComponent<Image>().material = null;
                receiveBtn.GetComponent<Image>().material = null;
                enterBtn.GetComponent<Image>().material = null;
                unLockBtn.GetComponent<Image>().material = null;
                unLockBtn.transform.Find("UnLockTip").GetComponent<Image>().material = null;
                unLockBtn.transform.Find("UnLockTip/Bg").GetComponent<Image>().material = null;

                nameTex.color = new Color(117 / 255f, 117 / 255f, 117 / 255f);
                icon.color = new Color(184 / 255f, 184 / 255f, 184 / 255f);
            }

            /// <summary>
            /// Clears the material on every child Image, undoing SetGray, and restores white
            /// background, black name and white icon.
            /// </summary>
            void SetNorml()
            {
                bg.color = Color.white;
                foreach (var item in obj.GetComponentsInChildren<Image>())
                {
                    item.material = null;
                }


                nameTex.color = Color.black;
                icon.color = Color.white;
            }

        }


        /// <summary>
        /// 领取弹窗
        /// </summary>
        public class PopTip
        {
            public GameObject obj;

            public Text rewardTex;

            /// <summary>
            /// The Renderer.material instance of the cooldown mesh. SetAllReward writes its _CD
            /// value every second.
            /// </summary>
            public Material cdMat;

            public PointerClickListener closeBtn;
            public PointerClickListener receiveBtn;
            public PointerClickListener adReceiveBtn;

            ExhibitionModel model
            {
                get { return ContextBase<ExhibitionContext>.Instance.GetModel<ExhibitionModel>(); }
            }

            /// <summary>
            /// Created once with 11501. OnAdComplete compares by reference, so only callbacks for
            /// this exact object grant the reward.
            /// </summary>
            AdData adData;

            /// <summary>
            /// Subscribes to AdManager.adCloseCallback, so Destroy must be called to unsubscribe,
            /// which ExhibitionView.OnDestroy does.
            /// </summary>
            public PopTip(GameObject go)
            {
                obj = go;
                rewardTex = obj.transform.Find("TicketItem/Info/Info").GetComponent<Text>();
                cdMat = obj.transform.Find("TicketItem/CD").GetComponent<MeshRenderer>().material;
                closeBtn = PointerClickListener.Get(go.transform.Find("CloseBtn"));
                receiveBtn = PointerClickListener.Get(go.transform.Find("ReceiveBtn"));
                adReceiveBtn = PointerClickListener.Get(go.transform.Find("AdReceiveBtn"));

                closeBtn.onClick += OnClick;
                receiveBtn.onClick += OnClick;
                adReceiveBtn.onClick += OnClick;

                MonoSingleton<AdManager>.Instance.adCloseCallback += OnAdComplete;

                adData = MonoSingleton<AdManager>.Instance.CreateAdData(11501);
            }

            /// <summary>
            /// Every button hides the popup. Direct collection charges with -1, while the ad path
            /// only shows the ad and charges later in OnAdComplete with the ad's typeId.
            /// </summary>
            void OnClick(GameObject go)
            {
                if (go.Equals(closeBtn.gameObject))
                {
                    obj.SetActive(false);
                }

                if (go.Equals(receiveBtn.gameObject))
                {
                    model.ReqPavilionTicketsCharge(-1);
                    obj.SetActive(false);
                }

                if (go.Equals(adReceiveBtn.gameObject))
                {
                    MonoSingleton<AdManager>.Instance.ShowAd(adData.typeId);
                    obj.SetActive(false);
                }
            }

            public void Destroy()
            {
                MonoSingleton<AdManager>.Instance.adCloseCallback -= OnAdComplete;
            }

            /// <summary>
            /// Ignores close callbacks raised for any other AdData.
            /// </summary>
            void OnAdComplete(AdData madData)
            {
                if (madData != adData)
                {
                    return;
                }

                model.ReqPavilionTicketsCharge(madData.typeId);
            }
        }

        #endregion
    }
}
