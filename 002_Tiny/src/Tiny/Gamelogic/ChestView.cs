/*
 * Shows the chest screen: a list of owned chests, three unlock-queue slots with countdowns, an ad
 * button for a free chest, and tabs that switch to the technology view. All data lives in
 * ChestManager's bagBoxDic and unlockBoxDic. This view only rebuilds UI from them, either directly
 * or when SignalManager signals report changes. Awake wires clicks and signals and draws once,
 * OnEnable asks the server for both lists again, and a one-second repeating Timer counts queued
 * chests down locally. OnDestroy removes every signal listener and the ad callback that Awake
 * registered.
 */
using DG.Tweening;
using ProtoVO;
using System.Collections.Generic;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.Network;
using Tiny.UIFrame;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// Click handlers below find their target by the GameObject's name: tab buttons are named by
    /// ChestTabType integer values, queue slots "0" to "2", and bag entries by boxId.
    /// </summary>
    public class ChestView : UnityGuiView<ChestModel>
    {
        [UIPath("UI/TabBtns")]
        public GameObject TabBtns;
        [UIPath("UI/CloseBtn")]
        public GameObject CloseBtn;
        [UIPath("UI/Views/ChestView")]
        public GameObject ChestViewObj;
        [UIPath("UI/Views/ChestView/OpenUI/OpenList")]
        public GameObject OpenList;
        [UIPath("UI/Views/ChestView/ChestTemplate")]
        public GameObject ChestTemplate;
        [UIPath("UI/Views/ChestView/ChestScrollView")]
        public GameObject ChestScrollView;
        [UIPath("UI/Views/ChestView/ChestScrollView/Viewport/Content")]
        public GameObject Content;
        [UIPath("UI/Views/ChestView/ChestScrollView/Viewport/Content/GetChest")]
        public GameObject GetChest;

        [UIPath("UI/Views/ChestView/ChestPopupBox")]
        public GameObject ChestPopupBoxObj;
        [UIPath("UI/Views/ChestView/ChestCardPopupBox")]
        public GameObject ChestCardPopupBoxObj;

        GameObject curTabBtn;
        AdData getChestAdData;

        //本地的宝箱物体列表
        public Dictionary<int, GameObject> bagChestObjDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Queue slot objects in index order; slot i shows the unlockBoxDic entry with key i + 1.
        /// </summary>
        public List<GameObject> openChestObjList = new List<GameObject>();

        public ChestPopupBox chestPopupBox;
        public ChestCardPopupBox chestCardPopupBox;

        /// <summary>
        /// Set when the app is paused, so that the next resume asks for chest data again.
        /// </summary>
        bool curIsPause;

        protected override void Awake()
        {
            base.Awake();

            // The popup components are attached at runtime here, and later calls reach them
            // through these fields.
            chestPopupBox = ChestPopupBoxObj.AddComponent<ChestPopupBox>();
            chestCardPopupBox = ChestCardPopupBoxObj.AddComponent<ChestCardPopupBox>();

            PointerClickListener.Get(CloseBtn).onClick = OnClickCloseBtn;

            foreach (Transform item in TabBtns.transform)
            {
                PointerClickListener.Get(item.gameObject).onClick = OnClickTabBtn;
            }

            PointerClickListener.Get(GetChest).onClick = OnClickGetChestBtn;

            // The queue always has three slots, found by the child names "0", "1" and "2"; a
            // missing child would throw here.
            for (int i = 0; i < 3; i++)
            {
                GameObject go = OpenList.transform.Find(i.ToString()).gameObject;
                openChestObjList.Add(go);
                PointerClickListener.Get(go).onClick = OnClickOpenChest;
            }

            Singleton<SignalManager>.Instance.UpdateBagChestList.AddListener(OnUpdateBagChestList);
            Singleton<SignalManager>.Instance.UpdateUnlockChestList.AddListener(OnUpdateUnlockChestList);
            Singleton<SignalManager>.Instance.ShowChestRewardItem.AddListener(OnShowChestRewardItem);
            Singleton<SignalManager>.Instance.updateChestTabRedTip.AddListener(OnUpdateChestTabRedTip);
            Singleton<SignalManager>.Instance.selectChestTab.AddListener(OnSelectChestTab);
            UIManager.Instance.Get<TechnologyContext>().showRedSignal.AddListener(OnShowRedSignal);

            //广告数据
            getChestAdData = AdManager.Instance.CreateAdData(3001);
            // Each change to the ad data comes back through OnDataChangeCallback, which redraws
            // the button and the chest tab red tip.
            getChestAdData.dataChangeCallback += OnDataChangeCallback;

            // Draws from whatever ChestManager already holds; OnEnable then asks the server for
            // fresh lists.
            UpdateGetChestAd();
            UpdateBagChestList();
            UpdateUnlockChestList();

            // Starts immediately and then fires once a second, driving the local countdown in
            // Timer.
            InvokeRepeating("Timer", 0f, 1f);
        }

        void OnEnable()
        {
            // Asks the server for both lists each time the view becomes active, then resets the
            // view to the Chest tab.
            Singleton<ChestManager>.Instance.Req_C2SUnlockBoxList();
            Singleton<ChestManager>.Instance.Req_C2SBagBoxList();
            UpdateRedTip();
            SelectTab(ChestTabType.Chest);
        }

        void Start()
        {

        }

        void Update()
        {

        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            getChestAdData.dataChangeCallback -= OnDataChangeCallback;

            Singleton<SignalManager>.Instance.UpdateBagChestList.RemoveListener(OnUpdateBagChestList);
            Singleton<SignalManager>.Instance.UpdateUnlockChestList.RemoveListener(OnUpdateUnlockChestList);
            Singleton<SignalManager>.Instance.ShowChestRewardItem.RemoveListener(OnShowChestRewardItem);
            Singleton<SignalManager>.Instance.updateChestTabRedTip.RemoveListener(OnUpdateChestTabRedTip);
            Singleton<SignalManager>.Instance.selectChestTab.RemoveListener(OnSelectChestTab);
            UIManager.Instance.Get<TechnologyContext>().showRedSignal.RemoveListener(OnShowRedSignal);

            // Closing the chest screen also closes the technology view that the Technology tab
            // reveals.
            UIManager.Instance.Get<TechnologyContext>().CloseView<TechnologyView>(true);

            // Clears the new-chest record for every bag chest, so new-chest red tips last only
            // while this view exists.
            foreach (var item in Singleton<ChestManager>.Instance.bagBoxDic)
            {
                Singleton<ChestManager>.Instance.DeleteNewChest(item.Value.boxId);
            }
        }

        void OnApplicationPause(bool isPause)
        {
            if (isPause)
            {
                curIsPause = true;
            }
            else
            {
                // Only a resume that follows a recorded pause asks for data again; an unpause
                // without an earlier pause does nothing.
                if (curIsPause)
                {
                    Debug.Log("--- 游戏恢复，重新请求宝箱相关数据");
                    Singleton<ChestManager>.Instance.Req_C2SUnlockBoxList();
                    Singleton<ChestManager>.Instance.Req_C2SBagBoxList();
                }
            }
        }

        void Timer()
        {
            // Counts down locally by one per tick. The queue UI and the popup are redrawn once for
            // each box still counting, and boxes already at zero are left alone.
            foreach (var item in Singleton<ChestManager>.Instance.unlockBoxDic)
            {
                if (item.Value.unlockTime > 0)
                {
                    item.Value.unlockTime--;
                    UpdateUnlockChestList();
                    chestPopupBox.UpdateDynamic();
                }
            }
        }

        public void SelectTab(ChestTabType type)
        {
            // Goes through the click handler so that module-lock checks and the Select/UnSelect
            // visuals apply as they do for a real click; the tab button must be named with the
            // enum's integer value.
            OnClickTabBtn(TabBtns.transform.Find(((int)type).ToString()).gameObject);
        }

        /// <summary>
        /// 更新获取免费宝箱广告按钮
        /// </summary>
        public void UpdateGetChestAd()
        {
            var btnBg = GetChest.transform.Find("Bg").GetComponent<Image>();
            var btnText = GetChest.transform.Find("Text").GetComponent<Text>();
            var btnCount = GetChest.transform.Find("Count").GetComponent<Text>();
            var redTip = GetChest.transform.Find("RedTip").gameObject;

            // Three states: cooldown shows the watch-again text with the remaining time, the daily
            // limit hides the count and lowers the text, and any other state shows the
            // watched/limit count at full opacity.
            if (getChestAdData.curState == AdState.CD)
            {
                btnBg.color = new Color(1, 1, 1, 0.7f);
                btnText.transform.localPosition = new Vector3(0, -17);
                btnCount.gameObject.SetActive(true);
                btnText.text = "再次观看";
                btnCount.text = getChestAdData.GetCDTime();
            }
            else if (getChestAdData.curState == AdState.DayShowCountFull)
            {
                btnBg.color = new Color(1, 1, 1, 0.7f);
                btnText.transform.localPosition = new Vector3(0, -35);
                btnCount.gameObject.SetActive(false);
                btnText.text = "明天再来";
            }
            else
            {
                btnBg.color = new Color(1, 1, 1, 1);
                btnText.transform.localPosition = new Vector3(0, -17);
                btnCount.gameObject.SetActive(true);
                btnText.text = "获得宝箱";
                // Example: 2 ads watched out of a limit of 5 shows （2/5）.
                btnCount.text = string.Format("（{0}/{1}）", getChestAdData.curShowCount, getChestAdData.config.TimesLimit);
            }

            // The button's own red tip is hidden in every state.
            redTip.SetActive(false);
        }

        /// <summary>
        /// 更新背包宝箱列表
        /// </summary>
        public void UpdateBagChestList()
        {
            //先清空
            foreach (var item in bagChestObjDic)
            {
                // Full rebuild: every old entry is destroyed before the dictionary is refilled, so
                // entries are never updated in place.
                GameObject.Destroy(item.Value);
            }
            bagChestObjDic.Clear();

            foreach (var item in Singleton<ChestManager>.Instance.bagBoxDic)
            {
                int boxId = item.Key;
                BagBoxData bagBoxData = item.Value;
                GameObject go = Content.AddChild(ChestTemplate);
                go.SetActive(true);
                // The name carries boxId back to OnClickBagChest, which parses it.
                go.name = boxId.ToString();
                bagChestObjDic[boxId] = go;
                BoxConfig boxConfig = Singleton<ConfigManager>.Instance.Get<BoxConfig>(bagBoxData.boxTypeId);

                //显示图标
                Image icon = go.transform.Find("Icon").GetComponent<Image>();
                icon.sprite = boxConfig.itemConfig.iconSprite;

                //点击
                PointerClickListener.Get(go).onClick = OnClickBagChest;

                //红点
                GameObject redTip = go.transform.Find("RedTip").gameObject;
                // The red tip marks chests that ChestManager still records as new; clicking one
                // clears that record.
                if (Singleton<ChestManager>.Instance.CheckNewChest(bagBoxData.boxId))
                {
                    redTip.SetActive(true);
                }
                else
                {
                    redTip.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 更新队列宝箱列表
        /// </summary>
        public void UpdateUnlockChestList()
        {
            for (int i = 0; i < openChestObjList.Count; i++)
            {
                // Slot i reads unlockBoxDic key i + 1, so the queue keys are 1-based.
                Transform objTrans = openChestObjList[i].transform.Find("Chest");
                GameObject redTipObj = openChestObjList[i].transform.Find("RedTip").gameObject;

                GameObject fx = openChestObjList[i].transform.Find("Fx_S0010158_1").gameObject;

                if (Singleton<ChestManager>.Instance.unlockBoxDic.ContainsKey(i + 1))
                {
                    UnlockBoxData unlockBoxData = Singleton<ChestManager>.Instance.unlockBoxDic[i + 1];
                    objTrans.gameObject.SetActive(true);

                    BoxConfig boxConfig = Singleton<ConfigManager>.Instance.Get<BoxConfig>(unlockBoxData.boxTypeId);

                    //显示名称图标
                    Text text = objTrans.transform.Find("Name").GetComponent<Text>();
                    text.text = boxConfig.itemConfig.Name;
                    Image image = objTrans.transform.Find("Icon").GetComponent<Image>();
                    image.sprite = boxConfig.itemConfig.iconSprite;

                    GameObject timeBg = objTrans.transform.Find("TimeBg").gameObject;
                    GameObject openBtn = objTrans.transform.Find("OpenBtn").gameObject;

                    //设置显示时间
                    if (unlockBoxData.unlockTime > 0)
                    {
                        timeBg.SetActive(true);
                        openBtn.SetActive(false);

                        fx.SetActive(false);

                        Text time = timeBg.transform.Find("Time").GetComponent<Text>();
                        Image timeBar = timeBg.transform.Find("TimeBar").GetComponent<Image>();
                        time.text = Tools.TimeFormat2(unlockBoxData.unlockTime);
                        Vector2 buffValue = UIManager.Instance.Get<TechnologyContext>().GetBuffValue(BuffTarget.Chest, BuffEffectType.CD_ADDITION, -1);
                        // Total time is the configured cooldown scaled by (1 - y) and reduced by x
                        // from the chest CD buff. Example: CDTIme 3600, y 0.1 and x 60 give 3180,
                        // so 1590 left fills the bar to 0.5.
                        float totaTime = boxConfig.CDTIme * (1 - buffValue.y) - buffValue.x;
                        // The bar shows the time remaining and shrinks toward 0 as the countdown
                        // runs.
                        timeBar.fillAmount = unlockBoxData.unlockTime / totaTime;
                    }
                    else
                    {
                        //显示领取UI
                        timeBg.SetActive(false);
                        openBtn.SetActive(true);

                        // A chest that is ready shows the open button and the effect instead of
                        // the timer.
                        fx.SetActive(true);
                    }

                    redTipObj.SetActive(false);
                }
                else
                {
                    objTrans.gameObject.SetActive(false);

                    fx.SetActive(false);

                    // An empty slot shows a red tip only on the first slot, and only when bag
                    // chests exist while the queue is completely empty.
                    if (Singleton<ChestManager>.Instance.bagBoxDic.Count > 0 && Singleton<ChestManager>.Instance.unlockBoxDic.Count == 0 && i == 0)
                    {
                        redTipObj.SetActive(true);
                    }
                    else
                    {
                        redTipObj.SetActive(false);
                    }
                }
            }
        }

        public void UpdateRedTip()
        {
            // Tab "1" carries the chest red tip and tab "2" the technology one;
            // OnUpdateChestTabRedTip and OnShowRedSignal later set the same two objects.
            TabBtns.transform.Find("1/RedTip").gameObject.SetActive(Singleton<ChestManager>.Instance.CheckChestTabRedTip());
            TabBtns.transform.Find("2/RedTip").gameObject.SetActive(UIManager.Instance.Get<TechnologyContext>().GetCardInfoListRecord());
        }

        void OnClickCloseBtn(GameObject go)
        {
            UIManager.Instance.Close<ChestContext>(true, true);
            Singleton<SignalManager>.Instance.RestoreMainCityBtn.Dispatch();
        }

        void OnClickTabBtn(GameObject go)
        {
            // Dispatched before any lock check, so listeners hear every tab click, even when the
            // tab does not switch.
            Singleton<SignalManager>.Instance.ChestTabBtnClick.Dispatch();

            ChestTabType type = (ChestTabType)int.Parse(go.name);

            if (type == ChestTabType.Chest)
            {
                // If the module is locked, the method returns before the selection visuals change,
                // and the previous tab stays highlighted.
                if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.technology_express, true))
                {
                    ChestViewObj.SetActive(true);

                    if (ContextBase<TechnologyContext>.Instance.HasView<TechnologyView>())
                    {
                        ContextBase<TechnologyContext>.Instance.GetView<TechnologyView>().Hide(true, null);
                    }
                }
                else
                {
                    return;
                }
            }
            else if (type == ChestTabType.Technology)
            {
                if (Singleton<ModuleUnlockManager>.Instance.IsModuleUnlock(ModuleType.technology_technology, true))
                {
                    ChestViewObj.SetActive(false);
                    UIManager.Instance.Get<TechnologyContext>().GetView<TechnologyView>().Reveal(true, null);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Any other tab only shows a coming-soon message and keeps the current selection.
                PopupBoxManager.ShowFlutterPopupBox("敬请期待!");

                return;
            }

            // curTabBtn is null on the first selection, so there is nothing to unhighlight.
            if (curTabBtn != null)
            {
                curTabBtn.transform.Find("Select").gameObject.SetActive(false);
                curTabBtn.transform.Find("UnSelect").gameObject.SetActive(true);
            }
            curTabBtn = go;
            curTabBtn.transform.Find("Select").gameObject.SetActive(true);
            curTabBtn.transform.Find("UnSelect").gameObject.SetActive(false);
        }

        void OnClickGetChestBtn(GameObject go)
        {
            // Clicks are ignored unless the ad can be shown, for example while it is in cooldown
            // or at the daily limit.
            if (getChestAdData.curState != AdState.CanShow)
            {
                return;
            }

            AdManager.Instance.ShowAd(3001);
        }

        void OnClickBagChest(GameObject go)
        {
            int boxId = int.Parse(go.name);
            Debug.Log("点击背包宝箱 boxId = " + boxId);

            // Looks up the entry by the parsed name, so the bag list must not be stale relative to
            // bagBoxDic.
            chestPopupBox.ShowBagBox(Singleton<ChestManager>.Instance.bagBoxDic[boxId]);

            //点击背包宝箱，先客户端删除红点数据
            Singleton<ChestManager>.Instance.DeleteNewChest(boxId);
            // This rebuild destroys the clicked object itself; nothing after it uses go.
            UpdateBagChestList();

            //已点击新宝箱
            Singleton<SignalManager>.Instance.ChestBtnClick.Dispatch();
        }

        void OnClickOpenChest(GameObject go)
        {
            int openIndex = int.Parse(go.name);
            Debug.Log("点击开启队列宝箱 index = " + openIndex);

            // Clicking an empty slot does nothing beyond the signal at the end.
            if (Singleton<ChestManager>.Instance.unlockBoxDic.ContainsKey(openIndex + 1))
            {
                UnlockBoxData unlockBoxData = Singleton<ChestManager>.Instance.unlockBoxDic[openIndex + 1];
                Debug.Log("该位置有宝箱" + " boxId = " + unlockBoxData.boxId);

                if(unlockBoxData.unlockTime > 0)
                {
                    //宝箱未解锁
                    chestPopupBox.ShowUnlockBox(unlockBoxData);
                }
                else
                {
                    // A chest that has finished unlocking is opened through a server request that
                    // carries its configured BoxType.
                    BoxConfig boxConfig = Singleton<ConfigManager>.Instance.Get<BoxConfig>(unlockBoxData.boxTypeId);
                    //宝箱已解锁，点击打开
                    Singleton<ChestManager>.Instance.Req_C2SBoxOpen(unlockBoxData.boxId, boxConfig.BoxType);
                }
            }

            // Sent for every slot click, whether the slot is filled or empty.
            Singleton<SignalManager>.Instance.OpenChestBtnClick.Dispatch();
        }

        void OnDataChangeCallback(AdData data)
        {
            UpdateGetChestAd();
            // Sends the new chest-tab red tip state through the signal, which
            // OnUpdateChestTabRedTip then applies.
            Singleton<SignalManager>.Instance.updateChestTabRedTip.Dispatch(Singleton<ChestManager>.Instance.CheckChestTabRedTip());
        }

        void OnUpdateBagChestList()
        {
            UpdateBagChestList();
            // The unlock list is redrawn too, because the empty-slot red tip depends on how many
            // bag chests exist.
            UpdateUnlockChestList();
        }

        void OnUpdateUnlockChestList()
        {
            UpdateUnlockChestList();
        }

        void OnShowChestRewardItem(List<ShowItemInfo> itemInfoList)
        {
            chestCardPopupBox.Show(itemInfoList);
        }

        void OnUpdateChestTabRedTip(bool isShow)
        {
            TabBtns.transform.Find("1/RedTip").gameObject.SetActive(isShow);
        }

        void OnShowRedSignal(bool isShow)
        {
            TabBtns.transform.Find("2/RedTip").gameObject.SetActive(isShow);
        }

        void OnSelectChestTab(ChestTabType type)
        {
            SelectTab(type);
        }
    }

    /// <summary>
    /// Both overrides only call the base class.
    /// </summary>
    public class ChestModel : ViewModelBase
    {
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
