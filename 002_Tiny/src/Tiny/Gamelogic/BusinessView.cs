/*
 * Drives the trading-point stage screen: it lays out a scrolling grid of stage cards from
 * trading-point configs and the per-point data held by BusinessManager, and advances each active
 * negotiation's progress and output on the client between server updates. Awake loads and sorts
 * the configs, OnEnable picks which configs to show and builds the cards, and two one-second
 * timers started in Start then change the shared TradePoint objects and refresh the matching cards
 * by name. Cards are named by TypeId, so the layout, the click handler and both timers find the
 * same card by that string. The person and talk panels are created lazily on the top canvas,
 * hidden on disable and destroyed on destroy.
 */
using System;
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;


namespace Tiny.Gamelogic
{
    /// <summary>
    /// Fields marked UIPath name child paths under this view; the UI objects they point to are
    /// expected to exist in the prefab.
    /// </summary>
    public class BusinessView : UnityGuiView<BusinessViewModel>
    {
        [UIPath("StageView")]
        public GameObject stageView;

        [UIPath("StageView/PersonBtn")]
        public GameObject personBtn;

        [UIPath("StageView/CloseBtn")]
        public GameObject closeBtn;

        [UIPath("StageView/StageTemplate")]
        public GameObject stageTemplate;

        [UIPath("StageView/ScrollView")]
        public ScrollRect scrollView;

        [UIPath("StageView/ScrollView/Viewport/Content")]
        public GameObject content;

        [UIPath("StageView/ScrollView/Viewport/Content/ZheZhao")]
        public GameObject zheZhao;
        

        /// <summary>
        /// Created on first use by ShowPersonView and reused after that; null until then and again
        /// after ClosePersonView.
        /// </summary>
        public PersonView personView;
        public TalkView talkView;

        /// <summary>
        /// Configs currently shown as cards, in unlock order; rebuilt on each OnEnable and read by
        /// UpdateStageList.
        /// </summary>
        public List<Tiny.Config.TradingPointConfig> stageList = new List<Tiny.Config.TradingPointConfig>();
        /// <summary>
        /// All trading-point configs sorted by UnlockSequence in Awake, so a list index is the
        /// unlock order.
        /// </summary>
        private List<Tiny.Config.TradingPointConfig> configList;
        /// <summary>
        /// Used both as the number of locked stages shown past the last unlocked one and as the
        /// number of cards per grid row.
        /// </summary>
        const int ShowLockCount = 3;

        protected override void Awake()
        {
            base.Awake();

            stageTemplate.SetActive(false);

            // Each button's click is routed through PointerClickListener, which hands back the
            // clicked GameObject.
            PointerClickListener.Get(personBtn).onClick = OnClickPersonBtn;
            PointerClickListener.Get(closeBtn).onClick = OnClickCloseBtn;

            SignalManager.Instance.UpdateTradePointList.AddListener(OnUpdateTradePointList);

            // The sort is in place on the list the config manager returns, so OnEnable can rely on
            // index order.
            configList = Config.ConfigManager.Instance.GetDataList<Tiny.Config.TradingPointConfig>();
            configList.Sort((Tiny.Config.TradingPointConfig a, Tiny.Config.TradingPointConfig b)=> {
                return a.UnlockSequence.CompareTo(b.UnlockSequence);
            });
        }
        public override void OnDestroy()
        {
            base.OnDestroy();

            // Paired with the AddListener in Awake so the signal no longer calls into a destroyed
            // view.
            SignalManager.Instance.UpdateTradePointList.RemoveListener(OnUpdateTradePointList);

            ClosePersonView();
            CloseTalkView();
        }

        // Start is called before the first frame update
        void Start()
        {
            // Both timers are found by method name, so renaming TimerOutput or TimerTalk silently
            // stops them; they start at once and repeat every second.
            InvokeRepeating("TimerOutput", 0, 1f);
            InvokeRepeating("TimerTalk", 0, 1f);
        }

        private void OnEnable()
        {
            // Asks the server for fresh trade-point data; the reply is expected to come back
            // through UpdateTradePointList, which rebuilds the cards.
            BusinessManager.Instance.Req_C2STradePoints();

            stageList.Clear();
            // Ends as one past the index of the last unlocked config in sorted order, not the
            // count of unlocked configs, so a gap of locked points before it is still shown.
            int lastUnlockIndex = 0;
            for(int i=0; i<configList.Count; i++)
            {
                if (BusinessManager.Instance.IsTradePointUnlock(configList[i].TypeId))
                {
                    lastUnlockIndex = i + 1;
                }
            }
            // Example: if the last unlocked config is at index 3, this gives 4 + 3 = 7 cards; if
            // only index 0 is unlocked, 1 + 3 = 4 is raised to the floor of 6.
            lastUnlockIndex += ShowLockCount;
            if(lastUnlockIndex < 6)
            {
                lastUnlockIndex = 6;
            }
            // Copies the first lastUnlockIndex configs, or all of them if there are fewer.
            for (int i = 0; i < configList.Count; i++)
            {
                if (i >= lastUnlockIndex)
                {
                    break;
                }
                stageList.Add(configList[i]);
            }
            
            UpdateStageList();
            // locationStageId is a one-shot request to jump to a stage; -1 means none, and it is
            // reset to -1 below once handled.
            if (BusinessManager.Instance.locationStageId != -1)
            {
                // An unlocked target opens its talk panel directly; a locked one only scrolls to
                // its card if that card is among those shown, otherwise a popup message appears.
                if (BusinessManager.Instance.IsTradePointUnlock(BusinessManager.Instance.locationStageId))
                {
                    ShowTalkView(BusinessManager.Instance.locationStageId);
                }
                else
                {
                    bool isFind = false;
                    for (int i = 0; i < stageList.Count; i++)
                    {
                        if(stageList[i].TypeId == BusinessManager.Instance.locationStageId)
                        {
                            isFind = true;
                            break;
                        }
                    }
                    if (isFind)
                    {
                        LocationScrollViewStagePos(BusinessManager.Instance.locationStageId);
                    }
                    else
                    {
                        PopupBoxManager.ShowFlutterPopupBox("该关卡暂未解锁");
                    }
                }
                BusinessManager.Instance.locationStageId = -1;
            }
        }

        private void OnDisable()
        {
            // Only hides the panels, so they keep their state and are reused when the view is
            // enabled again.
            HidePersonView();
            HideTalkView();
        }

        // Update is called once per frame
        void Update()
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
        #region 点击
        private void OnClickPersonBtn(GameObject go)
        {
            Debug.Log("点击人员按钮");
            ShowPersonView();
        }

        private void OnClickCloseBtn(GameObject go)
        {
            Debug.Log("点击关闭按钮");
            // Closes this screen's context and then signals the main city to bring its buttons
            // back.
            UIFrame.UIManager.Instance.Close<BusinessContext>(true, true);
            SignalManager.Instance.RestoreMainCityBtn.Dispatch();
        }
        private void OnClickStageBtn(GameObject go)
        {
            Debug.Log("点击关卡按钮 typeId = " + go.name);
            // Card objects are named by TypeId in UpdateStageList, so the name parses back to the
            // trading-point id.
            int typeId = int.Parse(go.name);
            if (BusinessManager.Instance.IsTradePointUnlock(typeId))
            {
                ProtoVO.TradePoint tpData = null;
                if (BusinessManager.Instance.tradePointDic.ContainsKey(typeId))
                {
                    tpData = BusinessManager.Instance.tradePointDic[typeId];
                }
                // A point with output waiting takes the reward path; one with no data or no output
                // opens the talk panel instead.
                if(tpData != null && tpData.currentOutputShow > 0)
                {
                    // Below 100 progress the completion reward is requested at once; at 100 or
                    // above the request is sent only from the stop-talk popup's callback.
                    if (tpData.progress < 100)
                    {
                        BusinessManager.Instance.Req_C2SCompletionReward(tpData.tradePointId);
                    }
                    else
                    {
                        BusinessManager.Instance.ShowStopTalkPopupBoxView(() =>
                        {
                            Debug.Log("中止洽谈弹窗回调");
                            BusinessManager.Instance.Req_C2SCompletionReward(tpData.tradePointId);
                        }, tpData);
                    }
                }
                else
                {
                    ShowTalkView(typeId);
                }
                // Dispatched for every unlocked stage click, whichever branch ran above.
                SignalManager.Instance.TradeStageBtnClick.Dispatch();
            }
            else
            {
                PopupBoxManager.ShowFlutterPopupBox("暂未解锁");
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds the content area to fit stageList: extends the background, sets the scroll
        /// height, and creates or reuses one card per config, filling its lock state, title, stock,
        /// output and negotiation display.
        /// </summary>
        public void UpdateStageList()
        {
            // 背景图
            if (stageList.Count >= 6)
            {
                // Example: 11 stages give 11 / 3 + 2 = 5, so Bg2 to Bg4 are cloned from Bg1 if
                // they do not already exist; existing ones are left as they are.
                var totalBgCount = stageList.Count / ShowLockCount + 2;
                var bg1 = content.transform.Find("Bg1").gameObject;
                for (int i = 2; i < totalBgCount; i++)
                {
                    string name = "Bg" + i;
                    if(content.transform.Find(name) == null)
                    {
                        var child = Tools.AddChild(content, bg1);
                        child.name = name;
                    }
                }
            }

            // Rows are 414 units apart; the base of 519 covers the first row. Integer division
            // counts only full rows.
            float pointH = 519 + (stageList.Count / ShowLockCount) * 414;
            float topMargin = 60;
            // Example: 6 stages give 519 + 2 * 414 = 1347, minus (3 - 0) * 100 = 1047, plus 60 =
            // 1107; 11 stages give 1761 - 100 + 60 = 1721, then 1841 after the extra 120 below for
            // a two-card last row.
            float totalHeight = pointH - (ShowLockCount - stageList.Count % ShowLockCount) * 100 + topMargin;
            if (stageList.Count % ShowLockCount == 2)
            {
                totalHeight += topMargin + 60;
            }
            content.transform.rectTransform().sizeDelta = new Vector2(content.transform.rectTransform().sizeDelta.x, totalHeight);
            // Places the ZheZhao object 10 units below the bottom of the content.
            zheZhao.transform.localPosition = new Vector3(0, -totalHeight - 10);

            var stages = content.transform.Find("Stages").gameObject;
            // Moving Stages and then ZheZhao to the end puts the cards above the cloned
            // backgrounds and ZheZhao above the cards in draw order.
            stages.transform.SetAsLastSibling();
            zheZhao.transform.SetAsLastSibling();

            // Pos0 to Pos2 under Stages give the x and first-row y of the three columns.
            List<Transform> posTransform = new List<Transform>();
            for (int i = 0; i < ShowLockCount; i++)
            {
                posTransform.Add(stages.transform.Find("Pos" + i));
            }
            for (int i = 0; i < stageList.Count; i++)
            {
                string objId = stageList[i].TypeId.ToString();
                // Existing cards are reused by name, so repeated calls update cards rather than
                // duplicate them; only cards for configs in stageList are touched.
                var ts = stages.transform.Find(objId);
                GameObject stageObj = null;
                if (ts == null)
                {
                    stageObj = Tools.AddChild(stages, stageTemplate);
                    stageObj.name = objId;
                }
                else
                {
                    stageObj = ts.gameObject;
                }
                stageObj.SetActive(true);
                PointerClickListener.Get(stageObj).onClick = OnClickStageBtn;

                var posX = posTransform[i % ShowLockCount].localPosition.x;
                // Example: index 4 takes column Pos1 and row 4 / 3 = 1, so it sits 414 units below
                // Pos1.
                var posY = posTransform[i % ShowLockCount].localPosition.y - (i / ShowLockCount) * 414;
                stageObj.transform.localPosition = new Vector3(posX, posY);

                Image bg = stageObj.transform.Find("Xiao_fx_3/tex02").GetComponent<Image>();
                Config.ItemConfig item = Config.ConfigManager.Instance.Get<Config.ItemConfig>(stageList[i].Resource);
                bg.sprite = item.iconSprite;

                Text title = stageObj.transform.Find("TitleBg/Name").GetComponent<Text>();
                Text inventory = stageObj.transform.Find("Inventory").GetComponent<Text>();
                Text reward = stageObj.transform.Find("Reward").GetComponent<Text>();
                // The reward text, red tip and effect are hidden first and turned back on below
                // only when the data calls for it.
                reward.gameObject.SetActive(false);
                var lockBg = stageObj.transform.Find("Bg/LockBg").gameObject;
                var lockTitleBg = stageObj.transform.Find("TitleBg/LockTitleBg").gameObject;
                GameObject redTip = stageObj.transform.Find("RedTip").gameObject;
                redTip.SetActive(false);
                var fx = stageObj.transform.Find("Xiao_fx_3/fx/CD_01").gameObject;
                fx.SetActive(false);
                // Unlocked cards show name, stock and any negotiation; locked cards show the lock
                // art and the card type and level needed to unlock.
                if (BusinessManager.Instance.IsTradePointUnlock(stageList[i].TypeId))
                {
                    lockBg.SetActive(false);
                    lockTitleBg.SetActive(false);
                    inventory.gameObject.SetActive(true);
                    title.text = stageList[i].Name;
                    if (BusinessManager.Instance.tradePointDic.ContainsKey(stageList[i].TypeId))
                    {
                        var tpData = BusinessManager.Instance.tradePointDic[stageList[i].TypeId];
                        if (tpData.currentOutputShow > 0)
                        {
                            reward.gameObject.SetActive(true);
                            reward.text = "X"+Tools.MoneyChange(tpData.currentOutputShow);
                        }
                        inventory.text = "库存：" + tpData.inventory;

                        var talking = stageObj.transform.Find("TitleBg/Talking").gameObject;
                        // A negotiation counts as running when at least one person is assigned and
                        // it has a start time; the same test is used by both timers.
                        if (tpData.personnels.Count > 0 && tpData.startTime > 0)
                        {
                            talking.SetActive(true);
                            title.gameObject.SetActive(false);
                            var personIcons = talking.transform.Find("PersonIcons");
                            // Icon children are looked up by the names 0, 1, 2 and so on; the
                            // first personnels.Count of them are lit.
                            for(int j=0; j<personIcons.childCount; j++)
                            {
                                var light = personIcons.transform.Find(j+"/Light").gameObject;
                                if (j< tpData.personnels.Count)
                                {
                                    light.SetActive(true);
                                }
                                else
                                {
                                    light.SetActive(false);
                                }
                            }

                            var bar = talking.transform.Find("ProgressBar/Light").GetComponent<Image>();
                            bar.fillAmount = tpData.clientProgress/100;

                            // The red tip here needs progress to be exactly 100, while TimerTalk
                            // turns it on at 100 or above.
                            if (tpData.progress == 100)
                            {
                                redTip.SetActive(true);
                            }

                            UpdateFx(tpData, stageObj);
                        }
                        else
                        {
                            talking.SetActive(false);
                            title.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        // With no server data for an unlocked point, stock is shown as zero and
                        // the negotiation area is left as it was.
                        inventory.text = "库存：" + 0;
                    }
                }
                else
                {
                    lockBg.SetActive(true);
                    lockTitleBg.SetActive(true);
                    inventory.gameObject.SetActive(false);

                    // Looks up the text for the card type the stage needs to unlock and pairs it
                    // with the required level.
                    var cardTypeDec = Config.ConfigManager.Instance.Get<Config.CardTypeDecConfig>(stageList[i].unlockCardType);
                    title.text = string.Format("{0} LV.{1}", cardTypeDec.Dec, stageList[i].unlockCardLevel);
                }
            }
        }

        public void ShowPersonView()
        {
            if (personView == null)
            {
                var loader = new Asset.ResourceLoader();
                // Instantiates the PersonUI prefab under the top canvas and adds the PersonView
                // component to it at runtime.
                var assetObj = loader.Instantiate("PersonUI", UIFrame.UIManager.Instance.topCanvas, false);

                personView = assetObj.AddComponent<PersonView>();
            }
            personView.gameObject.SetActive(true);
        }
        public void HidePersonView()
        {
            if (personView != null)
            {
                personView.gameObject.SetActive(false);
            }
        }
        public void ClosePersonView()
        {
            if (personView != null)
            {
                // Destroys the panel and clears the field so the next ShowPersonView creates a
                // fresh one.
                Destroy(personView.gameObject);
                personView = null;
            }
        }

        public void ShowTalkView(int TradingPointId)
        {
            if (talkView == null)
            {
                var loader = new Asset.ResourceLoader();
                var assetObj = loader.Instantiate("TalkUI", UIFrame.UIManager.Instance.topCanvas, false);

                talkView = assetObj.AddComponent<TalkView>();
            }
            talkView.gameObject.SetActive(true);
            // The same TalkView instance is reused and refreshed for whichever trading point is
            // passed.
            talkView.UpdateSelf(TradingPointId);
        }
        public void HideTalkView()
        {
            if (talkView != null)
            {
                talkView.gameObject.SetActive(false);
            }
        }
        public void CloseTalkView()
        {
            if (talkView != null)
            {
                Destroy(talkView.gameObject);
                talkView = null;
            }
        }

        /// <summary>
        /// Runs every second: adds client-side output to running negotiations, refreshes their
        /// reward text and effect, and updates an open talk panel.
        /// </summary>
        void TimerOutput()
        {
            foreach(var key in BusinessManager.Instance.tradePointDic)
            {
                var tpData = key.Value;
                if (tpData.personnels.Count > 0 && tpData.startTime > 0)
                {
                    if (tpData.progress < 100)
                    {
                        // refreshOutputTime counts ticks; output is added on the tick after it
                        // reaches 60, so about once every 61 seconds while progress is below 100.
                        if (tpData.refreshOutputTime >= 60)
                        {
                            tpData.refreshOutputTime = 0;
                            tpData.currentOutput += BusinessManager.Instance.GetTradePointOutputMinute(tpData);
                            Debug.LogFormat("客户端洽谈产出 currentOutput = {0}", tpData.currentOutput);
                        }
                        else
                        {
                            tpData.refreshOutputTime++;
                        }
                    }
                    else
                    {
                        // At full progress the counter is not advanced here, so output is added
                        // only if it already stands at 50 or more.
                        if (tpData.refreshOutputTime >= 50)
                        {
                            tpData.refreshOutputTime = 0;
                            tpData.currentOutput += BusinessManager.Instance.GetTradePointOutputMinute(tpData);
                            Debug.LogFormat("进度结束，快完成的洽谈也产出 currentOutput = {0}", tpData.currentOutput);
                        }
                    }
                    // Looks the card up by trading-point id; this expects each running point in
                    // tradePointDic to have a card under Stages.
                    var stageObj = content.transform.Find("Stages/" + key.Key).gameObject;
                    if (BusinessManager.Instance.IsTradePointUnlock(key.Key))
                    {
                        Text reward = stageObj.transform.Find("Reward").GetComponent<Text>();
                        if (tpData.currentOutputShow > 0)
                        {
                            reward.gameObject.SetActive(true);
                            reward.text = "X" + Tools.MoneyChange(tpData.currentOutputShow);
                        }
                        else
                        {
                            reward.gameObject.SetActive(false);
                        }
                    }
                    UpdateFx(tpData, stageObj);
                }
            }

            // Only updates the talk panel when it exists and is shown.
            if (talkView != null && talkView.gameObject.activeSelf)
            {
                talkView.UpdateOutput();
            }
        }
        /// <summary>
        /// Runs every second: advances each running negotiation's progress by progressPerSec,
        /// capped at 100, and updates its bar, the talk panel and the red tip.
        /// </summary>
        void TimerTalk()
        {
            foreach (var key in BusinessManager.Instance.tradePointDic)
            {
                var talkData = key.Value;
                if (talkData != null)
                {
                    if (talkData.personnels.Count > 0 && talkData.startTime > 0)
                    {
                        // Once clientProgress reaches 100 this branch is skipped, so the bar and
                        // red tip stop changing for that point.
                        if (talkData.clientProgress< 100)
                        {
                            talkData.clientProgress = talkData.clientProgress + talkData.progressPerSec;
                            if(talkData.clientProgress > 100)
                            {
                                talkData.clientProgress = 100;
                            }
                            // progress keeps the whole-number part of clientProgress; example:
                            // 99.5 plus a step of 0.8 is capped at 100 and gives progress 100.
                            talkData.progress = (int)talkData.clientProgress;

                            var stageObj = content.transform.Find("Stages/" + key.Key).gameObject;
                            var talking = stageObj.transform.Find("TitleBg/Talking").gameObject;
                            var bar = talking.transform.Find("ProgressBar/Light").GetComponent<Image>();
                            bar.fillAmount = talkData.clientProgress / 100;

                            if (talkView != null)
                            {
                                talkView.UpdateTalk();
                            }

                            GameObject redTip = stageObj.transform.Find("RedTip").gameObject;
                            if (talkData.progress >= 100)
                            {
                                redTip.SetActive(true);

                                // Tells listeners whether any red tip should now show, as decided
                                // by BusinessManager.CheckRedTip.
                                SignalManager.Instance.updateTradeRedTip.Dispatch(BusinessManager.Instance.CheckRedTip());
                            }
                            else
                            {
                                redTip.SetActive(false);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Scrolls by moving the content so the given card is shown near the top of the view; it
        /// does nothing if no card has that id.
        /// </summary>
        private void LocationScrollViewStagePos(int typeId)
        {
            var stage = content.transform.Find("Stages").gameObject.transform.Find(typeId.ToString());
            if (stage != null)
            {
                Vector2 pos = Tools.UIWorldToLocalPoint(content.transform, stage.position);
                float offsetX = content.transform.localPosition.x;
                // Example: a card at local y -1200 sets the content y to 800, leaving the card
                // about 400 units below the content's top edge in view.
                float offsetY = Mathf.Abs(pos.y) - 400;
                content.transform.localPosition = new Vector2(offsetX, offsetY);
            }
        }

        /// <summary>
        /// Called when the trade-point list signal fires, for example after the request sent in
        /// OnEnable is answered.
        /// </summary>
        private void OnUpdateTradePointList()
        {
            UpdateStageList();
        }
       

        /// <summary>
        /// Shows the output cooldown effect on a card, driven by refreshOutputTime from
        /// TimerOutput, and hides it once negotiation progress is full.
        /// </summary>
        public void UpdateFx(ProtoVO.TradePoint tpData, GameObject go)
        {
            var fx = go.transform.Find("Xiao_fx_3/fx/CD_01").gameObject;
            if (tpData.clientProgress >= 100)
            {
                fx.SetActive(false);
            }
            else
            {
                // Example: a counter of 30 gives cd 0.5 and a shader value of 0.35; a counter of 2
                // gives about 0.033, under 0.05, so the effect is hidden.
                float cd = tpData.refreshOutputTime / 60f;
                if(cd < 0.05f)
                {
                    fx.SetActive(false);
                }
                else
                {
                    fx.SetActive(true);
                    // Accessing material here works on the renderer's own material instance, so
                    // each card's effect gets its own _CD value.
                    fx.GetComponent<MeshRenderer>().material.SetFloat("_CD", cd * 0.7f);
                }
            }
        }
    }

    /// <summary>
    /// View model bound to BusinessView, holding bindable level, experience and gold values.
    /// </summary>
    public class BusinessViewModel : ViewModelBase
    {
        public readonly BindableProperty<int> Level = new BindableProperty<int>();
        public readonly BindableProperty<MainCityExpModel> Exp = new BindableProperty<MainCityExpModel>();
        public readonly BindableProperty<Int64> Gold = new BindableProperty<Int64>();

        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public override void OnDestory()
        {
            base.OnDestory();
        }
    }
}
