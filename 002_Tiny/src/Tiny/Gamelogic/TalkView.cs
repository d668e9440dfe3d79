/*
 * Shows one trading point and lets the player run it. The panel shows the point's output count,
 * its negotiation timer and milestone rewards, the personnel assigned to its slots, and a
 * scrolling list of free personnel cards plus a recruit card. Awake caches child objects, wires
 * click handlers and subscribes to SignalManager signals and the ad close callback, and OnDestroy
 * undoes these and kills running tweens. A caller picks the point with UpdateSelf(int), which
 * loads its config and rebuilds the whole panel from BusinessManager state. Clicks only send
 * requests through BusinessManager, and the panel is redrawn when the matching signal arrives. A
 * card click also records where the card sits, so the refresh that follows can fly the new icon
 * into its slot.
 */
using System;
using System.Collections.Generic;
using ProtoVO;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
namespace Tiny.Gamelogic
{
    public class TalkView : MonoBehaviour
    {
        /// <summary>
        /// Awake reassigns these references by path lookup, so any values set on the component
        /// beforehand are replaced.
        /// </summary>
        public GameObject bg;
        public GameObject closeBtn;
        public GameObject speedUpBtn;
        public GameObject personTemplate;
        public UnityEngine.UI.ScrollRect scrollView;
        public GameObject content;
        public GameObject guide_50005;
        public GameObject guide_50006;
        //洽谈点相关
        public TradingPointConfig tpConfig;

        //洽谈数据
        public TradePoint tpData;
        //人员列表
        public List<TradingPersonnelConfig> personConfigList;
        /// <summary>
        /// Pool of personnel cards under content, reused by UpdateSelf in display order. Cards not
        /// needed on a refresh are hidden rather than destroyed.
        /// </summary>
        private List<GameObject> m_cardList = new List<GameObject>();
        
        /// <summary>
        /// Slot objects under PersonList, in child-index order. The index of a slot equals the
        /// number of personnel already assigned before it, so slot 0 takes the first person.
        /// </summary>
        private List<GameObject> m_personObjList = new List<GameObject>();

        //人头卡片的初始位置
        private Vector3 m_personCardLocalPos;

        /// <summary>
        /// Number of assigned personnel recorded at the moment a card was clicked. UpdateSelf
        /// compares it with the new count to find which slot has just been filled.
        /// </summary>
        private int curPersonCount;

        /// <summary>
        /// Set only by a successful card click and cleared once the fly-in starts, so refreshes not
        /// caused by a click never animate.
        /// </summary>
        private bool isClickPerson;

        /// <summary>
        /// Fly-in sequences still running. Each one removes itself in its final callback, and
        /// OnDestroy kills whatever is left.
        /// </summary>
        private List<Sequence> personIconSequenceList = new List<Sequence>();

        private Sequence tradeCompleteSequence;
        /// <summary>
        /// Holds only the latest recruit glitter timer; a later recruit overwrites the reference.
        /// </summary>
        private Sequence personCompleteSequence;

        void Awake()
        {
            bg = transform.Find("Bg").gameObject;
            closeBtn = transform.Find("AnchorBottom/CloseBtn").gameObject;

            speedUpBtn = transform.Find("AnchorBottom/BottomUI/SpeedUpBtn").gameObject;
            personTemplate = transform.Find("AnchorBottom/BottomUI/PersonTemplate").gameObject;
            scrollView = transform.Find("AnchorBottom/BottomUI/ScrollView").GetComponent<ScrollRect>();
            content = transform.Find("AnchorBottom/BottomUI/ScrollView/Viewport/Content").gameObject;
            guide_50005 = transform.Find("AnchorBottom/BottomUI/Guide_50005").gameObject;
            guide_50006 = transform.Find("AnchorBottom/BottomUI/Guide_50006").gameObject;

            // Full personnel config list in config order. UpdateSelf and OnClickAddPersonBtn index
            // it by the number of owned personnel to pick the next recruit.
            personConfigList = ConfigManager.Instance.GetDataList<TradingPersonnelConfig>();

            //人员
            Transform tr = transform.Find("AnchorBottom/BottomUI/PersonList");
            // Slots are found by name, so PersonList children must be named "0" to "childCount-1".
            // A missing name makes Find return null and the .gameObject access throw.
            for (int i = 0; i < tr.childCount; i++)
            {
                GameObject go = tr.Find(i.ToString()).gameObject;
                // A slot's name is parsed back into its index in OnClickTalkingPerson.
                PointerClickListener.Get(go).onClick = OnClickTalkingPerson;
                m_personObjList.Add(go);
            }

            // Clicking the background closes the panel just like the close button.
            PointerClickListener.Get(bg).onClick = OnClickCloseBtn;
            PointerClickListener.Get(closeBtn).onClick = OnClickCloseBtn;
            PointerClickListener.Get(speedUpBtn).onClick = OnClickSpeedUpBtn;
            PointerClickListener.Get(guide_50005).onClick = OnClickGuide_50005;
            PointerClickListener.Get(guide_50006).onClick = OnClickGuide_50006;

            // These are removed only in OnDestroy, not OnDisable, so a hidden panel still redraws
            // on signals. OnAdCloseCallback therefore checks activeSelf itself.
            SignalManager.Instance.UpdateTradePointList.AddListener(OnUpdateTradePointList);
            SignalManager.Instance.UpdateTradePerson.AddListener(OnUpdateTradePerson);
            MonoSingleton<AdManager>.Instance.adCloseCallback += OnAdCloseCallback;
        }

        // Start is called before the first frame update
        void Start()
        {
            
        }

        public void OnEnable()
        {
            // UGUI draws later siblings on top, so each time the panel is shown it moves above the
            // other UI under the same parent.
            transform.SetAsLastSibling();
        }

        public void OnDestroy()
        {
            SignalManager.Instance.UpdateTradePointList.RemoveListener(OnUpdateTradePointList);
            SignalManager.Instance.UpdateTradePerson.RemoveListener(OnUpdateTradePerson);
            MonoSingleton<AdManager>.Instance.adCloseCallback -= OnAdCloseCallback;

            // Kills pending fly-ins so their callbacks do not run against this destroyed panel.
            foreach (var item in personIconSequenceList)
            {
                TweenExtensions.Kill(item);
            }
            personIconSequenceList.Clear();

            tradeCompleteSequence?.Kill();

            personCompleteSequence?.Kill();

        }

        void OnDisable()
        {
            // Showing the panel again starts with scrolling enabled and both guide highlights
            // hidden.
            scrollView.enabled = true;
            guide_50005.SetActive(false);
            guide_50006.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnClickCloseBtn(GameObject go)
        {
            Debug.Log("点击关闭按钮");
            // Only deactivates the panel. Subscriptions and cached state stay, and the next
            // UpdateSelf reuses them.
            gameObject.SetActive(false);
        }

        private void OnClickCardBtn(GameObject go)
        {
            Debug.Log("点击卡牌 name = " + go.name);
            // UpdateSelf names each card after its personnelId, so the name parses straight back
            // into the id.
            int personnelId = int.Parse(go.name);
            if (tpData != null && tpData.progress == 100)//已完成
            {
                Debug.Log("已完成不允许添加人员，直接领取奖励");
                PopupBoxManager.ShowFlutterPopupBox("已完成，请领取奖励");
                return;
            }
            // No more than 4 personnel can be assigned to one point; this checks the limit before
            // any request is sent.
            if (tpData != null && tpData.personnels.Count >= 4)
            {
                PopupBoxManager.ShowFlutterPopupBox("已达招募上限");
                return;
            }

            // Cards are built from tradePersonDic entries, so this id is a key there. Personnel
            // below the point's NegotiateLevel get only a tip.
            if (BusinessManager.Instance.tradePersonDic[personnelId].level < tpConfig.NegotiateLevel)
            {
                PopupBoxManager.ShowFlutterPopupBox("需要跑腿LV." + tpConfig.NegotiateLevel);
            }
            else
            {
                // The new person will take the slot at this index. With no trade data nobody is
                // assigned yet, so it is slot 0.
                int count = 0;
                if (tpData != null)
                {
                    count = tpData.personnels.Count;
                }
                // The result later becomes the new slot icon's localPosition and is tweened to
                // zero. That makes it the start point of the fly-in from the card. With 2
                // personnel assigned, slot "2" is the target.
                m_personCardLocalPos = Tools.UIWorldToLocalPoint(m_personObjList[count].transform.Find("Icon"), go.transform.position);
                curPersonCount = count;
                isClickPerson = true;

                // Sent with 1 for a card click; OnClickTalkingPerson sends the same request with 0
                // for a slot click. The panel changes only when the resulting signal calls
                // UpdateSelf.
                BusinessManager.Instance.Req_C2SAssignPersonnel(personnelId, tpConfig.TypeId, 1);
            }

            // Dispatched after the level tip as well as after a request; only the completed and
            // limit cases return before it.
            SignalManager.Instance.TradeAddPersonClick.Dispatch();
        }

        public void OnClickAddPersonBtn(GameObject go)
        {
            Debug.Log("点击招募按钮");

            // The next recruit is the config at the owned count. With 3 personnel owned it is
            // personConfigList[3]. UpdateSelf shows the recruit card only while the owned count is
            // below the list size, which keeps this index in range.
            TradingPersonnelConfig nextPersonConfig = personConfigList[BusinessManager.Instance.tradePersonDic.Count];

            var popupBoxView = MonoSingleton<UIManager>.Instance.Open<PopupBoxContext>().Show<RecruitConfirmPopupBoxView>();
            popupBoxView.count.text = Tools.MoneyChange(nextPersonConfig.costGold);
            popupBoxView.confirmAction = () =>
            {
                Debug.Log("确认招募回调");
                // Level and coin are checked when the player confirms, not when the popup opens.
                if (GameData.Instance.playerInfo.level < nextPersonConfig.UnlockLevel)
                {
                    PopupBoxManager.ShowFlutterPopupBox("等级不足");
                    return;
                }
                if (GameData.Instance.playerInfo.coin < nextPersonConfig.costGold)
                {
                    MonoSingleton<AdManager>.Instance.ShowMoneyDeficitPopupBox();
                    return;
                }
                // Snapshot of owned personnel before the recruit request. OnUpdateTradePerson
                // compares against it to find the new key for the glitter effect.
                oldTradePersonDic = new Dictionary<int, TradePersonnel>();
                foreach (var kv in BusinessManager.Instance.tradePersonDic)
                {
                    oldTradePersonDic.Add(kv.Key, kv.Value);
                }
                BusinessManager.Instance.Req_C2SConvenePersonnel(nextPersonConfig.TypeId, 0);
            };
        }

        private void OnClickSpeedUpBtn(GameObject go)
        {
            Debug.Log("点击加速按钮");

            // Once the point is complete, the button reads "完成" and claims the reward after a
            // confirmation instead of speeding up.
            if (tpData != null && tpData.progress == 100)
            {
                //此时会中止洽谈  弹窗确认
                BusinessManager.Instance.ShowStopTalkPopupBoxView(() =>
                {
                    Debug.Log("中止洽谈弹窗回调");
                    BusinessManager.Instance.Req_C2SCompletionReward(tpData.tradePointId);
                }, tpData);
                return;
            }

            if (tpData != null && tpData.personnels.Count > 0)//有人员
            {
                //播放广告
                MonoSingleton<AdManager>.Instance.ShowAdPopupBox(17001).UpdateTradeSpeedUpItem(tpConfig.TypeId);
            }
            else
            {
                PopupBoxManager.ShowFlutterPopupBox("请先安排人员采购");
            }
        }

        private void OnClickTalkingPerson(GameObject go)
        {
            Debug.Log("点击洽谈中的人员 name = " + go.name);
            // Slot name is its index; see Awake.
            int index = int.Parse(go.name);
            if (tpData != null && tpData.progress == 100)//已完成
            {
                Debug.Log("已完成不允许删除人员，直接领取奖励");
                PopupBoxManager.ShowFlutterPopupBox("已完成，请领取奖励");
                return;
            }
            // Clicks on empty slots (index at or past the assigned count) do nothing.
            if (tpData != null && index < tpData.personnels.Count)
            {
                //移除前提示
                if (tpData.personnels.Count == 1 && BusinessManager.Instance.GetAllReward(tpData).Count > 0)//最后一人且有奖励
                {
                    //此时会删掉最后一个人员  弹窗确认
                    BusinessManager.Instance.ShowStopTalkPopupBoxView(() =>
                   {
                       Debug.Log("中止洽谈弹窗回调");
                       BusinessManager.Instance.Req_C2SAssignPersonnel(tpData.personnels[index], tpConfig.TypeId, 0);
                   }, tpData);
                    return;
                }
                BusinessManager.Instance.Req_C2SAssignPersonnel(tpData.personnels[index], tpConfig.TypeId, 0);
            }
        }

        private void OnClickBigItemBg(GameObject go)
        {
            Debug.Log("点击大图标");
            // Does nothing but dispatch the signal unless there is output to collect.
            if (tpData != null && tpData.currentOutputShow > 0)
            {
                if (tpData.progress < 100)
                {
                    // Below 100% the output is claimed with no prompt; at 100% a confirmation is
                    // shown first.
                    BusinessManager.Instance.Req_C2SCompletionReward(tpData.tradePointId);
                }
                else
                {
                    //此时会中止洽谈  弹窗确认
                    BusinessManager.Instance.ShowStopTalkPopupBoxView(() =>
                    {
                        Debug.Log("中止洽谈弹窗回调");
                        BusinessManager.Instance.Req_C2SCompletionReward(tpData.tradePointId);
                    }, tpData);
                }
            }

            // Sent on every click, even when nothing is claimed.
            SignalManager.Instance.TradeBigItemClick.Dispatch();
        }

        private void OnClickGuide_50005(GameObject go)
        {
            SignalManager.Instance.TradeGuide50005Click.Dispatch();
        }

        private void OnClickGuide_50006(GameObject go)
        {
            SignalManager.Instance.TradeGuide50006Click.Dispatch();
        }
        #region 逻辑
        /// <summary>
        /// Must be called before the parameterless UpdateSelf, which reads tpConfig fields and
        /// would throw while tpConfig is unset.
        /// </summary>
        public void UpdateSelf(int TradingPointId)
        {
            tpConfig = ConfigManager.Instance.Get<TradingPointConfig>(TradingPointId);
            
            UpdateSelf();
        }

        public void UpdateSelf()
        {
            // Cleared first so that a point missing from tradePointDic draws its empty state
            // instead of keeping earlier data.
            tpData = null;
            if (BusinessManager.Instance.tradePointDic.ContainsKey(tpConfig.TypeId))
            {
                tpData = BusinessManager.Instance.tradePointDic[tpConfig.TypeId];
            }

            transform.Find("AnchorBottom/TitleBg/Title").GetComponent<Text>().text = tpConfig.Name;

            // Setting onClick replaces the previous handler, so repeated refreshes do not stack
            // click handlers.
            PointerClickListener.Get(transform.Find("AnchorBottom/ItemBg").gameObject).onClick = OnClickBigItemBg;

            //产出状态
            transform.Find("AnchorBottom/ItemBg/Icon").GetComponent<Image>().sprite = BusinessManager.Instance.GetTradePointSprite(tpConfig.TypeId);
            Text countText = transform.Find("AnchorBottom/ItemBg/Count").GetComponent<Text>();
            countText.gameObject.SetActive(false);
            // The count needs personnel assigned, a started negotiation and positive output all at
            // once. UpdateOutput drops the first two conditions.
            if (tpData != null && tpData.personnels.Count > 0 && tpData.startTime > 0 && tpData.currentOutputShow > 0)
            {
                countText.gameObject.SetActive(true);
                countText.text = "X" + Tools.MoneyChange(tpData.currentOutputShow);
            }
            UpdateFx();

            //洽谈状态
            transform.Find("AnchorBottom/Efficiency/ItemBg/Icon").GetComponent<Image>().sprite = BusinessManager.Instance.GetTradePointSprite(tpConfig.TypeId);
            GameObject efficiencyObj = transform.Find("AnchorBottom/Efficiency").gameObject;
            Text eText = transform.Find("AnchorBottom/Efficiency/TimeText").GetComponent<Text>();
            efficiencyObj.SetActive(false);
            // Default shown while no negotiation is running.
            eText.text = "0/小时";
            if (tpData != null && tpData.personnels.Count > 0 && tpData.startTime > 0)
            {
                efficiencyObj.SetActive(true);
                eText.text = BusinessManager.Instance.GetTradePointOutputOurWithBuff(tpData).ToString() + "/小时";
            }


            Text timeText = transform.Find("AnchorBottom/BottomUI/TimeBarBg/Time").GetComponent<Text>();
            // Idle display is the configured NegotiateTime times 60; for example 30 gives 1800
            // passed to TimeFormat2.
            timeText.text = Tools.TimeFormat2(tpConfig.NegotiateTime * 60);

            if (tpData != null && tpData.personnels.Count > 0 && tpData.startTime > 0)
            {
                if (tpData.progress == 100)//已完成
                {
                    timeText.text = "已完成";
                }
                else
                {
                    // Remaining time is the part of totalTime that clientProgress has not yet
                    // covered. With totalTime 3600 and clientProgress 25 this is 3600 - 900 =
                    // 2700. If clientProgress is above 100 the value goes negative and is clamped
                    // to 0.
                    int leftTime = tpData.totalTime - (int)(tpData.totalTime * tpData.clientProgress / 100f);
                    if (leftTime < 0)
                    {
                        leftTime = 0;
                    }
                    timeText.text = Tools.TimeFormat2(leftTime);
                }
            }

            // The bar follows clientProgress, while the completed state is decided by progress
            // reaching exactly 100.
            Image timeBarImg = transform.Find("AnchorBottom/BottomUI/TimeBarBg/TimeBar").GetComponent<Image>();
            timeBarImg.fillAmount = 0;
            if (tpData != null && tpData.personnels.Count > 0 && tpData.startTime > 0)
            {
                if (tpData.progress == 100)//已完成
                {
                    timeBarImg.fillAmount = 1;
                }
                else
                {
                    timeBarImg.fillAmount = tpData.clientProgress / 100f;
                }
            }

            // Each NegotiateReward entry is "progress_itemId". The last entry is the final reward
            // shown at FinalReward, and the others are milestone markers. Only Reward_0 to
            // Reward_2 exist, so with 4 entries there are 3 markers and any entries past the third
            // are not shown.
            int rewardCount = tpConfig.NegotiateReward.Count - 1;
            for (int i = 0; i < 3; i++)
            {
                Transform rewardTran = timeBarImg.transform.Find("Reward_" + i);
                if (i < rewardCount)
                {
                    rewardTran.gameObject.SetActive(true);
                    string[] split = tpConfig.NegotiateReward[i].Split('_');
                    int progress = int.Parse(split[0]);
                    //设置位置
                    float x = progress / 100f * 444;
                    rewardTran.localPosition = new Vector3(x, rewardTran.localPosition.y, 0);
                    //设置领取状态
                    GameObject noCompleteObj = rewardTran.transform.Find("NotComplete").gameObject;
                    // Strictly greater, so a marker at 50 still shows NotComplete while progress
                    // is exactly 50.
                    if (tpData != null && tpData.progress > progress)//领取
                    {
                        noCompleteObj.SetActive(false);
                    }
                    else//不可领取
                    {
                        noCompleteObj.SetActive(true);
                    }
                }
                else
                {
                    rewardTran.gameObject.SetActive(false);
                }
            }

            Image rewardImg = transform.Find("AnchorBottom/BottomUI/TimeBarBg/FinalReward").GetComponent<Image>();
            // NegotiateReward must have at least one entry, or the index Count - 1 is -1 and this
            // throws.
            string[] split1 = tpConfig.NegotiateReward[tpConfig.NegotiateReward.Count - 1].Split('_');
            int itemId = int.Parse(split1[1]);
            ItemConfig itemConfig = ConfigManager.Instance.Get<ItemConfig>(itemId);
            rewardImg.sprite = itemConfig.iconSprite;

            Text speedText = transform.Find("AnchorBottom/BottomUI/Speed").GetComponent<Text>();
            if (tpData != null && tpData.personnels.Count > 0)
            {
                speedText.gameObject.SetActive(true);
                // Speed multiplier equals the number of assigned personnel; 3 people show "速度X3".
                speedText.text = "速度X" + tpData.personnels.Count;
            }
            else
            {
                speedText.gameObject.SetActive(false);
            }

            transform.Find("AnchorBottom/BottomUI/LimitTip").GetComponent<Text>().text = "限制：跑腿LV." + tpConfig.NegotiateLevel;

            Transform personListTran = transform.Find("AnchorBottom/BottomUI/PersonList");
            if (tpData != null)
            {
                for (int i = 0; i < personListTran.childCount; i++)
                {
                    // Slot i shows the small icon of the i-th assigned person, and slots beyond
                    // the assigned count are blanked.
                    Image personImg = personListTran.Find(i.ToString() + "/Icon").GetComponent<Image>();
                    if (i < tpData.personnels.Count)
                    {
                        personImg.gameObject.SetActive(true);
                        TradingPersonnelConfig tpc = ConfigManager.Instance.Get<TradingPersonnelConfig>(tpData.personnels[i]);
                        personImg.sprite = tpc.iconSmallSprite;
                    }
                    else
                    {
                        personImg.gameObject.SetActive(false);
                    }
                }

            }
            else
            {
                for (int i = 0; i < personListTran.childCount; i++)
                {
                    Image personImg = personListTran.Find(i.ToString() + "/Icon").GetComponent<Image>();
                    personImg.gameObject.SetActive(false);
                }
            }

            // Every slot FX is hidden on each refresh. Only the fly-in callback turns one back on.
            for (int i = 0; i < personListTran.childCount; i++)
            {
                personListTran.Find(i + "/FX").gameObject.SetActive(false);
            }

            if (tpData != null)
            {
                // Animates only when the count grew past the value recorded at the click. For
                // example, clicking with 1 assigned records 1; when a refresh brings 2, slot "1"
                // is animated.
                if (tpData.personnels.Count > curPersonCount && isClickPerson)
                {
                    isClickPerson = false;
                    curPersonCount = tpData.personnels.Count;
                    // Placing the icon at the card position now keeps it from showing in its slot
                    // for a frame before the coroutine runs.
                    personListTran.Find((curPersonCount - 1) + "/Icon").GetComponent<Image>().transform.localPosition = m_personCardLocalPos;
                    StartCoroutine(PlayerPersonIconAnim());
                }
            }

            //加速按钮
            Text speedUpText = transform.Find("AnchorBottom/BottomUI/SpeedUpBtn/Text").GetComponent<Text>();
            speedUpText.text = "加速";
            if (tpData != null && tpData.progress == 100)
            {
                speedUpText.text = "完成";
            }

            //人员模块
            List<TradePersonnel> allTradePerson = new List<TradePersonnel>();
            // Only personnel whose trade point id is 0 are listed as free cards; anyone assigned
            // anywhere is left out.
            foreach (var kv in BusinessManager.Instance.tradePersonDic)
            {
                if (BusinessManager.Instance.GetTradePointId(kv.Key) == 0)
                {
                    allTradePerson.Add(kv.Value);
                }
            }
            List<TradePersonnel> normalPerson = new List<TradePersonnel>();
            List<TradePersonnel> limitPerson = new List<TradePersonnel>();
            // Personnel who meet the level requirement come first, then those below it. Each group
            // keeps dictionary enumeration order.
            for (int i = 0; i < allTradePerson.Count; i++)
            {
                if (allTradePerson[i].level < tpConfig.NegotiateLevel)
                {
                    limitPerson.Add(allTradePerson[i]);
                }
                else
                {
                    normalPerson.Add(allTradePerson[i]);
                }
            }
            allTradePerson.Clear();
            allTradePerson.AddRange(normalPerson);
            allTradePerson.AddRange(limitPerson);

            for (int i = 0; i < allTradePerson.Count; i++)
            {
                GameObject cardObj = null;
                // Reuses pooled cards by position and creates new ones from personTemplate only
                // when the pool runs short.
                if (i < m_cardList.Count)
                {
                    cardObj = m_cardList[i];
                }
                else
                {
                    cardObj = Tools.AddChild(content, personTemplate);
                    cardObj.transform.localScale = personTemplate.transform.localScale;
                    PointerClickListener.Get(cardObj).onClick = OnClickCardBtn;
                    m_cardList.Add(cardObj);
                }

                cardObj.SetActive(true);
                // The card's name carries the personnelId that OnClickCardBtn parses back.
                cardObj.name = allTradePerson[i].personnelId.ToString();
                cardObj.transform.Find("NormalCard").gameObject.SetActive(true);
                cardObj.transform.Find("AddCard").gameObject.SetActive(false);

                TradingPersonnelConfig personConfig = ConfigManager.Instance.Get<TradingPersonnelConfig>(allTradePerson[i].personnelId);
                PersonnelLevelConfig personLevelConfig = BusinessManager.Instance.GetPersonLevelConfig(allTradePerson[i]);
            
                cardObj.transform.Find("NormalCard").GetComponent<Image>().sprite = personConfig.iconBigSprite;
                cardObj.transform.Find("NormalCard/LevelBg/Level").GetComponent<Text>().text = "LV." + allTradePerson[i].level;
                cardObj.transform.Find("NormalCard/StateBg/Icon").GetComponent<Image>().sprite = BusinessManager.Instance.GetTradePointSprite(tpConfig.TypeId);
                cardObj.transform.Find("NormalCard/StateBg/TimeText").GetComponent<Text>().text = BusinessManager.Instance.GetPersonOutput(allTradePerson[i]).ToString() + "/小时";
                cardObj.transform.Find("NormalCard/Efficiency").GetComponent<Text>().text = string.Format("效率+{0}%", personLevelConfig.Efficiency);

                GameObject blackObj = cardObj.transform.Find("NormalCard/BlackBg").gameObject;
                // Ineligible cards stay clickable but get a dark overlay; OnClickCardBtn shows the
                // level tip for them.
                if (allTradePerson[i].level < tpConfig.NegotiateLevel)
                {
                    blackObj.SetActive(true);
                }
                else
                {
                    blackObj.SetActive(false);
                }
            }

            for (int i = allTradePerson.Count; i < m_cardList.Count; i++)//隐藏多余的
            {
                m_cardList[i].SetActive(false);
            }

            //新增按钮
            Transform addTran = content.transform.Find("-1");
            if (BusinessManager.Instance.tradePersonDic.Count < personConfigList.Count)
            {
                if (addTran == null)
                {
                    GameObject addObj = Tools.AddChild(content, personTemplate);
                    addObj.SetActive(true);
                    addObj.name = "-1";
                    addObj.transform.localScale = personTemplate.transform.localScale;
                    PointerClickListener.Get(addObj).onClick = OnClickAddPersonBtn;
                    addObj.transform.Find("NormalCard").gameObject.SetActive(false);
                    addObj.transform.Find("AddCard").gameObject.SetActive(true);

                    addTran = addObj.transform;
                }
                else
                {
                    // Moving it to the end keeps it after any cards just created in this refresh.
                    addTran.SetAsLastSibling();
                }

                // Same next-recruit index as OnClickAddPersonBtn, so the shown cost matches what
                // confirming will ask for.
                TradingPersonnelConfig nextPersonConfig = personConfigList[BusinessManager.Instance.tradePersonDic.Count];
                addTran.Find("AddCard/OptionBtn/Count").GetComponent<Text>().text = Tools.MoneyChange(nextPersonConfig.costGold);//招募消耗
            }
            else if(addTran != null)//移除新增按钮
            {
                // Removed once every config has been recruited. Unity destroys it at the end of
                // the frame.
                Destroy(addTran.gameObject);
            }
            PlayTradeCompleteFX();
        }

        public void UpdateOutput()
        {
            // Partial refresh of the output count using the cached tpData, without looking it up
            // in tradePointDic again.
            Text countText = transform.Find("AnchorBottom/ItemBg/Count").GetComponent<Text>();
            if (tpData != null && tpData.currentOutputShow > 0)
            {
                countText.gameObject.SetActive(true);
                countText.text = "X" + Tools.MoneyChange(tpData.currentOutputShow);
            }
            else
            {
                countText.gameObject.SetActive(false);
            }

            UpdateFx();
        }

        public void UpdateTalk()
        {
            // Partial refresh of the timer, bar and milestone flags only. It relies on UpdateSelf
            // having already placed and shown the markers.
            if (tpData != null)
            {
                Text timeText = transform.Find("AnchorBottom/BottomUI/TimeBarBg/Time").GetComponent<Text>();
                Image timeBarImg = transform.Find("AnchorBottom/BottomUI/TimeBarBg/TimeBar").GetComponent<Image>();

                timeText.text = Tools.TimeFormat2(tpConfig.NegotiateTime * 60);
                timeBarImg.fillAmount = 0;
                if (tpData.personnels.Count > 0 && tpData.startTime > 0)
                {
                    int leftTime = tpData.totalTime - (int)(tpData.totalTime * tpData.clientProgress / 100f);
                    if (leftTime < 0)
                    {
                        leftTime = 0;
                    }
                    timeText.text = Tools.TimeFormat2(leftTime);
                    timeBarImg.fillAmount = tpData.clientProgress / 100f;

                    // Computed after the time and fill so that completion overrides them. This
                    // path can set "完成" on the button but never sets it back to "加速"; UpdateSelf
                    // does that.
                    if (tpData.progress == 100)//已完成
                    {
                        timeText.text = "已完成";
                        timeBarImg.fillAmount = 1;
                        transform.Find("AnchorBottom/BottomUI/SpeedUpBtn/Text").GetComponent<Text>().text = "完成";
                    }
                }

                int rewardCount = tpConfig.NegotiateReward.Count - 1;
                for (int i = 0; i < 3; i++)
                {
                    Transform rewardTran = timeBarImg.transform.Find("Reward_" + i);
                    if (i < rewardCount)
                    {
                        string[] split = tpConfig.NegotiateReward[i].Split('_');
                        int progress = int.Parse(split[0]);
                        //设置领取状态
                        GameObject noCompleteObj = rewardTran.transform.Find("NotComplete").gameObject;
                        if (tpData.progress > progress)//领取
                        {
                            noCompleteObj.SetActive(false);
                        }
                        else//不可领取
                        {
                            noCompleteObj.SetActive(true);
                        }
                    }
                }
            }
        }

        public void PlayTradeCompleteFX()
        {
            // With no trade data the effect's current state is left unchanged.
            if (tpData != null)
            {
                GameObject fxObj = transform.Find("AnchorBottom/BottomUI/TimeBarBg/Fx_S0010129_1").gameObject;
                if (tpData.progress == 100)
                {
                    fxObj.SetActive(true);
                }
                else
                {
                    fxObj.SetActive(false);
                }
            }
        }
        #endregion

        #region 信号回调
        private void OnUpdateTradePointList()
        {
            // A trade point change can affect both this point's state and the free personnel list,
            // so the whole panel is rebuilt.
            UpdateSelf();
        }

        /// <summary>
        /// Set only when a recruit is confirmed and cleared after use, so only a refresh that
        /// follows a recruit plays the glitter.
        /// </summary>
        public Dictionary<int, TradePersonnel> oldTradePersonDic;
        private void OnUpdateTradePerson()
        {
            // Redraws first so the new person's card exists before it is looked up by name.
            UpdateSelf();
            if (oldTradePersonDic != null)
            {

                TradePersonnel tradePerson = null;
                // The first owned key missing from the snapshot is taken as the new recruit.
                foreach (var kv in BusinessManager.Instance.tradePersonDic)
                {
                    if (!oldTradePersonDic.ContainsKey(kv.Key))
                    {
                        tradePerson = kv.Value;
                        break;
                    }
                }

                Transform personTran = tradePerson != null ? content.transform.Find(tradePerson.personnelId.ToString()) : null;
                if (personTran != null)
                {
                    AudioManager.Instance.PlayEffect("cg_runerrands_unlock");
                    GameObject fx = personTran.Find("GlitterExplosionYellow_1").gameObject;
                    fx.SetActive(true);
                    // Glitter stays on for 3 seconds and is then hidden by the sequence callback.
                    personCompleteSequence = DOTween.Sequence();
                    personCompleteSequence.AppendInterval(3f);

                    personCompleteSequence.AppendCallback(() =>
                    {
                        fx.SetActive(false);
                    });
                }

                oldTradePersonDic = null;
            }
        }
        #endregion

        #region 广告回调
        private void OnAdCloseCallback(AdData data)
        {
            // Checks activeSelf because the callback stays subscribed while the panel is hidden.
            // The id is the one passed to ShowAdPopupBox in OnClickSpeedUpBtn.
            if (gameObject.activeSelf && data.typeId == 17001)//洽谈加速广告
            {
                BusinessManager.Instance.Req_C2SProgressSpeedUp(tpConfig.TypeId, data.typeId);
            }
        }
        #endregion

        IEnumerator PlayerPersonIconAnim()
        {
            // Runs at the end of the frame in which UpdateSelf started it, and places the icon at
            // the card position again before tweening.
            yield return new WaitForEndOfFrame();

            Transform personListTran = transform.Find("AnchorBottom/BottomUI/PersonList");
            // Target slot is the newest one, at curPersonCount - 1, which UpdateSelf has just
            // updated.
            Image personImg = personListTran.Find((curPersonCount - 1) + "/Icon").GetComponent<Image>();
            personImg.transform.localPosition = m_personCardLocalPos;
            GameObject fx = personListTran.Find((curPersonCount - 1) + "/FX").gameObject;
            fx.SetActive(false);

            // Moves the icon from the card position back to its slot origin over 0.3 seconds.
            Tweener tweener = DOTween.To(() => personImg.transform.localPosition, x => personImg.transform.localPosition = x, Vector3.zero, 0.3f);
            Sequence sequence = DOTween.Sequence();
            personIconSequenceList.Add(sequence);
            Debug.Log("--------------------- 添加后Count = " + personIconSequenceList.Count);
            sequence.Append(tweener);
            // On arrival it plays the start sound, shows the slot FX and removes the sequence from
            // the pending list.
            sequence.AppendCallback(() =>
            {
                AudioManager.Instance.PlayEffect("cg_runerrands_start");
                fx.SetActive(true);
                personIconSequenceList.Remove(sequence);
                Debug.Log("--------------------- 删除后Count = " + personIconSequenceList.Count);
            });

            yield return null;
        }

        public void UpdateFx()
        {
            // The cooldown effect is hidden for an empty point and for a finished one.
            GameObject cooldown = transform.Find("AnchorBottom/ItemBg").gameObject.transform.Find("Xiao_fx_3/fx/CD_01").gameObject;
            if (tpData == null)//未使用
            {
                cooldown.SetActive(false);
                return;
            }

            if (tpData.clientProgress >= 100)//已完成
            {
                cooldown.SetActive(false);
                return;
            }

            // refreshOutputTime is divided by 60, and values under 0.05 hide the effect. For
            // example, 2 gives about 0.033 and hides it, while 30 gives 0.5 and sets _CD to 0.35.
            float cd = tpData.refreshOutputTime / 60f;
            if (cd < 0.05f)
            {
                cooldown.SetActive(false);
                return; 
            }

            cooldown.SetActive(true);
            // Reading .material gives this renderer its own material instance, so the value does
            // not change other objects sharing the material.
            cooldown.GetComponent<MeshRenderer>().material.SetFloat("_CD", cd*0.7f);
        }
    }
}
