/*
 * Runs the renovation screen: a bottom panel that drills from six major categories to subcategory
 * tabs to a grid of furniture cards, plus frames shown while a piece is selected, edited or used
 * to paint. Awake finds widgets and loads config tables, Start wires clicks and rebuilds the
 * new-item red dots from PlayerPrefs, and OnInitialize/OnDestroy add and remove matching signal
 * listeners. Placement and room state are read from and driven through the BuildManager singleton;
 * item add, delete and paint events are forwarded to the cost, task and rent helper views. Tabs
 * and cards are pooled, and tweens tagged with this view are killed before new ones start.
 */
using System.Collections.Generic;
using DG.Tweening;
using Tiny;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// The view reacts through two entry points: button clicks wired in Start and signal listeners
    /// registered in OnInitialize. Guide code reaches it through the public accessors near the end.
    /// </summary>
    public class RenovationView : UnityGuiView<RenovationModel>
    { 
        #region 组件引用信息

        /// <summary>
        /// Helper panels created in Awake. RentView is only initialised when the room has renters,
        /// so its root transform is null-checked before use in AllTaskOverEvent.
        /// </summary>
        private RenovationCostView CostView;
        private RenovationTaskView TaskView;
        private RenovationRentView RentView;
        private RenovationExpand Expand;
        private RectTransform funRootTran;
        private EventTriggerListener roomRotBtn;
        private EventTriggerListener searchTaskBtn;
        private EventTriggerListener startRentBtn;
        private EventTriggerListener taskOverBtn;
        private RectTransform itemRootTran;
        /// <summary>
        /// Anchored Y the item panel tweens to when the category selector opens; noringPosY is the
        /// Y it returns to on close.
        /// </summary>
        private float sltingPosY = 547;
        private float noringPosY = 60;
        /// <summary>
        /// True while the item panel is raised. ExitEvent closes it before leaving the room, and
        /// SwitchSltUI uses it to decide whether the function buttons or the screen button show.
        /// </summary>
        private bool openSelect = false;
        private RectTransform majorRootTran;
        private TypeBtnData wallBtn;
        private TypeBtnData kitchenBtn;
        private TypeBtnData bathBtn;
        private TypeBtnData bedroomBtn;
        private TypeBtnData commonBtn;
        private TypeBtnData rareBtn;
        /// <summary>
        /// Major category buttons in the order they were registered, each carrying its category
        /// index 1 to 6, which is matched against SortType1 in configs.
        /// </summary>
        private List<TypeBtnData> majorList = new List<TypeBtnData>();
        /// <summary>
        /// Text colour of the highlighted tab; norColor is the colour of every other tab.
        /// </summary>
        private Color sltColor = new Color(.21176471f, .20392157f, .4f);
        private Color norColor = new Color(.7647059f, .7490196f, .98039216f);
        private RectTransform subRootTran;
        private RectTransform subTypeBase;
        /// <summary>
        /// Local position of the first subcategory tab; each further tab sits 115 units to the
        /// right, so the third tab (n = 2) lands at x = -60.
        /// </summary>
        Vector3 subStrPos = new Vector3(-290, 104, 0);
        /// <summary>
        /// Count of sub tabs filled for the current major, which is also the subList index the next
        /// InitSubTypeBtn call fills.
        /// </summary>
        private int cacheSubNum = 0;
        /// <summary>
        /// Tabs on screen for the current major; subTotStack holds hidden tabs kept for reuse so
        /// they are not instantiated again.
        /// </summary>
        private List<TypeBtnData> subList = new List<TypeBtnData>();
        private Stack<TypeBtnData> subTotStack = new Stack<TypeBtnData>();
        private RectTransform contentRootTran;
        private RectTransform scrollRectTran;
        private ScrollRect scrollRect;
        private RectTransform itemsTran;
        private RectTransform itemBase;
        /// <summary>
        /// Count of cards laid out in the current grid, also the itemList index of the next card to
        /// fill.
        /// </summary>
        private int cacheItemNum = 0;
        /// <summary>
        /// Row pitch of the card grid, used for the scroll content height.
        /// </summary>
        private const float itemCardHigh = 280;
        /// <summary>
        /// Local position of the first card; cards step 230 right per column and 280 down per row.
        /// </summary>
        Vector3 itemStrPos = new Vector3(-230, -140, 0);
        /// <summary>
        /// Cards per grid row before wrapping to the next line.
        /// </summary>
        private int limitRowCount = 3;
        /// <summary>
        /// Cards on screen; itemTotStack holds hidden cards kept for reuse.
        /// </summary>
        private List<ItemObjData> itemList = new List<ItemObjData>();
        private Stack<ItemObjData> itemTotStack = new Stack<ItemObjData>();
        private RectTransform sltFrameTran;
        private EventTriggerListener sellBtn;
        private EventTriggerListener editorBtn;
        private EventTriggerListener returnBtn;
        private RectTransform editorFrameTran;
        private EventTriggerListener editSellBtn;
        private EventTriggerListener rotItemBtn;
        private EventTriggerListener confirmBtn;
        private Image confirmImage;
        private RectTransform paintFrameTran;
        private Text paintTipText;
        private EventTriggerListener rotRoomBtn;
        private EventTriggerListener paintReturnBtn;
        private EventTriggerListener exitBtn;
        private EventTriggerListener screenBtn;
        /// <summary>
        /// Items that earn a red point: unlocked, with a non-"0" Unlock rule, a nonzero major type,
        /// and not yet clicked by this player.
        /// </summary>
        private List<NewItemData> newItemList = new List<NewItemData>();

        /// <summary>
        /// In a task room items are shown as free, the cost panel is hidden, and exiting goes
        /// through task progress instead of a normal leave.
        /// </summary>
        private bool isTaskRoom = false;
        /// <summary>
        /// Renter count taken from TaskView in Awake; zero means the rent panel is never
        /// initialised and the task panel stays visible.
        /// </summary>
        private int liveCount = 0;
        #endregion

        #region 筛选数据
        /// <summary>
        /// Label configs that define subcategory tabs and item configs that fill the grid, both
        /// keyed by int id and loaded in Awake.
        /// </summary>
        private Dictionary<int, BuildItemLabelConfig> subTypeDic = new Dictionary<int, BuildItemLabelConfig>();
        private Dictionary<int, BuildItemConfig> itemConfigDic = new Dictionary<int, BuildItemConfig>();
        #endregion

        #region 三级装修配置
        /// <summary>
        /// Index of the sub tab auto-clicked when a major category opens; SetSubType lets guide
        /// code preset it, and MajorEvent resets it to 0 after use.
        /// </summary>
        private int sltSubType = 0;
        /// <summary>
        /// Grid cursor while laying out cards: line is the row, row is the column.
        /// </summary>
        private int line = 0, row = 0;
        /// <summary>
        /// True when the selected furniture is a piece that was already placed, so a failed confirm
        /// reverts it instead of deleting it.
        /// </summary>
        private bool sltAlreadyItem;
        /// <summary>
        /// Value driven by the exit tween; a nonzero value also blocks a second exit while the
        /// tween is running.
        /// </summary>
        private float outTime = 0;
        /// <summary>
        /// Last placeability result from ItemPutableEvent, checked before a confirm is accepted.
        /// </summary>
        private bool putable = false;
        #endregion

        #region 教学引导
        /// <summary>
        /// Set by SearchTask so SubEvent still builds the grid, without the empty-category popup,
        /// when the guide lands on an empty subcategory.
        /// </summary>
        private bool searching = false;
        #endregion

        #region tips
        /// <summary>
        /// Localised tip texts keyed by LanguageText ids and read for popups and card labels.
        /// </summary>
        private Dictionary<int, TipsConfigData> tipsConfigDic = new Dictionary<int, TipsConfigData>();
        #endregion
        #region 新装修物品
        /// <summary>
        /// Ids of new items the player has clicked, persisted as one space-separated string under a
        /// per-player PlayerPrefs key.
        /// </summary>
        private List<int> usedList = new List<int>();
        private string usedKey = string.Empty;
        private string usedStr = string.Empty;
        #endregion
        #region 完成装修
        /// <summary>
        /// Set when a task progress update is sent and cleared when its callback is handled; this
        /// drops repeat sends and ignores callbacks this view did not request.
        /// </summary>
        private bool taskExit = false;
        #endregion

        /// <summary>
        /// Finds every widget by child path, creates the helper panels and loads the config tables;
        /// Start relies on all of this being ready.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            #region 占据全屏
            // Anchors stretched from 0 to 1 with a zero sizeDelta make the view fill its parent
            // canvas.
            RectTransform tran = GetComponent<RectTransform>(); tran.sizeDelta = new Vector2(0, 0);
            tran.anchorMin = new Vector2(0, 0);
            tran.anchorMax = new Vector2(1, 1);
            #endregion

            #region Init
            TaskView = new RenovationTaskView();
            CostView= new RenovationCostView();
            RentView= new RenovationRentView();
            Expand = new RenovationExpand();

            // TaskView receives this view, while CostView receives only the transform it searches
            // under.
            TaskView.Init(this);
            CostView.Init(transform);

            // The task panel shows only outside the Editor and Build build types; OnInitialize
            // uses the same test for the task-related listeners.
            UIUtil.SetScale(TaskView.taskRootTran, MonoSingleton<BuildManager>.Instance.buildType != InBuildType.EditorType && MonoSingleton<BuildManager>.Instance.buildType != InBuildType.BuildType);

            liveCount = TaskView.RentCount();
            RentView.initable = liveCount > 0;
            // With renters present the rent panel is built but hidden; AllTaskOverEvent decides
            // when it replaces the task panel.
            if (liveCount > 0)
            {
                RentView.Init(this);
                RentView.InitRenterData();
                UIUtil.SetScale(RentView.rentRootTran,false);
            }
            isTaskRoom = MonoSingleton<BuildManager>.Instance.isTaskRoom;
            // Task rooms cost nothing, so the cost panel is hidden there.
            UIUtil.SetScale(CostView.costRootTran, !isTaskRoom);
            #endregion

            #region 功能
            funRootTran = transform.Find("FunFrame") as RectTransform;
            roomRotBtn = EventTriggerListener.Get(funRootTran.Find("Rot"));
            searchTaskBtn = EventTriggerListener.Get(funRootTran.Find("Task"));
            startRentBtn = EventTriggerListener.Get(funRootTran.Find("StartRent"));
            taskOverBtn = EventTriggerListener.Get(funRootTran.Find("TaskOver"));
            #endregion

            #region  物品栏
            itemRootTran = transform.Find("ItemFrame") as RectTransform;
            majorRootTran = itemRootTran.Find("Type") as RectTransform;
            // Each call finds the button by child name under majorRootTran and appends it to
            // majorList with its category index, so order here sets majorList order.
            InitMajorTypeBtn(wallBtn, "Wall", 1);
            InitMajorTypeBtn(kitchenBtn, "Kitchen", 2);
            InitMajorTypeBtn(bathBtn, "Bath", 3);
            InitMajorTypeBtn(bedroomBtn, "Bedroom", 4);
            InitMajorTypeBtn(commonBtn, "Common", 5);
            InitMajorTypeBtn(rareBtn, "Rare", 6);
          
            subRootTran = itemRootTran.Find("SubType") as RectTransform;
            subTypeBase = subRootTran.Find("SubTypeBase") as RectTransform;

            contentRootTran = itemRootTran.Find("Content") as RectTransform;
            scrollRectTran = itemRootTran.Find("Content/ScrollRect") as RectTransform;
            scrollRect = scrollRectTran.GetComponent<ScrollRect>();
            itemsTran = itemRootTran.Find("Content/ScrollRect/Items") as RectTransform;
            // The card template sits outside the scroll content; clones are parented to itemsTran
            // so they scroll.
            itemBase = contentRootTran.Find("Item") as RectTransform;
            #endregion

            #region 三级装修
            sltFrameTran = transform.Find("SltFrame") as RectTransform;
            sellBtn = EventTriggerListener.Get(transform.Find("SltFrame/Sell"));
            editorBtn = EventTriggerListener.Get(transform.Find("SltFrame/Editor"));
            returnBtn = EventTriggerListener.Get(transform.Find("SltFrame/Return"));

            editorFrameTran = transform.Find("EditorFrame") as RectTransform;
            editSellBtn = EventTriggerListener.Get(transform.Find("EditorFrame/Sell"));
            rotItemBtn = EventTriggerListener.Get(transform.Find("EditorFrame/Rot"));
            confirmBtn = EventTriggerListener.Get(transform.Find("EditorFrame/Confirm"));
            confirmImage = transform.Find("EditorFrame/Confirm").GetComponent<Image>();
            #endregion

            #region 四级装修
            paintFrameTran = transform.Find("PaintFrame") as RectTransform;
            paintTipText = paintFrameTran.Find("Tip/Text").GetComponent<Text>();
            rotRoomBtn = EventTriggerListener.Get(paintFrameTran.Find("Rot"));
            paintReturnBtn = EventTriggerListener.Get(paintFrameTran.Find("Return"));
            #endregion

            #region 其他
            exitBtn = EventTriggerListener.Get(transform.Find("Exit"));
            screenBtn = EventTriggerListener.Get(transform.Find("ScreenBtn"));
            #endregion 

            #region 筛选数据加载
            // Tables are loaded here so Start can scan itemConfigDic and card building can read
            // tipsConfigDic.
            subTypeDic = ConfigManager.Instance.GetDatas<BuildItemLabelConfig>();
            itemConfigDic = ConfigManager.Instance.GetDatas<BuildItemConfig>();
            tipsConfigDic = ConfigManager.Instance.GetDatas<TipsConfigData>();
            #endregion
        }
        /// <summary>
        /// Wires every click handler, rebuilds the new-item list from saved data, then sets the
        /// initial frame and button visibility.
        /// </summary>
        private void Start()
        {
            // The search-task button is scaled to zero in Build type; IsSelfOrTask later also
            // toggles its active state.
            searchTaskBtn.transform.localScale = MonoSingleton<BuildManager>.Instance.buildType == InBuildType.BuildType ? Vector3.zero : Vector3.one;

            #region 按钮注册
            roomRotBtn.onClick = (GameObject a) => { RenovationSignal.RotCameraSignal.Dispatch(); };
            searchTaskBtn.onClick = (GameObject a) => { SearchTask(); };
            startRentBtn.onClick = (GameObject a) => { StartRentEvent(); };
            // Ending the task starts the progress update, plays a rainbow effect 15 units in front
            // of the 3D camera for 3 seconds, and reports guide step 40007.
            taskOverBtn.onClick = (GameObject a) => { TaskExitEvent(); ParticleManager.Instance.ShowParticle("FX_Rainbow", MonoSingleton<BuildManager>.Instance.camera3D.transform, new Vector3(0, 0, 15), 3, false); GuideSignal.guideStepSignal.Dispatch(40007); };

            // Selling from the select frame also saves the room's furniture and refreshes
            // fineness, which the editor-frame sell button does not do.
            sellBtn.onClick = (GameObject a) => { DelItemEvent(); MonoSingleton<BuildManager>.Instance.curRoom.SaveFurnitureData(); RenovationSignal.RefreshFinenessSignal.Dispatch(); };
            editorBtn.onClick = (GameObject a) => { ConfirmSelectEvent(); };
            returnBtn.onClick = (GameObject a) => { SltNullOrReturnEvent(); };

            editSellBtn.onClick = (GameObject a) => { DelItemEvent(); };
            rotItemBtn.onClick = (GameObject a) => { MonoSingleton<BuildManager>.Instance.RotItemEvent(); RenovationSignal.AIPtRotItemSignal.Dispatch(); };
            confirmBtn.onClick = (GameObject a) => { ConfirmOrReturnEvent(); };

            rotRoomBtn.onClick = (GameObject a) => { RenovationSignal.RotCameraSignal.Dispatch(); };
            // Leaving paint mode first runs the shared exit path, then tells listeners paint mode
            // ended.
            paintReturnBtn.onClick = (GameObject a) => { ExitEvent(); RenovationSignal.PaintExitSignal.Dispatch(); };

            exitBtn.onClick = (GameObject a) => { ExitEvent(); };
            // The full-screen button behaves like exit and also dispatches ScreenExitSignal.
            screenBtn.onClick = (GameObject a) => { ExitEvent(); RenovationSignal.ScreenExitSignal.Dispatch(); };
            #endregion
            #region 新物品
            // The used-card key is scoped by player id, so each player on the device keeps
            // separate red-point history.
            usedKey = GameData.Instance.PlayerId.ToString() + "_UsedCardKey";
            usedStr = PlayerPrefs.GetString(usedKey);
            // An empty string means nothing saved; otherwise "12 40 7" becomes [12, 40, 7].
            // int.Parse throws on any non-numeric entry.
            if (!string.IsNullOrEmpty(usedStr))
            {
                string[] usedArray = usedStr.Split(' ');
                foreach (string v in usedArray)
                {
                    usedList.Add(int.Parse(v));
                }
            }
            // An item counts as new only if its first major type is nonzero, it is unlocked, its
            // Unlock rule is not "0", and its id is not in usedList.
            int tType1;
            foreach (BuildItemConfig item in itemConfigDic.Values)
            {
                tType1 = item.SortType1[0];
                if (tType1.Equals(0)) continue;
                if (!item.unlock) continue;
                if (item.Unlock.Equals("0")) continue;
                if (usedList.FindIndex(a => a.Equals(item.TypeId)) >= 0) continue;
                NewItemData data = new NewItemData();
                data.id = item.TypeId;
                data.majorId = item.SortType1[0];
                data.subId = item.SortType2[0];
                newItemList.Add(data);
            }
            #endregion 
            // Red points are set only after newItemList is complete, since they are derived from
            // it.
            Expand.SetMajorTypeRedPoint(majorList, newItemList);
            // Starts with no selection frame, panel lowered and the function buttons visible.
            SwitchSltUI(false);
            IsSelfOrTask();
        }
        /// <summary>
        /// Registers signal listeners; OnDestroy removes the same set, so both lists must change
        /// together.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            RenovationSignal.SltNullItemSignal.AddListener(SltNullOrReturnEvent);
            RenovationSignal.SltItem3DSignal.AddListener(SltItem3DEvent);
            RenovationSignal.ItemPutableSignal.AddListener(ItemPutableEvent);

            RenovationSignal.UnlockItemSignal.AddListener(UnlockItemEvent);
            RenovationSignal.PlayParticleSignal.AddListener(PlayParticleEvent);
            RenovationSignal.AllTaskOverSignal.AddListener(AllTaskOverEvent);
            TaskSignal.ProgressCallbackSignal.AddListener(TaskOverCallback);

            RenovationSignal.SwitchPaintReturnBtnSignal.AddListener(SwitchPaintReturnBtnEvent);
            RenovationSignal.AddItemSignal.AddListener(AddItemEvent);
            RenovationSignal.DelItemSignal.AddListener(DelItemEvent);
            RenovationSignal.PaintSignal.AddListener(PaintEvent);

            // Task, wall and renter listeners exist only outside Editor and Build types;
            // AllTaskOverEvent then sets the initial task/rent panel state.
            if (MonoSingleton<BuildManager>.Instance.buildType != InBuildType.EditorType && MonoSingleton<BuildManager>.Instance.buildType != InBuildType.BuildType)
            {
                RenovationSignal.BusinessWallSignal.AddListener(TaskView.BusinessWallEvent);
                RenovationSignal.WallChangeSignal.AddListener(TaskView.WallChangeEvent);
                RenovationSignal.RefreshRenterDataSignal.AddListener(RentView.RefreshRenterEvent);
                AllTaskOverEvent();
            }
            RenovationSignal.ErrorExitSignal.AddListener(ErrorExitRenovationEvent);
            RenovationSignal.RefreshFinenessSignal.AddListener(TaskView.ResetFineness);
            SignalManager.Instance.playerPropertyUpdate.AddListener(CostView.UpdateInfo);
        }
        /// <summary>
        /// Mirrors OnInitialize. The build-type test is evaluated again here, so buildType must
        /// match its value at registration for the right listeners to be removed.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            RenovationSignal.SltNullItemSignal.RemoveListener(SltNullOrReturnEvent);
            RenovationSignal.SltItem3DSignal.RemoveListener(SltItem3DEvent);
            RenovationSignal.ItemPutableSignal.RemoveListener(ItemPutableEvent);

            RenovationSignal.UnlockItemSignal.RemoveListener(UnlockItemEvent);
            RenovationSignal.PlayParticleSignal.RemoveListener(PlayParticleEvent);
            RenovationSignal.AllTaskOverSignal.RemoveListener(AllTaskOverEvent);
            TaskSignal.ProgressCallbackSignal.RemoveListener(TaskOverCallback);

            RenovationSignal.SwitchPaintReturnBtnSignal.RemoveListener(SwitchPaintReturnBtnEvent);
            RenovationSignal.AddItemSignal.RemoveListener(AddItemEvent);
            RenovationSignal.DelItemSignal.RemoveListener(DelItemEvent);
            RenovationSignal.PaintSignal.RemoveListener(PaintEvent);

            if (MonoSingleton<BuildManager>.Instance.buildType != InBuildType.EditorType && MonoSingleton<BuildManager>.Instance.buildType != InBuildType.BuildType)
            {
                RenovationSignal.BusinessWallSignal.RemoveListener(TaskView.BusinessWallEvent);
                RenovationSignal.WallChangeSignal.RemoveListener(TaskView.WallChangeEvent);
                RenovationSignal.RefreshRenterDataSignal.RemoveListener(RentView.RefreshRenterEvent);
            }
            RenovationSignal.ErrorExitSignal.RemoveListener(ErrorExitRenovationEvent);
            RenovationSignal.RefreshFinenessSignal.RemoveListener(TaskView.ResetFineness);
            SignalManager.Instance.playerPropertyUpdate.RemoveListener(CostView.UpdateInfo);
        }

        #region 大类型选择
        /// <summary>
        /// Builds one major category button from its child transform, hooks its click to MajorEvent
        /// and leaves it in the unselected look with its red point hidden.
        /// </summary>
        private void InitMajorTypeBtn(TypeBtnData data, string name, int index)
        {
            data = new TypeBtnData();
            data.tran = majorRootTran.Find(name);
            data.index = index;
            data.sltTran = data.tran.Find("Slt");
            data.norTran = data.tran.Find("Nor");
            data.text = data.tran.Find("Text").GetComponent<Text>();

            data.btn = EventTriggerListener.Get(data.tran);
            // The lambda captures this call's new TypeBtnData, so each button passes its own data
            // to MajorEvent.
            data.btn.onClick = (GameObject a) => { MajorEvent(data); };
            data.redPoint = data.tran.Find("RedPoint");
            UIUtil.SetScaleHide(data.redPoint);

            majorList.Add(data);

            UIUtil.SetScaleHide(data.sltTran);
            UIUtil.SetScaleShow(data.norTran);
            data.text.color = norColor;
        }
        /// <summary>
        /// Opens a major category: highlights it, rebuilds its sub tabs from label configs,
        /// auto-clicks one tab to fill the grid, and raises the panel if it is down.
        /// </summary>
        private void MajorEvent(TypeBtnData data)
        {
            // Refuses categories with no items for the current task config, leaving the previous
            // selection untouched.
            if (Expand.NotItemInMajor(TaskView.taskConfig, data.index))
            {
                PopupBoxManager.ShowFlutterPopupBox("这个分类里面什么都没有");
                return;
            }

            foreach (TypeBtnData _data in majorList)
            {
                if (_data.Equals(data))
                {
                    UIUtil.SetScaleShow(_data.sltTran);
                    UIUtil.SetScaleHide(_data.norTran);
                    _data.text.color = sltColor;
                }
                else
                {
                    UIUtil.SetScaleHide(_data.sltTran);
                    UIUtil.SetScaleShow(_data.norTran);
                    _data.text.color = norColor;
                }
            }
            // Every current sub tab is hidden and pushed to the pool before the new set is built,
            // so cacheSubNum restarts at 0.
            cacheSubNum = 0;
            foreach (TypeBtnData _data in subList)
            {
                UIUtil.SetScaleHide(_data.tran);
                subTotStack.Push(_data);
            }
            subList.Clear();

            int type = data.index;
            // One tab is created per label config whose SortType1 equals this category index, in
            // dictionary enumeration order.
            foreach (BuildItemLabelConfig item in subTypeDic.Values)
            {
                if (item.SortType1 == type) InitSubTypeBtn(item);
            }
            // Simulates a click on the preset tab, which runs SubEvent and fills the grid. This
            // indexes subList, so the category needs more than sltSubType labels.
            subList[sltSubType].btn.OnPointerClick(null);
            sltSubType = 0;
            Expand.SetSubTypeRedPoint(subList, newItemList);

            // When the panel is already up, only the tabs and grid change; otherwise it tweens up
            // in 0.2 s, hides the function buttons and shows the screen button.
            if (openSelect) return;
            // Kills any open or close tween tagged with this view so the two never run at once.
            DOTween.Kill(this, false);
            itemRootTran.DOAnchorPos3DY(sltingPosY, 0.2f).SetTarget(this);
            UIUtil.SetScaleHide(funRootTran);
            openSelect = true;
            screenBtn.gameObject.SetActive(true);
            RenovationSignal.ClickItemTypeSignal.Dispatch();
        }
        /// <summary>
        /// Fills the next sub tab from a label config, reusing a pooled tab when available and
        /// instantiating the template only when the pool is empty.
        /// </summary>
        private void InitSubTypeBtn(BuildItemLabelConfig config)
        {
            TypeBtnData curBtn;
            if (subTotStack.Count == 0)
            {
                TypeBtnData data = new TypeBtnData();
                data.tran = UnityEngine.Object.Instantiate(subTypeBase, subRootTran, false);
                data.sltTran = data.tran.Find("Slt");
                data.norTran = data.tran.Find("Nor");
                data.text = data.tran.Find("Text").GetComponent<Text>();
                data.btn = EventTriggerListener.Get(data.tran);
                data.redPoint = data.tran.Find("RedPoint");
                UIUtil.SetScaleHide(data.redPoint);
                subList.Add(data);
            }
            else subList.Add(subTotStack.Pop());
            // A tab just created or popped was appended, and cacheSubNum equals its index because
            // both restart together in MajorEvent.
            curBtn = subList[cacheSubNum];
            curBtn.index = config.SortType2;
            // Places the tab in one row: with subStrPos x = -290, tab n sits at x = -290 + 115n.
            curBtn.tran.localPosition = subStrPos + new Vector3(115 * cacheSubNum, 0, 0);
            UIUtil.SetScaleShow(curBtn.tran);
            curBtn.text.text = config.SortType2Name;
            // Every tab starts in the selected look; the automatic click that follows in
            // MajorEvent sets the real highlight.
            UIUtil.SetScaleShow(curBtn.sltTran);
            UIUtil.SetScaleHide(curBtn.norTran);
            // onClick is replaced, not added to, so a reused tab never keeps the handler from its
            // previous use.
            curBtn.btn.onClick = (GameObject a) => { SubEvent(curBtn); };
            cacheSubNum++;
        }
        /// <summary>
        /// Highlights the clicked tab and rebuilds the card grid for its subcategory.
        /// </summary>
        private void SubEvent(TypeBtnData data)
        {
            foreach (TypeBtnData _data in subList)
            {
                if (_data.Equals(data))
                {
                    UIUtil.SetScaleShow(_data.sltTran);
                    UIUtil.SetScaleHide(_data.norTran);
                    _data.text.color = sltColor;
                }
                else
                {
                    UIUtil.SetScaleHide(_data.sltTran);
                    UIUtil.SetScaleShow(_data.norTran);
                    _data.text.color = norColor;
                }
            }
            // For an empty subcategory the grid is cleared and a popup shown, unless a guide
            // search is running; then the flag is consumed and the grid is built anyway.
            if (Expand.NotItemInSub(TaskView.taskConfig, data.index))
            {
                if (!searching)
                {
                    PopupBoxManager.ShowFlutterPopupBox("这个分类里面什么都没有");
                    foreach (ItemObjData _data in itemList)
                    {
                        UIUtil.SetScaleHide(_data.tran);
                        itemTotStack.Push(_data);
                    }
                    itemList.Clear();
                    return;
                }
                searching = false;
            }
            CreatItem(false, data.index);
        }
        /// <summary>
        /// Recycles every current card, then lays out one card per item that Expand.SortOrder
        /// returns for this subcategory and task config, and sizes the scroll content.
        /// </summary>
        private void CreatItem(bool major, int index)
        {
            line = row = 0;
            cacheItemNum = 0;
            foreach (ItemObjData _data in itemList)
            {
                UIUtil.SetScaleHide(_data.tran);
                itemTotStack.Push(_data);
            }
            itemList.Clear();

            foreach (BuildItemConfig item in Expand.SortOrder(TaskView.taskConfig, index))
            {
                CreatItem(item);
            }
            // Height covers full rows plus 80: 7 cards give (6/3)*280 + 280 + 80 = 920; with no
            // cards, integer division makes (-1)/3 zero, giving 360.
            itemsTran.sizeDelta = new Vector2(itemsTran.sizeDelta.x, (cacheItemNum - 1) / 3 * itemCardHigh + 1 * itemCardHigh + 80);
        }
        /// <summary>
        /// Fills the next card from an item config: pulls a pooled card or clones the template,
        /// sets name and icon, picks the cost or unlock label, and places it in the grid.
        /// </summary>
        private void CreatItem(BuildItemConfig config)
        {
            if (itemTotStack.Count == 0)
            {
                ItemObjData data = new ItemObjData();
                data.tran = UnityEngine.Object.Instantiate(itemBase, itemsTran, false);
                data.name = data.tran.Find("Name").GetComponent<Text>();
                data.image = data.tran.Find("Image").GetComponent<Image>();
                data.costImage = data.tran.Find("CostFrame/Image").GetComponent<Image>();
                data.costText = data.tran.Find("CostFrame/Text").GetComponent<Text>();
                data.redPoint = data.tran.Find("RedPoint");
                data.mask = data.tran.Find("Mask");
                data.unlockText = data.tran.Find("CostFrame/UnlockCondition").GetComponent<Text>();
                data.btn = PointerAndDragListener.Get(data.tran.gameObject);
                // Drag handlers are added only when a card is created, so pooled cards never stack
                // duplicates; forwarding them to the ScrollRect lets a drag that starts on a card
                // scroll the list.
                data.btn.onBeginDrag += delegate (PointerEventData e) { scrollRect.OnBeginDrag(e); };
                data.btn.onDrag += (PointerEventData e) => { scrollRect.OnDrag(e); };
                data.btn.onEndDrag += delegate (PointerEventData e) { scrollRect.OnEndDrag(e); };
                itemList.Add(data);
            }
            else itemList.Add(itemTotStack.Pop());
            // The card just added sits at index cacheItemNum because itemList was cleared and the
            // counter reset together in the grid builder.
            ItemObjData itemBtn = itemList[cacheItemNum];

            itemBtn.id = config.TypeId;
            itemBtn.config = config;
            itemBtn.name.text = config.Name;
            itemBtn.image.sprite = MonoSingleton<GameManager>.Instance.LoadSprite(config.Icon);
            itemBtn.unlock = config.unlock;
            itemBtn.isNew = false;
            UIUtil.SetScaleHide(itemBtn.redPoint);

            // Locked cards show a mask; all three label parts are hidden first, so exactly one
            // display branch below decides what shows.
            UIUtil.SetScale(itemBtn.mask, !itemBtn.unlock);
            UIUtil.SetScale(itemBtn.costImage.transform, false);
            UIUtil.SetScale(itemBtn.costText.transform, false);
            UIUtil.SetScale(itemBtn.unlockText.transform, false);
            // Unlock is an underscore-separated rule whose first field picks the case, e.g.
            // "2_500" shows a price of 500. Cases 2 and 3 store their case number as unlockTip,
            // which ItemClick tests for.
            if (!itemBtn.unlock)
            {
                string[] unlockArray = config.Unlock.Split('_');
                switch (unlockArray[0])
                {
                    case "1":
                        UIUtil.SetScale(itemBtn.unlockText.transform, true);
                        // Field 1 of the rule is inserted into the card label through
                        // string.Format and into the tap tip by replacing the #1# marker.
                        itemBtn.unlockText.text = string.Format(tipsConfigDic[LanguageText.LvUnlockInCard].Dec, unlockArray[1]);
                        itemBtn.unlockTip = tipsConfigDic[LanguageText.LvUnlockToGet].Dec.Replace("#1#", unlockArray[1]);
                        break;
                    case "2":
                        UIUtil.SetScale(itemBtn.costImage.transform, true);
                        UIUtil.SetScale(itemBtn.costText.transform, true);
                        itemBtn.costText.text = unlockArray[1];
                        itemBtn.unlockTip = "2";
                        break;
                    case "3":
                        UIUtil.SetScale(itemBtn.costImage.transform, true);
                        UIUtil.SetScale(itemBtn.costText.transform, true);
                        itemBtn.costText.text = unlockArray[1];
                        itemBtn.unlockTip = "3";
                        break;
                    case "4":
                        UIUtil.SetScale(itemBtn.unlockText.transform, true);
                        itemBtn.unlockText.text = LanguageText.ClearToGet;
                        itemBtn.unlockTip = tipsConfigDic[LanguageText.ClearToGetFloat].Dec;
                        break;
                    case "5":
                        UIUtil.SetScale(itemBtn.unlockText.transform, true);
                        itemBtn.unlockText.text = LanguageText.HomeExpo;
                        itemBtn.unlockTip = tipsConfigDic[LanguageText.HomeExpoToGet].Dec;
                        break;
                    case "6":
                        UIUtil.SetScale(itemBtn.unlockText.transform, true);
                        itemBtn.unlockText.text = string.Format(tipsConfigDic[LanguageText.HouseUnlcokInCard].Dec, unlockArray[1]);
                        itemBtn.unlockTip = tipsConfigDic[LanguageText.UnlockHouseToGet].Dec.Replace("#1#", unlockArray[1]);
                        break;
                }
            }
            else
            {
                // In a task room every unlocked item is labelled free, whatever its UseCost.
                if (isTaskRoom)
                {
                    UIUtil.SetScale(itemBtn.unlockText.transform, true);
                    itemBtn.costText.text = "";
                    itemBtn.unlockText.text = LanguageText.Free;
                }
                else
                {
                    if (config.UseCost != 0)
                    {
                        UIUtil.SetScale(itemBtn.costImage.transform, true);
                        UIUtil.SetScale(itemBtn.costText.transform, true);
                        itemBtn.costText.text = config.UseCost.ToString();
                    }
                    else
                    {
                        UIUtil.SetScale(itemBtn.unlockText.transform, true);
                        itemBtn.costText.text = "";
                        itemBtn.unlockText.text = LanguageText.Free;
                    }


                    // Items with a non-"0" Unlock rule that this player has never clicked get a
                    // red point and isNew; task rooms skip this.
                    if (!config.Unlock.Equals("0"))
                    {
                        if (usedList.FindIndex(a => a.Equals(itemBtn.id)) < 0)
                        {
                            itemBtn.isNew = true;
                            UIUtil.SetScaleShow(itemBtn.redPoint);
                        }
                    }
                }
            }

            // Rebound on every fill so the closure refers to this card's data, not a previous
            // occupant's.
            itemBtn.btn.onClick = (GameObject a) => { ItemClick(itemBtn); };
            UIUtil.SetScaleShow(itemBtn.tran);
            itemBtn.tran.localPosition = itemStrPos + new Vector3(row * 230, line * -280, 0);
            cacheItemNum++;
            row++;
            // After the third card in a row, the column resets and the next card starts a new
            // line.
            if (row >= limitRowCount)
            {
                row -= limitRowCount;
                line++;
            }

        }
        /// <summary>
        /// Runs the checks before an item may be picked and, if all pass, starts placement or
        /// painting through SltItemSignal and switches to the matching frame.
        /// </summary>
        private void ItemClick(ItemObjData data)
        {
            if (!data.unlock)
            {
                // Rule 2 items can be bought here: the price is field 1 of Unlock, e.g. "2_500"
                // needs at least 500 coins; otherwise the player gets a gold popup and the
                // money-deficit box.
                if (data.unlockTip.Equals("2"))
                {
                    string price = data.config.Unlock.Split('_')[1];
                    if (GameData.Instance.playerInfo.coin >= int.Parse(price))
                    {
                        MonoSingleton<BuildModel>.Instance.ReqUnlockFurniture(data.id);
                        return;
                    }
                    else
                    {
                        PopupBoxManager.ShowFlutterPopupBox(tipsConfigDic[LanguageText.InsufficientGold].Dec);
                        MonoSingleton<AdManager>.Instance.ShowMoneyDeficitPopupBox();
                        return;
                    }
                }
                else if (data.unlockTip.Equals("3")) return;
                PopupBoxManager.ShowFlutterPopupBox(data.unlockTip);
                return;
            }
            // The first click clears the red point, updates category red points, and appends the
            // id to the saved string so it stays cleared on later visits.
            if (!isTaskRoom && data.isNew)
            {
                data.isNew = false;
                UIUtil.SetScaleHide(data.redPoint);
                // isNew is set only when the id was absent from usedList, which matches how
                // newItemList was built, so the index is expected to be found.
                int index = newItemList.FindIndex(a => a.id.Equals(data.id));
                newItemList.RemoveAt(index);
                Expand.JudgeTypeRedPoint(majorList, subList, newItemList, data);
                if (string.IsNullOrEmpty(usedStr)) usedStr = data.id.ToString();
                else usedStr = usedStr + " " + data.id.ToString();
                PlayerPrefs.SetString(usedKey, usedStr);
                usedList.Add(data.id);
            }

            // Spending counts pending room cost: coin 1000 with totalCost 800 leaves 200, so an
            // item with UseCost 300 is refused.
            if (!isTaskRoom && data.config.UseCost != 0)
            {
                if (GameData.Instance.playerInfo.coin - MonoSingleton<BuildManager>.Instance.curRoom.totalCost < data.config.UseCost)
                {
                    PopupBoxManager.ShowFlutterPopupBox(tipsConfigDic[LanguageText.InsufficientGold].Dec);
                    MonoSingleton<AdManager>.Instance.ShowMoneyDeficitPopupBox();
                    return;
                }
            }
            BuildItemConfig config = ConfigManager.Instance.Get<BuildItemConfig>(data.id);
            // Blocks the pick when the room already holds UseLimit or more of this type; a
            // UseLimit of 0 means no limit.
            if (config.UseLimit > 0 && MonoSingleton<BuildManager>.Instance.curRoom.limitFurnitureDic.ContainsKey(config.TypeId) && MonoSingleton<BuildManager>.Instance.curRoom.limitFurnitureDic[config.TypeId] >= config.UseLimit)
            {

                PopupBoxManager.ShowFlutterPopupBox(tipsConfigDic[LanguageText.UseLimit].Dec);
                return;
            }
      
            // Outside Editor and Build types, beds are also capped by TaskView.BedLimit.
            if (config.ItemType.Equals(ItemType.Bed) && MonoSingleton<BuildManager>.Instance.buildType != InBuildType.EditorType && MonoSingleton<BuildManager>.Instance.buildType != InBuildType.BuildType && TaskView.BedLimit())
            {
                PopupBoxManager.ShowFlutterPopupBox(tipsConfigDic[LanguageText.UseLimit].Dec);
                return;
            }
            // A door needs a qualifying wall in the room's wall list before it can be picked.
            if (config.ItemType.Equals(ItemType.Door))
            { 
                bool hasWall = false;
                foreach(Furniture w in MonoSingleton<BuildManager>.Instance.curRoom.furnitureWallList)
                {
                    if (w.itemConfig.RuleType == 1 || w.itemConfig.RuleType == 3 && !w.isOri)
                    {
                        hasWall = true;break;
                    }
                }
                if (!hasWall)
                {
                    PopupBoxManager.ShowFlutterPopupBox(tipsConfigDic[LanguageText.NeedWall].Dec);
                    return;
                }
            }

            screenBtn.gameObject.SetActive(false);
            // RuleType 5 or 6 picks Paint, 3 or 4 picks Embed, anything else Editor; Embed reuses
            // the paint frame.
            SltUIType type = (config.RuleType == 5 || config.RuleType == 6) ? SltUIType.Paint : (config.RuleType == 3 || config.RuleType == 4) ? SltUIType.Embed : SltUIType.Editor;
            RenovationSignal.SltItemSignal.Dispatch(data.id, type);
            SwitchSltUI(true, type);
            // The tip line is only set for rule types 5, 6 and 4.
            if (config.RuleType == 5) paintTipText.text = "点击地板粉刷";
            else if (config.RuleType == 6) paintTipText.text = "点击墙面粉刷";
            else if (config.RuleType == 4) paintTipText.text = "点击墙体加门";
            GuideSignal.guideStepSignal.Dispatch(40004);
        }
        #endregion

        #region 三级界面
        /// <summary>
        /// Moves the selected placed piece into the Build_Put room state and shows the editor
        /// frame.
        /// </summary>
        private void ConfirmSelectEvent()
        {
            MonoSingleton<BuildManager>.Instance.curRoom.ChangeState<Build_Put>();
            SwitchSltUI(true, SltUIType.Editor);
        }
        /// <summary>
        /// Plays the sell sound, resets arrows, has BuildManager delete the current piece, and
        /// returns to the unselected layout.
        /// </summary>
        private void DelItemEvent()
        {
            AudioManager.Instance.PlayEffect("Build_SellItem", 0f);
            RenovationSignal.RecoveryArrowSignal.Dispatch();
            MonoSingleton<BuildManager>.Instance.DelItemEvent();
            SwitchSltUI(false);
        }
        /// <summary>
        /// Confirms the piece being edited, or backs out when its state does not allow placement.
        /// </summary>
        private void ConfirmOrReturnEvent()
        {
            // The confirm button is greyed via ItemPutableEvent, but the tap is still received, so
            // placeability is checked again here.
            if (!putable)
            {
                PopupBoxManager.ShowFlutterPopupBox(tipsConfigDic[LanguageText.CantPut].Dec);
                return;
            }
            RenovationSignal.RecoveryArrowSignal.Dispatch();
            // The piece counts as already placed only when the saved original data is marked
            // selected and its eid matches the current furniture.
            sltAlreadyItem = MonoSingleton<BuildManager>.Instance.oriData.slted && MonoSingleton<BuildManager>.Instance.oriData.eid == MonoSingleton<BuildManager>.Instance.curFurniture.eId;
            if (MonoSingleton<BuildManager>.Instance.curFurniture.state == FurnitureState.NoPut_AllowPut || MonoSingleton<BuildManager>.Instance.curFurniture.state == FurnitureState.HasPut_Select)
            {
                AudioManager.Instance.PlayEffect("Build_MoveItem", 0f);
                MonoSingleton<BuildManager>.Instance.ConfirmItemEvent(sltAlreadyItem);
                SwitchSltUI(false);
                GuideSignal.guideStepSignal.Dispatch(40005);
            }
            else
            {
                Debug.Log("不合法");
                // A rejected piece that was already placed gets its saved position, rotation and
                // parent back; a new piece is deleted instead.
                if (sltAlreadyItem)
                {
                    MonoSingleton<BuildManager>.Instance.curFurniture.transform.position = MonoSingleton<BuildManager>.Instance.oriData.pos;
                    MonoSingleton<BuildManager>.Instance.curFurniture.transform.eulerAngles = MonoSingleton<BuildManager>.Instance.oriData.rot;
                    MonoSingleton<BuildManager>.Instance.curFurniture.transform.SetParent(MonoSingleton<BuildManager>.Instance.oriData.parTran);
                    MonoSingleton<BuildManager>.Instance.OverlapReturnEvent();
                    SwitchSltUI(false);
                }
                else DelItemEvent();
            }
        }
        /// <summary>
        /// Returns to the unselected layout and lets BuildManager drop or restore the selection.
        /// </summary>
        private void SltNullOrReturnEvent()
        {
            SwitchSltUI(false);
            MonoSingleton<BuildManager>.Instance.SltNullItemOrReturn();
        }
        private void SltItem3DEvent(Furniture item) { SwitchSltUI(true, SltUIType.Slt); }
        /// <summary>
        /// Sets which frame shows for the selection type: select, editor, or paint (also used for
        /// embed). The item panel and function buttons show only when nothing is selected.
        /// </summary>
        private void SwitchSltUI(bool slt, SltUIType type = SltUIType.None)
        {
            UIUtil.SetScale(sltFrameTran, type == SltUIType.Slt);
            UIUtil.SetScale(editorFrameTran, type == SltUIType.Editor);
            UIUtil.SetScale(paintFrameTran, type == SltUIType.Paint || type == SltUIType.Embed);
            // The rotate button needs Editor type and a spinnable item; the && stops curFurniture
            // being read for any other type.
            UIUtil.SetScale(rotItemBtn.transform, (type == SltUIType.Editor && MonoSingleton<BuildManager>.Instance.curFurniture.itemConfig.IfSpin));
            UIUtil.SetScale(itemRootTran, !slt);
            UIUtil.SetScale(funRootTran, !slt && !openSelect);
            exitBtn.gameObject.SetActive(!slt);
            screenBtn.gameObject.SetActive(!slt && openSelect);
            // This later call decides the exit button: shown only with no selection and, in a task
            // room, only until allOver.
            exitBtn.gameObject.SetActive(!slt && (!isTaskRoom || !MonoSingleton<BuildManager>.Instance.allOver));
        }
        #endregion
        #region 退出
        /// <summary>
        /// Exit steps back one layer per call: paint or embed mode returns to normal; an open item
        /// panel is lowered; otherwise the room is left by the task or normal path.
        /// </summary>
        private void ExitEvent()
        {
            if (MonoSingleton<BuildManager>.Instance.curRoom.roomState == RoomState.Paint || MonoSingleton<BuildManager>.Instance.curRoom.roomState == RoomState.Embed)
            {
                MonoSingleton<BuildManager>.Instance.curRoom.ChangeState(RoomState.Norml);
                screenBtn.gameObject.SetActive(true);
                SwitchSltUI(false);
                return;
            }
            if (openSelect)
            {
                openSelect = false;
                DOTween.Kill(this, false);
                // The panel tweens down in 0.2 s and only when it finishes are the panel and
                // function buttons shown again and the tabs and cards recycled.
                itemRootTran.DOAnchorPos3DY(noringPosY, 0.2f).OnComplete(() =>
                {
                    UIUtil.SetScaleShow(itemRootTran);
                    UIUtil.SetScaleShow(funRootTran);
                    ClearSltMajor();
                    RenovationSignal.HideRootOverSignal.Dispatch();
                }).SetTarget(this);
                MonoSingleton<BuildManager>.Instance.curRoom.ChangeState(RoomState.Norml);
                screenBtn.gameObject.SetActive(false);
                GuideSignal.guideStepSignal.Dispatch(40006);
                return;
            }
            if (isTaskRoom) TaskExitJudge();
            else NorExitJudge();
        }
        /// <summary>
        /// Before the room is fully done the player must confirm through a dialog whose
        /// cancelAction runs TaskExitEvent; when done it exits at once.
        /// </summary>
        private void TaskExitJudge()
        {
            if (!MonoSingleton<BuildManager>.Instance.allOver)
            {
                ConfirmDoubleData data = new ConfirmDoubleData();
                data.title = "退出任务";
                data.content = "房子还没装修好，确定？？？";
                data.confirmStr = "取消";
                data.cancelStr = "确定";
                data.confirmAction = () => { };
                data.cancelAction = () => { TaskExitEvent(); };
                TipSignal.ConfirmDoubleSignal.Dispatch(data);
            }
            else TaskExitEvent();
        }
        /// <summary>
        /// Leaves a normal room behind a loading screen, unless TaskView.ExitJudge refuses, in
        /// which case only an information dialog shows.
        /// </summary>
        private void NorExitJudge()
        {
            if (TaskView.ExitJudge())
            {
                // Ignores repeat exits once the running tween has moved outTime off zero.
                if (outTime != 0) return;
                outTime = 0;
                DOTween.Kill(this, false);
                UIManager.Instance.Open<LoadingContext>();
                // Tweens outTime from 0 to 1 over LoadingModel.crossTime so the room exit runs
                // after the loading screen has had that long to appear.
                DOTween.To(() => { return outTime; }, (x) => { outTime = x; }, outTime + 1, LoadingModel.crossTime).OnComplete(() =>
                {
                    outTime = 0;
                    MonoSingleton<BuildManager>.Instance.OnExitBuildState();
                    MonoSingleton<BuildManager>.Instance.CheckExTaskReturn();
                }).SetTarget(this);
            }
            else
            {
                ConfirmSingleData data = new ConfirmSingleData();
                data.title = "退出装修";
                data.content = "你要让租客打地铺？";
                data.confirmStr = "取消";
                data.confirmAction = () => { };
                TipSignal.ConfirmSingleSignal.Dispatch(data);
            }
        }
        #endregion
        #region tool
        /// <summary>
        /// Resets every major button to normal and recycles all sub tabs and cards into their
        /// pools.
        /// </summary>
        private void ClearSltMajor()
        {
            foreach (TypeBtnData _data in majorList)
            {
                UIUtil.SetScaleHide(_data.sltTran);
                UIUtil.SetScaleShow(_data.norTran);
                _data.text.color = norColor;
            }
            foreach (TypeBtnData _data in subList)
            {
                UIUtil.SetScaleHide(_data.tran);
                subTotStack.Push(_data);
            }
            subList.Clear();
            foreach (ItemObjData _data in itemList)
            {
                UIUtil.SetScaleHide(_data.tran);
                itemTotStack.Push(_data);
            }
            itemList.Clear();
        }
        /// <summary>
        /// The non-short-circuit | makes an already-placed selection always confirmable, whatever
        /// the reported placeability.
        /// </summary>
        private void ItemPutableEvent(bool _putable)
        {
            putable = MonoSingleton<BuildManager>.Instance.oriData.slted | _putable;
            confirmImage.color = putable ? Color.white : Color.gray;
        }
        /// <summary>
        /// Turns a card that was just unlocked into its unlocked look, refreshes category red
        /// points and plays an unlock effect at the card; ids not in the grid are ignored.
        /// </summary>
        private void UnlockItemEvent(int id)
        {
            int index = itemList.FindIndex(a => a.id == id);
            if (index < 0) return;
            ItemObjData data = itemList[index];
            data.unlock = true;
            UIUtil.SetScaleHide(data.mask);
            UIUtil.SetScale(data.costImage.transform, false);
            UIUtil.SetScale(data.costText.transform, false);
            UIUtil.SetScale(data.unlockText.transform, false);
            // Matches the unlocked, non-task branch of card building: price for a nonzero UseCost,
            // free label otherwise.
            if (data.config.UseCost != 0)
            {
                UIUtil.SetScale(data.costImage.transform, true);
                UIUtil.SetScale(data.costText.transform, true);
                data.costText.text = data.config.UseCost.ToString();
            }
            else
            {
                UIUtil.SetScale(data.unlockText.transform, true);
                data.costText.text = "";
                data.unlockText.text = LanguageText.Free;
            }
            Expand.ShowTypeRedPoint(majorList, subList, newItemList, data);
            ParticleManager.Instance.ShowParticle("FX_Build_UnlockItem", base.transform, data.tran.position, 2, true);

        }
        private void PlayParticleEvent(Vector3 vtr) { ParticleManager.Instance.ShowParticle("FX_Build_UseItem", base.transform, vtr, 2, true); }
        #endregion 
        #region 教学引导
        /// <summary>
        /// Guide search: opens the major category and subcategory holding the first task's goal
        /// item, or when that id is -1, the first item config whose ItemType matches the goal type.
        /// </summary>
        private void SearchTask()
        {
            // Set before MajorEvent so an empty subcategory does not cancel the search with a
            // popup; this needs taskList to be non-empty.
            searching = true;
            TaskTargetData config = TaskView.taskList[0];
            int itemId = config.config.GoalItemID[0];

            if (itemId != -1)
            {
                BuildItemConfig itemConfig = this.itemConfigDic[itemId];
                TypeBtnData firData = majorList.Find(a => a.index == itemConfig.SortType1[0]);
                MajorEvent(firData);
                TypeBtnData secData = subList.Find(a => a.index == itemConfig.SortType2[0]);
                // SubEvent runs again after MajorEvent's automatic tab click, so the grid ends on
                // the goal's subcategory.
                SubEvent(secData);
            }
            else
            {
                string itemType = config.config.GoalItemType;
                foreach (BuildItemConfig itemConfig in this.itemConfigDic.Values)
                {
                    if (itemConfig.ItemType.Equals(itemType))
                    {
                        TypeBtnData firData = majorList.Find(a => a.index == itemConfig.SortType1[0]);
                        MajorEvent(firData);
                        TypeBtnData secData = subList.Find(a => a.index == itemConfig.SortType2[0]);
                        SubEvent(secData);
                        break;
                    }
                }
            }
            GuideSignal.guideStepSignal.Dispatch(40003);
        }
        #endregion
        #region 开始出租
        private void StartRentEvent()
        {
            MonoSingleton<MainCityManager>.Instance.Enter(MainCityStateEnum.LookHouse);
        }
        #endregion

        #region 完成装修
        /// <summary>
        /// Sends the task progress update once; taskExit stays set until TaskOverCallback handles
        /// the reply. It passes "-1" when allOver and an empty string otherwise.
        /// </summary>
        private void TaskExitEvent()
        {
            if (this.taskExit) return;
            this.taskExit = true;
            TaskSignal.UpdateProgressSignal.Dispatch(MonoSingleton<BuildManager>.Instance.taskId, MonoSingleton<BuildManager>.Instance.allOver ? "-1" : "");
        }
        /// <summary>
        /// Handles the progress reply only for an exit started here: input is disabled, tenants are
        /// spawned when the room is done, then a camera transition leads to leaving the room.
        /// </summary>
        private void TaskOverCallback(TaskData data)
        {
            if (!this.taskExit) return;
            this.taskExit = false;
            House taskHouse = MonoSingleton<BuildManager>.Instance.curHouse;
            TaskListConfig config = MonoSingleton<BuildManager>.Instance.taskListConfig;
            UIManager.Instance.eventSystem.enabled = false;
            DOTween.Kill(this, false);
            if (MonoSingleton<BuildManager>.Instance.allOver)
            {
                #region 生成NPC
                // NPCId entries are "id_interval"; "1003_2" spawns tenant 1003 with
                // TimeIntervalType 2. A first entry of "-1" spawns none.
                if (!config.NPCId[0].Equals("-1"))
                {
                    foreach (string npc in config.NPCId)
                    {
                        string[] array = npc.Split('_');
                        Singleton<TenantDataManager>.Instance.CreateTaskTenant(int.Parse(array[0]), (TimeIntervalType)int.Parse(array[1]), taskHouse.containRoom, taskHouse.roomData);
                    }
                }
                #endregion
                #region 镜头旋转+延长停顿
                // When done, the transition waits WaitFinishTime and clears task tenants in its
                // callback; otherwise it waits 0 and tenants are cleared right away.
                RenovationSignal.TransitionCameraSignal.Dispatch(() =>
                {
                    Singleton<TenantDataManager>.Instance.ClearTaskTenant();
                    EixtAndReturnMain(taskHouse);
                }, config.WaitFinishTime);

                #endregion
            }
            else
            {
                RenovationSignal.TransitionCameraSignal.Dispatch(() =>
                {
                    EixtAndReturnMain(taskHouse);
                }, 0);
                Singleton<TenantDataManager>.Instance.ClearTaskTenant();
            }
        }
        
        private void Update()
        {
        }

        /// <summary>
        /// Leaves build state, re-enables the input disabled in TaskOverCallback, clears and hides
        /// the task room, and resets taskId and isTaskRoom.
        /// </summary>
        private void EixtAndReturnMain(House taskHouse)
        {
            MonoSingleton<BuildManager>.Instance.OnExitBuildState();
            UIManager.Instance.eventSystem.enabled = true;
            MonoSingleton<BuildManager>.Instance.CheckExTaskReturn();
            MonoSingleton<BuildManager>.Instance.ClearRoom(MonoSingleton<BuildManager>.Instance.curRoom.roomId);
            taskHouse.gameObject.SetActive(false);
            MonoSingleton<BuildManager>.Instance.taskId = 0;
            isTaskRoom = false;
        }
        #endregion
        #region 是否自己的或者任务的房间
        /// <summary>
        /// Hides both end buttons and then shows only the one for this room kind: task-over in a
        /// task room, start-rent in your own room once done and rentable.
        /// </summary>
        private void IsSelfOrTask()
        {
            UIUtil.SetScale(taskOverBtn.transform, false);
            UIUtil.SetScale(startRentBtn.transform, false);
            if (isTaskRoom) UIUtil.SetScale(taskOverBtn.transform, MonoSingleton<BuildManager>.Instance.allOver);
            else UIUtil.SetScale(startRentBtn.transform, MonoSingleton<BuildManager>.Instance.allOver && TaskView.Rentable());
            searchTaskBtn.gameObject.SetActive(!MonoSingleton<BuildManager>.Instance.allOver);
        }
        #endregion
        #region 自家装修
        /// <summary>
        /// Refreshes end buttons and the task/rent panels when all tasks finish; skipped in Editor
        /// and Build types.
        /// </summary>
        private void AllTaskOverEvent()
        {
            if (MonoSingleton<BuildManager>.Instance.buildType == InBuildType.EditorType || MonoSingleton<BuildManager>.Instance.buildType == InBuildType.BuildType) return;
            bool over = MonoSingleton<BuildManager>.Instance.allOver;
            if (isTaskRoom) UIUtil.SetScale(taskOverBtn.transform, over);
            else UIUtil.SetScale(startRentBtn.transform, over && TaskView.Rentable());
            // With no renters or work left, the task panel shows; once done with renters, the rent
            // panel replaces it.
            bool taskFlag = liveCount == 0 || !over;
            UIUtil.SetScale(TaskView.taskRootTran, taskFlag);
            if(RentView.rentRootTran != null) UIUtil.SetScale(RentView.rentRootTran,!taskFlag);
            searchTaskBtn.gameObject.SetActive(!MonoSingleton<BuildManager>.Instance.allOver);
        }
        #endregion
        #region 增删元素
        /// <summary>
        /// Forwards an added item to the cost panel, and outside Build type also to the task and
        /// rent panels; Editor type forwards nothing.
        /// </summary>
        private void AddItemEvent(int eid, BuildItemConfig config)
        {
            if (MonoSingleton<BuildManager>.Instance.buildType == InBuildType.EditorType) return;
            CostView.AddItemEvent(eid, config);
            if (MonoSingleton<BuildManager>.Instance.buildType == InBuildType.BuildType)
                return;
            TaskView.AddItemEvent(eid, config);
            RentView.AddItemEvent(eid,config);
        }
        /// <summary>
        /// Same forwarding as AddItemEvent for a removed item; this overload is the signal handler,
        /// not the sell action.
        /// </summary>
        private void DelItemEvent(int eid, BuildItemConfig config)
        {
            if (MonoSingleton<BuildManager>.Instance.buildType == InBuildType.EditorType) return;
            CostView.DelItemEvent(eid, config);
            if (MonoSingleton<BuildManager>.Instance.buildType == InBuildType.BuildType)
                return;
            TaskView.DelItemEvent(eid, config);
            RentView.DelItemEvent(eid, config);
        }
        /// <summary>
        /// Same forwarding rule for a paint on face faceIndex of element eid.
        /// </summary>
        private void PaintEvent(BuildItemConfig config, int eid, int faceIndex)
        {
            if (MonoSingleton<BuildManager>.Instance.buildType == InBuildType.EditorType) return;
            CostView.AddSaintEvent(config, eid, faceIndex);
            if (MonoSingleton<BuildManager>.Instance.buildType == InBuildType.BuildType)
                return;
            TaskView.UpdateTaskDataByPaint(config, eid, faceIndex);
            RentView.UpdateTaskDataByPaint(config, eid, faceIndex);
        }
        #endregion
        #region 异常处理
        /// <summary>
        /// Rolls back the piece being edited when renovation aborts: an already-placed piece is
        /// restored to its saved transform, a new one is deleted.
        /// </summary>
        private void ErrorExitRenovationEvent()
        {
            // Nothing to roll back without a current piece or when it is in the NoPut_NoAllow
            // state.
            if (MonoSingleton<BuildManager>.Instance.curFurniture == null) return;
            if (MonoSingleton<BuildManager>.Instance.curFurniture.state == FurnitureState.NoPut_NoAllow) return;
            sltAlreadyItem = MonoSingleton<BuildManager>.Instance.oriData.slted && MonoSingleton<BuildManager>.Instance.oriData.eid == MonoSingleton<BuildManager>.Instance.curFurniture.eId;
            if (sltAlreadyItem)
            {
                MonoSingleton<BuildManager>.Instance.curFurniture.transform.position = MonoSingleton<BuildManager>.Instance.oriData.pos;
                MonoSingleton<BuildManager>.Instance.curFurniture.transform.eulerAngles = MonoSingleton<BuildManager>.Instance.oriData.rot;
                MonoSingleton<BuildManager>.Instance.curFurniture.transform.SetParent(MonoSingleton<BuildManager>.Instance.oriData.parTran);
                MonoSingleton<BuildManager>.Instance.OverlapReturnEvent();
                SwitchSltUI(false);
            }
            else DelItemEvent();
        }
        #endregion
        #region 引导
        /// <summary>
        /// Presets the sub tab MajorEvent will auto-click next.
        /// </summary>
        public void SetSubType(int index) { sltSubType = index; }
        public GameObject GetFirType() { return majorList[0].tran.gameObject; }
        public GameObject GetSearchGo() { return searchTaskBtn.gameObject; }
        /// <summary>
        /// The card must be in the current grid; Find returns null otherwise and reading tran then
        /// throws.
        /// </summary>
        public GameObject GetItemCard(int typeId) { return itemList.Find(a => a.id.Equals(typeId)).tran.gameObject; }
        public GameObject GetConfirmGo() { return confirmBtn.gameObject; }
        public GameObject GetPaintReturnGo() { return paintReturnBtn.gameObject; }
        /// <summary>
        /// Returns the task-over button object.
        /// </summary>
        public GameObject GetExitGo() { return taskOverBtn.gameObject; }
        private void SwitchPaintReturnBtnEvent(bool sw) { paintReturnBtn.gameObject.SetActive(sw); }
        public bool JudgePaintTarget(int eid, int typeId) { return TaskView.JudgePaintTarget(eid, typeId); }
        #endregion 
        #region 区域判断
        /// <summary>
        /// Computes the screen band between the task frame top and the item panel, as size vtr and
        /// vertical offset pt from canvas centre.
        /// </summary>
        public void GetExitArea(out Vector2 vtr, out float pt)
        {
            float top = TaskView.GetFrameHigh();
            float bottom = itemRootTran.anchoredPosition.y + 60;
            RectTransform canvasTran = UIManager.Instance.bottomCanvas.rectTransform();
            float high = canvasTran.sizeDelta.y;
            // Canvas 1920 high, top 300, panel y 60 (bottom 120): pt = 960 - 300 = 660, band =
            // 1920 - 300 - 120 = 1500, pt = 660 - 750 = -90.
            pt = high * 0.5f - top;
            high = high - top - bottom;
            vtr = new Vector2(canvasTran.sizeDelta.x, high);
            pt = pt - high * 0.5f;
        }
        #endregion
        #region 封面
        /// <summary>
        /// Shows or hides both the room rotate and exit buttons together.
        /// </summary>
        public void SwitchRotAndExit(bool sw) { roomRotBtn.gameObject.SetActive(sw);exitBtn.gameObject.SetActive(sw); }
        public void SwitchItemRootTran(bool sw) { itemRootTran.gameObject.SetActive(sw); }
        #endregion
    }


}
