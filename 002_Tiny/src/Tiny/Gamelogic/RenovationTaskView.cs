/*
 * Drives the task panel on the renovation screen and the comfort and profit readout in the
 * top-right corner. Init finds the UI nodes, loads the config tables and then branches on
 * BuildManager's build type: editor mode hides the panel, decoration mode refreshes the corner
 * readout, and the normal path picks the current room's task config, builds one row per goal and
 * fills in their starting values. After that, the public event methods adjust running counters
 * (cost, beds, per-goal values and per-element paint records) as furniture and paint change. Each
 * event path ends by rebuilding the header text and re-sorting and re-laying out the rows.
 */
using System.Collections.Generic;
using System.Text;
using Tiny.Asset;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// Holds no Unity component of its own; RenovationView passes itself to Init, which supplies
    /// the UI root and the ResourceLoader used to spawn task rows.
    /// </summary>
    public class RenovationTaskView
    {
        //主节点
        public RectTransform taskRootTran;
        //可伸缩节点
        private RectTransform frame;
        //伸缩按钮
        private RectTransform arrow;
        //伸缩按钮事件节点
        private EventTriggerListener arrowBtn;
        //花钱节点
        private Transform costTran;
        // 花销
        private int cost = 0;
        // 花销文本
        private Text costText;
        // 图标
        private Image iconImage;
        //舒适度节点
        private Transform liveTran;
        // 入住人数文本
        private Text liveCountText;
        // 当前入住人数
        private int liveCount = 0;
        // 租赁人数
        private int rentCount = 0;
        //商业节点
        private Transform taskTitleTran;
        // 商业标题文本
        private Text taskTitle;
        //商业等级节点
        private RectTransform starTran;
        //商业等级表
        private List<Transform> starList;
        // 任务节点
        private RectTransform tasksTran;
        // 任务简介
        private Transform taskTipTran;
        // 任务简介文本
        private Text taskTipText;
        // 任务内容
        private Transform taskContentRootTran;
        // 行指向箭头
        private RectTransform arrowAniTran;
        // 右上角节点
        public RectTransform myRoomTran;
        // 舒适度
        public Text finenessValueText;
        // 盈利信息节点
        public RectTransform profitTitleTran;
        // 盈利数据
        public Text profitCost;
        //任务表
        public Dictionary<int, TaskListConfig> taskDic;
        // 任务目标总任务
        private Dictionary<int, TaskBuildGoalConfig> targetDic;
        //任务相关道具表
        private Dictionary<int, BuildItemConfig> itemDic;
        //任务相关元件表
        private Dictionary<int, TaskPaintData> paintDataDic;
        // 任务目标表
        public List<TaskTargetData> taskList = new List<TaskTargetData>();
        // 当前房间的任务信息
        public TaskListConfig taskConfig = new TaskListConfig();
        // 伸缩条目高度
        private float highSize = 42f;
        // 是否展开列表
        private bool isOpenList = false;
        // 任务总数
        private int totalTaskCount = 0;
        // 任务完成总数
        private int overTaskCount = 0;
        // 船体最大宽度的一半
        private float xHalfSize;

        // 资源加载   
        private ResourceLoader loader;

        /// <summary>
        /// Position in taskList of a Live goal to drop because the room has no tenants; -1 means
        /// none. It is reset at the start of every SetTaskData pass.
        /// </summary>
        private int delTaskIndex = -1;

        // 初始化装修页面下的任务View
        public void Init(RenovationView view)
        {
            // Every Find here assumes the prefab hierarchy is present; a missing node would fail
            // on the next GetComponent or member access, not here.
            taskRootTran = view.transform.Find("TaskFrame") as RectTransform;
            loader = view.resourceLoader;
            frame = taskRootTran.Find("Frame") as RectTransform;
            arrow = taskRootTran.Find("Frame/Arrow") as RectTransform;
            // The click listener sits on the whole Frame, not only on the Arrow, so a tap anywhere
            // on the frame expands or collapses the list.
            arrowBtn = EventTriggerListener.Get(frame);
            arrowBtn.onClick = (obj) =>{ TaskListSwitch(); };
            costTran = taskRootTran.Find("Cost");
            costText = costTran.Find("CostText").GetComponent<Text>();
            iconImage = costTran.Find("CostImage").GetComponent<Image>();
            liveTran = taskRootTran.Find("Live");
            liveCountText = liveTran.Find("LiveText").GetComponent<Text>();
            taskTitleTran = taskRootTran.Find("TaskTitle");
            taskTitle = taskTitleTran.Find("Text").GetComponent<Text>();
            starTran = taskTitleTran.Find("Star") as RectTransform;
            // GetComponentsInChildren also returns the Star node's own Transform, and it comes
            // first; RemoveAt(0) drops it so starList holds only the individual star icons.
            starList = new List<Transform>(starTran.GetComponentsInChildren<Transform>());
            starList.RemoveAt(0);
            tasksTran = taskRootTran.Find("Tasks") as RectTransform;
            taskTipTran = tasksTran.Find("Tip");
            taskTipText = tasksTran.Find("Tip/Text").GetComponent<Text>();
            taskContentRootTran = tasksTran.Find("Content");
            arrowAniTran = tasksTran.Find("Arrow") as RectTransform;
            myRoomTran = view.transform.Find("MyHouseFrame") as RectTransform;
            finenessValueText = myRoomTran.Find("Fineness/Value").GetComponent<Text>();
            profitTitleTran = myRoomTran.Find("Profit/Profit") as RectTransform;
            profitCost = myRoomTran.Find("Profit/Cost").GetComponent<Text>();

            // taskDic, targetDic and itemDic are read once here; the goal rows and the
            // BusinessWallEvent lookup both depend on them.
            taskDic = ConfigManager.Instance.GetDatas<TaskListConfig>();
            targetDic = ConfigManager.Instance.GetDatas<TaskBuildGoalConfig>();
            itemDic = ConfigManager.Instance.GetDatas<BuildItemConfig>();
            // Half the bottom canvas width, subtracted later when the pointer arrow is placed so
            // that its x offset is measured from the canvas centre.
            xHalfSize = MonoSingleton<UIManager>.Instance.bottomCanvas.rectTransform().sizeDelta.x * 0.5f;
            InBuildType type = MonoSingleton<BuildManager>.Instance.buildType;
            switch (type)
            {
                //开发模式
                case InBuildType.EditorType:
                    // Editor mode still publishes a modifiable taskConfig to BuildManager but
                    // builds no goal rows and hides the panel, so taskList stays empty.
                    taskConfig.IfModify = true;
                    MonoSingleton<BuildManager>.Instance.taskListConfig = taskConfig;
                    taskRootTran.gameObject.SetActive(false);
                    break;
                //装修模式
                case InBuildType.BuildType:
                    taskConfig.IfModify = true;
                    MonoSingleton<BuildManager>.Instance.taskListConfig = taskConfig;
                    // Decoration mode applies the default item limit and shows the top-right
                    // block; like editor mode, it builds no goal rows.
                    MonoSingleton<BuildManager>.Instance.limitType = LimitType.Def;
                    UIUtil.SetScale(myRoomTran, true);
                    ResetFineness();
                    break;
                //正常模式
                default:
                    //计算自动赋值
                    foreach (var task in taskDic.Values)
                    {
                        // Every config whose LinkHouse matches the current room overwrites
                        // taskConfig, so the last match wins. With no match, the empty
                        // TaskListConfig created at field init stays in place.
                        if (task.LinkHouse == MonoSingleton<BuildManager>.Instance.curRoom.roomId)
                        {
                            taskConfig = task;
                        }
                    }

                    // The first entry of BuildItemLimit picks the limit type: 0 gives Def, -1
                    // gives All, and any other value gives Apt.
                    if (taskConfig.BuildItemLimit[0] == 0)
                    {
                        MonoSingleton<BuildManager>.Instance.limitType = LimitType.Def;
                    }
                    else if (taskConfig.BuildItemLimit[0] == -1)
                    {
                        MonoSingleton<BuildManager>.Instance.limitType = LimitType.All;
                    }
                    else
                    {
                        MonoSingleton<BuildManager>.Instance.limitType = LimitType.Apt;
                    }
                    // SetTaskPrefab runs only on this path, and it is the only place paintDataDic
                    // is assigned, so the paint and wall handlers rely on normal mode having run.
                    SetTaskPrefab();
                    break;
            }
        }

        //设置任务表现
        private void SetTaskPrefab()
        {
            // TaskType 1 marks a plain room. Any other value makes this a task room, which shows
            // the title and stars in place of the cost and bed counters.
            MonoSingleton<BuildManager>.Instance.isTaskRoom = taskConfig.TaskType != 1;
            MonoSingleton<BuildManager>.Instance.taskListConfig = taskConfig;
            bool isRoom = MonoSingleton<BuildManager>.Instance.isTaskRoom;
            UIUtil.SetScale(costTran, !isRoom);
            UIUtil.SetScale(liveTran, !isRoom);
            UIUtil.SetScale(taskTitleTran, isRoom);
            if (isRoom)
            {
                taskTitle.text = taskConfig.TaskTitle;
                // Places the star row directly after the rendered width of the title text, so it
                // follows titles of any length.
                starTran.anchoredPosition = new Vector2(taskTitle.rectTransform.anchoredPosition.x + taskTitle.preferredWidth, starTran.anchoredPosition.y);
                int star = taskConfig.TaskStar;
                int starCount = starList.Count;
                for (int i = 0; i < starCount; i++)
                {
                    // Shows the first TaskStar icons and hides the rest. For example, with
                    // TaskStar 3 and five icons, indices 0 to 2 are shown and 3 to 4 are hidden.
                    UIUtil.SetScale(starList[i], i + 1 <= star);
                }
            }

            foreach (var id in taskConfig.BuildGoal)
            {
                // A goal id missing from the goal table is logged and skipped, so no row is
                // created for it and totalTaskCount will not include it.
                if (!targetDic.ContainsKey(id))
                {
                    Debug.Log("无此Id的任务 ： Id " + id);
                    continue;
                }

                TaskBuildGoalConfig target = targetDic[id];
                // Each goal gets its own instance of the TaskTarget prefab under the content node.
                // Row positions are set later in DisplayTaskTarget, not here.
                Transform targetTran = loader.Instantiate("TaskTarget", taskContentRootTran).transform;
                TaskTargetData targetData = new TaskTargetData();
                targetData.tran = targetTran as RectTransform;
                targetData.overTip = targetData.tran.Find("OverTip/Over");
                targetData.neverTip = targetData.tran.Find("OverTip/Never");
                targetData.text = targetData.tran.Find("Text").GetComponent<Text>();
                targetData.config = target;
                taskList.Add(targetData);
            }
            // Receives the per-element paint records for the current room from TaskSysManager.
            // Later paint events edit this dictionary in place, keyed by element eid.
            paintDataDic = Singleton<TaskSysManager>.Instance.SetPaintData(MonoSingleton<BuildManager>.Instance.curRoom.roomId, MonoSingleton<BuildManager>.Instance.curRoom, true);
            SetTaskData();
        }

        //设置装修数据
        private void SetTaskData()
        {
            // The starting cost comes from the saved room data. The event handlers then adjust
            // this local copy incrementally and do not re-read it.
            cost = MonoSingleton<BuildModel>.Instance.GetRoomData(MonoSingleton<BuildManager>.Instance.curRoom.roomId).cost;
            costText.text = cost.ToString();
            // Keeps the currency icon 10 units to the right of the end of the cost text, so it
            // follows the number as it grows or shrinks.
            iconImage.rectTransform.anchoredPosition = new Vector2(costText.rectTransform.anchoredPosition.x + costText.preferredWidth + 10, iconImage.rectTransform.anchoredPosition.y);
            liveCount = 0;
            // The bed count is taken from the furniture currently in the room. Each Bed item
            // counts as one place for a resident.
            foreach (var fur in MonoSingleton<BuildManager>.Instance.curRoom.furnitureCtrlList)
            {
                if (fur.itemConfig.ItemType.Equals(ItemType.Bed))
                {
                    liveCount++;
                }
            }
            HouseData house = Singleton<HouseDataManager>.Instance.GetMyHouse(MonoSingleton<BuildManager>.Instance.curRoom.roomId);
            // With no house record, rentCount is 0, which is what triggers removal of the Live
            // goal below.
            rentCount = house != null ? house.TenantCount : 0;
            delTaskIndex = -1;
            //任务量表
            var index = 0;
            foreach (var target in taskList)
            {
                // Each target is first handed to TaskSysManager.SetTaskTargetData together with
                // the current house, before its goal type is switched on here.
                Singleton<TaskSysManager>.Instance.SetTaskTargetData(target, MonoSingleton<BuildManager>.Instance.curHouse);
                switch (target.config.GoalType)
                {
                    //入住
                    case (int)TaskBuildTargetType.Live:
                        //租赁人数为0时删除入住任务
                        if (rentCount <= 0)
                        {
                            delTaskIndex = index;
                            // This continue skips both the text update and index++ for the row
                            // being dropped.
                            continue;
                        }
                        // The Live goal compares beds against tenants. For example, 2 beds and 3
                        // tenants give val 2, over false, and a text ending in 2/3.
                        target.val = liveCount;
                        target.over = target.val >= rentCount;
                        target.text.text = AssembleTip(target.val, rentCount, target.config.Dec);
                        break;
                    //无要求
                    case (int)TaskBuildTargetType.EmptyGoal:
                        target.text.text = target.config.Dec;
                        break;
                    //默认
                    default:
                        // Goal types other than Live and EmptyGoal show val against the configured
                        // Count; over is not recalculated in this method.
                        target.text.text = AssembleTip(target.val, target.config.Count, target.config.Dec);
                        break;
                }//end， 任务---switch
                index++;
            }

            if (delTaskIndex >= 0)
            {
                // Only the last recorded index is destroyed and removed. totalTaskCount is taken
                // after the removal, so the header total excludes the dropped row.
                GameObject.Destroy(taskList[delTaskIndex].tran.gameObject);
                taskList.RemoveAt(delTaskIndex);
            }
            totalTaskCount = taskList.Count;
            taskTipText.text = GetTargetTip();
            liveCountText.text = liveCount.ToString();
            DisplayTaskTarget();
        }

        //更新装修数据
        private void UpdateTaskData(bool buyItem, int eid, BuildItemConfig config)
        {
            // Buying adds UseCost and selling subtracts SellCost, so the running cost can differ
            // from the sum of the current items' prices.
            cost = buyItem ? cost + config.UseCost : cost - config.SellCost;
            costText.text = cost.ToString();
            iconImage.rectTransform.anchoredPosition = new Vector2(costText.rectTransform.anchoredPosition.x + costText.preferredWidth + 10, iconImage.rectTransform.anchoredPosition.y);
            if (config.ItemType.Equals(ItemType.Bed))
            {
                // liveCount goes down by one for every removed Bed with no floor at zero, so its
                // correctness depends on add and remove events staying paired.
                liveCount = buyItem ? liveCount + 1 : liveCount - 1;
            }
            foreach (var target in taskList)
            {
                switch (target.config.GoalType)
                {
                    //种类
                    case (int)TaskBuildTargetType.Type:
                        // Type goals count items whose TypeId is in GoalItemID. Items that don't
                        // match leave val as it is, but the row is still re-evaluated.
                        if (target.config.GoalItemID.FindIndex(a => a == config.TypeId) >= 0)
                        {
                            target.val = buyItem ? target.val + 1 : target.val - 1;
                        }
                        MeetConditions(target);
                        break;
                    //功能
                    case (int)TaskBuildTargetType.Function:
                        if (target.config.GoalItemType.Equals(config.ItemType))
                        {
                            target.val = buyItem ? target.val + 1 : target.val - 1;
                        }
                        MeetConditions(target);
                        break;
                    //舒适度
                    case (int)TaskBuildTargetType.Fineness:
                        // Fineness goals accumulate the item's Comfort value, adding it on
                        // purchase and subtracting it on removal.
                        target.val = buyItem ? target.val + config.Comfort : target.val - config.Comfort;
                        MeetConditions(target);
                        break;
                    //入住
                    case (int)TaskBuildTargetType.Live:
                        target.val = liveCount;
                        target.over = target.val >= rentCount;
                        target.text.text = AssembleTip(target.val, rentCount, target.config.Dec);
                        // Replace, ChangePaint and EmptyGoal rows are not changed by furniture
                        // events; they react only to paint events.
                        break;
                }//end ， 装修任务---switch
            }
            taskTipText.text = GetTargetTip();
            liveCountText.text = liveCount.ToString();
            DisplayTaskTarget();
        }

        //通过道具改变---替换、无要求任务
        public void UpdateTaskDataByPaint(BuildItemConfig config, int eid, int index)
        {
            //index - 作用面的下标
            cost += config.UseCost;
            // Painting always adds UseCost; there is no refund path for a replaced surface in this
            // method.
            costText.text = cost.ToString();
            iconImage.rectTransform.anchoredPosition = new Vector2(costText.rectTransform.anchoredPosition.x + costText.preferredWidth + 10, iconImage.rectTransform.anchoredPosition.y);
            // index is 1-based: face 1 maps to paintIds[0]. The eid must already be a key in
            // paintDataDic, otherwise the indexer throws.
            TaskPaintData paintData = paintDataDic[eid];
            int oldId = paintData.paintIds[index - 1];
            paintData.paintIds[index - 1] = config.TypeId;
            foreach (var target in taskList)
            {
                switch (target.config.GoalType)
                {
                    //部件替换
                    case (int)TaskBuildTargetType.Replace:
                        //部件： - 1
                        if (target.config.GoalItemID.FindIndex(a => a.Equals(oldId)) >= 0)
                        {
                            // Replace goals count faces that carry a goal id. When the old and new
                            // ids are both goal ids, the decrement and the increment cancel out.
                            target.val--;
                        }
                        //部件 + 1
                        if (target.config.GoalItemID.FindIndex(a => a.Equals(config.TypeId)) >= 0)
                        {
                            target.val++;
                        }
                        MeetConditions(target);
                        break;
                    //涂漆任务
                    case (int)TaskBuildTargetType.ChangePaint:
                        // ChangePaint goals only react when the applied item has the goal's item
                        // type, so a floor paint never affects a wall paint goal.
                        if (config.ItemType.Equals(target.config.GoalItemType))
                        {
                            if (target.config.GoalItemType.Equals(ItemType.BrushWall))
                            {
                                // Wall paint goals count faces that are not at the default
                                // wallpaper. Default to custom adds one, custom to default removes
                                // one, and custom to custom leaves val unchanged.
                                if (!oldId.Equals(DefItemId.defPaintWall)
                                    && config.TypeId.Equals(DefItemId.defPaintWall))
                                {
                                    //之前不是原墙纸而替换为原墙纸 -- 
                                    target.val--;
                                }

                                if (oldId.Equals(DefItemId.defPaintWall)
                                    && !config.TypeId.Equals(DefItemId.defPaintWall))
                                {
                                    //之前是原墙纸而替换为不是原墙纸 -- ++
                                    target.val++;
                                }
                            }

                            if (target.config.GoalItemType.Equals(ItemType.BrushGround))
                            {
                                // The floor branch mirrors the wall branch, using the default
                                // floor id.
                                if (!oldId.Equals(DefItemId.defPaintFloor)
                                    && config.TypeId.Equals(DefItemId.defPaintFloor))
                                {
                                    //之前不是原地板而替换为原地板 -- 
                                    target.val--;
                                }

                                if (oldId.Equals(DefItemId.defPaintFloor)
                                    && !config.TypeId.Equals(DefItemId.defPaintFloor))
                                {
                                    //之前是原地板而替换为不是原地板 -- ++
                                    target.val++;
                                }
                            }
                            MeetConditions(target);
                        }
                        break;
                    //无要求任务
                    case (int)TaskBuildTargetType.EmptyGoal:
                        // EmptyGoal rows are judged entirely by TaskSysManager.JudgeAllPaint, not
                        // by val arithmetic here.
                        Singleton<TaskSysManager>.Instance.JudgeAllPaint(target);
                        break;
                }//end ， 装修任务---switch
            }
            taskTipText.text = GetTargetTip();
            DisplayTaskTarget();
        }

        //墙体商业
        private void BusinessWallUpdatePaint(bool buyItem, int eid, BuildItemConfig config)
        {
            // Handles a wall element appearing or disappearing. Buying registers a record with
            // both faces at the default wallpaper, and removing withdraws the contribution the
            // faces had made.
            TaskPaintData paintData = new TaskPaintData();
            if (buyItem)
            {
                if (paintDataDic.ContainsKey(eid))
                {
                    // A duplicate add for an eid that is already registered is ignored, as is the
                    // removal of an unknown eid below, so neither changes any counter.
                    return;
                }
                paintData.eid = eid;
                paintData.typeId = config.TypeId;
                paintData.paintIds = new List<int>() { DefItemId.defPaintWall, DefItemId.defPaintWall };
                // A new wall starts with two default faces, which add nothing to Replace or
                // ChangePaint counts, so those goals only change on removal.
                paintDataDic.Add(eid, paintData);
            }
            else
            {
                if (!paintDataDic.ContainsKey(eid))
                {
                    return;
                }
                paintData = paintDataDic[eid];
                paintDataDic.Remove(eid);
            }
            foreach (var target in taskList)
            {
                switch (target.config.GoalType)
                {//地板、墙体任务
                    //部件替换
                    case (int)TaskBuildTargetType.Replace:
                        if (!buyItem)
                        {
                            // On removal, val is decremented once for each face whose id is in the
                            // goal's GoalItemID, undoing what earlier paint events added.
                            foreach (var paintId in paintData.paintIds)
                            {
                                if (target.config.GoalItemID.FindIndex(a => a.Equals(paintId)) >= 0)
                                {
                                    target.val--;
                                }
                            }
                            MeetConditions(target);
                        }
                        break;
                    //涂漆任务
                    case (int)TaskBuildTargetType.ChangePaint:
                        // Only wall paint goals are adjusted here, and each face that is not
                        // default had been counted once, so one decrement is made per such face.
                        if (!buyItem && target.config.GoalItemType.Equals(ItemType.BrushWall))
                        {
                            foreach (var paintId in paintData.paintIds)
                            {
                                if (!paintId.Equals(DefItemId.defPaintWall))
                                {
                                    target.val--;
                                }
                            }
                            MeetConditions(target);
                        }
                        break;
                    //无要求任务
                    case (int)TaskBuildTargetType.EmptyGoal:
                        // EmptyGoal rows are re-judged on both add and removal.
                        Singleton<TaskSysManager>.Instance.JudgeAllPaint(target);
                        break;
                }//end ， 装修任务---switch
            }
            taskTipText.text = GetTargetTip();
            DisplayTaskTarget();
        }

        //刷新任务条目并排序
        private void DisplayTaskTarget()
        {
            // Moves finished rows to the end while keeping the relative order within each group.
            // For example, [A done, B, C done] becomes [B, A, C]: A is moved first, B stays at
            // index 0, then C at index 1 is moved behind A.
            int index = 0;
            // This loops totalTaskCount times, which matches taskList.Count once the Live row has
            // been removed.
            for (int i = 0; i < totalTaskCount; i++)
            {
                taskList[index].overTip.gameObject.SetActive(taskList[index].over);
                if (taskList[index].over)
                {
                    TaskTargetData temp = taskList[index];
                    taskList.RemoveAt(index);
                    taskList.Add(temp);
                }
                else
                {
                    index++;
                }
            }

            for (int i = 0; i < taskList.Count; i++)
            {
                // Rows are stacked downward at highSize intervals: row 0 at -42, row 1 at -84, and
                // so on.
                taskList[i].tran.anchoredPosition = new Vector2(0, (i + 1) * -highSize);
                bool over = isOpenList || i == 0;
                // While collapsed, only row 0 stays visible. After sorting, that row is the first
                // unfinished goal, or a finished one if every goal is done.
                UIUtil.SetScale(taskList[i].tran, over);
            }
            if (!isOpenList)
            {
                // Collapsed height is the 153 base plus one row (195). Expanded height adds one
                // row per task, so three tasks give 153 + 126 = 279.
                frame.sizeDelta = new Vector2(frame.sizeDelta.x, 153 + highSize);
            }
            else
            {
                frame.sizeDelta = new Vector2(frame.sizeDelta.x, 153 + totalTaskCount * highSize);
            }
            // allOver, set in GetTargetTip, hides the pointer arrow once every goal is done.
            arrowAniTran.gameObject.SetActive(!MonoSingleton<BuildManager>.Instance.allOver);
            if (taskList.Count > 0)
            {
                // Points the arrow just past the first row's text. The subtraction of xHalfSize
                // shifts it by half the canvas width.
                arrowAniTran.anchoredPosition = new Vector2(taskList[0].text.preferredWidth + 85 - xHalfSize, -highSize);
            }
        }

        //任务目标判断
        private void MeetConditions(TaskTargetData data)
        {
            // A goal counts as done once val reaches Count, and it becomes undone again if val
            // later drops below Count.
            if (data.val >= data.config.Count)
            {
                data.over = true;
            }
            else
            {
                data.over = false;
            }
            data.text.text = AssembleTip(data.val, data.config.Count, data.config.Dec);
        }

        //任务title内容
        private string GetTargetTip()
        {
            // Recounts finished goals from scratch on every call, so it stays correct regardless
            // of how the rows were reordered.
            overTaskCount = 0;
            foreach (var target in taskList)
            {
                if (target.over)
                {
                    overTaskCount++;
                }
            }
            // 判断是否完成全部任务
            MonoSingleton<BuildManager>.Instance.allOver = overTaskCount == taskList.Count;
            // The signal is dispatched on every header refresh, whether or not allOver actually
            // changed.
            RenovationSignal.AllTaskOverSignal.Dispatch();

            StringBuilder sb = new StringBuilder();
            sb.Append("装修目标（");
            if (overTaskCount > 0)
            {
                // The done count is wrapped in a rich-text color tag only when it is above zero.
                // For example, 2 of 3 shows a colored 2 followed by /3.
                sb.Append("<color=#3CF822>");
            }
            sb.Append(overTaskCount.ToString());
            if (overTaskCount > 0)
            {
                sb.Append("</color>");
            }
            sb.Append("/").Append(totalTaskCount.ToString()).Append("） : ");
            return sb.ToString();
        }
        //提示信息拼接
        private string AssembleTip(int val, float total, string dec)
        {
            StringBuilder sb = new StringBuilder();
            // Removes the #1# marker from the description and then appends the progress, e.g. val
            // 0 and total 3 give the description followed by a plain 0/3.
            sb.Append(dec.Replace("#1#", "")).Append(" （");
            if (val > 0)
            {
                sb.Append("<color=#3CF822>");
            }
            sb.Append(val.ToString());
            if (val > 0)
            {
                sb.Append("</color>");
            }
            // total is a float, so its ToString output is what appears after the slash.
            sb.Append("/").Append(total.ToString()).Append("）");
            return sb.ToString();
        }

        //伸缩条目
        private void TaskListSwitch()
        {
            isOpenList = !isOpenList;
            // Rotates the arrow to 180 degrees when open and back to 0 when closed, keeping its x
            // and y angles.
            arrow.localEulerAngles = new Vector3(arrow.localEulerAngles.x, arrow.localEulerAngles.y, isOpenList ? 180 : 0);
            for (int i = 0; i < taskList.Count; i++)
            {
                bool over = isOpenList || i == 0;
                UIUtil.SetScale(taskList[i].tran, over);
            }
            // Uses the same height formula as DisplayTaskTarget but does not re-sort rows or
            // change their positions.
            frame.sizeDelta = new Vector2(frame.sizeDelta.x, isOpenList ? 153 + totalTaskCount * highSize : 153 + highSize);
        }

        // 添加家具事件
        public void AddItemEvent(int eid, BuildItemConfig config)
        {
            UpdateTaskData(true, eid, config);
        }
        // 删除家具事件
        public void DelItemEvent(int eid, BuildItemConfig config)
        {
            UpdateTaskData(false, eid, config);
        }
        // 家商业自动改变
        public void BusinessWallEvent(bool bis, int eid, int id)
        {
            // id must be a key in the item table, or the lookup throws before
            // BusinessWallUpdatePaint runs.
            BusinessWallUpdatePaint(bis, eid, itemDic[id]);
        }

        //墙体改变出入口时存储
        public void WallChangeEvent(int wallId, int doorwayEid, int doorwayTypeId)
        {
            // Moves a wall's paint record to the doorway element that replaces it. An unknown
            // wallId is logged and ignored.
            if (!paintDataDic.ContainsKey(wallId))
            {
                Debug.Log("删除墙体记录异常");
                return;
            }
            TaskPaintData removeData = paintDataDic[wallId];
            TaskPaintData newData = new TaskPaintData();
            newData.eid = doorwayEid;
            newData.typeId = doorwayTypeId;
            // Copies only the first two face ids. The record must hold at least two entries.
            newData.paintIds = new List<int>() { removeData.paintIds[0], removeData.paintIds[1] };
            paintDataDic.Add(newData.eid, newData);
            paintDataDic.Remove(removeData.eid);
        }

        //退出判断
        public bool ExitJudge()
        {
            // Exit is blocked only by goals flagged QuitLimit that are unfinished; unflagged goals
            // and an empty list both allow exit.
            bool judge = false;
            foreach (var target in taskList)
            {
                if(target.config.QuitLimit && !target.over)
                {
                    judge = true;
                    break;
                }
            }
            return !judge;
        }

        //获取租赁人数
        public int RentCount()
        {
            return rentCount;
        }
        //是否能租出房间
        public bool Rentable()
        {
            // Strictly greater: for example, 3 beds and 3 tenants is not rentable, but 4 beds is.
            return liveCount > rentCount;
        }
        //床位判断
        public bool BedLimit()
        {
            // The bed limit is met once the bed count reaches the configured BedLimit, equality
            // included.
            return liveCount >= taskConfig.BedLimit;
        }

        //替换元件判断---
        public bool JudgePaintTarget(int eid, int typeId)
        {
            // typeId 0 asks about the element's own typeId rather than its faces: the answer is
            // true unless that typeId is one of the default floor or wall ids.
            if (typeId == 0)
            {
                //置空之后的判断
                return paintDataDic[eid].typeId != DefItemId.defPaintFloor && paintDataDic[eid].typeId != DefItemId.defPaintWall;
            }
            // Otherwise, the answer is true only when every face already carries typeId, so an
            // element with no faces also returns true.
            foreach (var paintId in paintDataDic[eid].paintIds)
            {
                if (!paintId.Equals(typeId))
                {
                    return false;
                }
            }
            return true;
        }

        //得到Frame的高度
        public float GetFrameHigh()
        {
            // The frame height minus its y anchor offset, i.e. how far the frame extends for
            // layout use by callers.
            return frame.sizeDelta.y - frame.anchoredPosition.y;
        }

        //刷新右上角信息
        public void ResetFineness()
        {
            // Comfort is read fresh from BuildModel for the current room rather than from the
            // Fineness goal counters.
            finenessValueText.text = MonoSingleton<BuildModel>.Instance.GetAttribute(MonoSingleton<BuildManager>.Instance.curRoom.roomId).totalComfort.ToString();

            int profit = ExhibitionContext.Instance.GetModel<ExhibitionModel>().CountReward();
            profitCost.text = Tools.MoneyChange(profit) + "/分钟";
            // Right-aligns the profit label against the comfort value by moving it left by the
            // rendered width of the profit text plus a 15 unit gap.
            profitTitleTran.anchoredPosition = new Vector2(finenessValueText.rectTransform.anchoredPosition.x - profitCost.preferredWidth - 15, profitTitleTran.anchoredPosition.y);
        }
    }
}
