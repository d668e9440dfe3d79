/*
 * Builds and maintains the scrolling task list. On wake it reads the task, type, quest and item
 * config tables and creates one UI entry for each task held by TaskSysManager, then stacks the
 * entries vertically. Each entry's buttons fold its details open, ask for a refresh, jump to the
 * task target or open a reward popup. Task signals drive the rest: a refresh or a fetched task
 * list rebuilds every entry from TaskSysManager, and a claimed reward removes a single entry. Any
 * change in an entry's height must be followed by TypeSettingHigh so that positions and the
 * content size stay in step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoVO;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Tiny.Gamelogic
{
    public partial class TaskView:UnityGuiView<TaskModel>
    {
        private ScrollRect scroll;
        private RectTransform contentTran;
        private Transform poolTran;
        private Transform emptyTip;

        /// <summary>
        /// Config tables keyed by id, loaded once in Awake. The indexers used below throw if a task
        /// refers to an id that is not in its table.
        /// </summary>
        private Dictionary<int, TaskTypeConfig> TaskTypeConfigDic;
        private Dictionary<int, TaskListConfig> TaskListConfigDic;
        private Dictionary<int, TaskQuestConfig> TaskQuestConfigDic;
        private Dictionary<int, ItemConfig> ItemConfigDic;
        /// <summary>
        /// Stacks from which InstTaskItem, InstRequirement and InstTaskReward take an existing
        /// entry before instantiating a new prefab.
        /// </summary>
        private Stack<TaskItemData> taskStack = new Stack<TaskItemData>();
        private Stack<TaskRequirementData> taskRequirementStack = new Stack<TaskRequirementData>();
        private Stack<TaskRewardData> taskRewardStack = new Stack<TaskRewardData>();
        /// <summary>
        /// Entries in display order. TypeSettingHigh lays them out in this order, and
        /// GetRewardCallback removes from it by task id.
        /// </summary>
        private List<TaskItemData> taskList = new List<TaskItemData>();
        /// <summary>
        /// Y position of an entry's tips block when folded; SwitchAllFrame offsets it downward by
        /// the height of the unfolded content.
        /// </summary>
        private float defHigh = -72f;
        
        protected override void Awake()
        {
            base.Awake();
            // Each listener added here is removed in OnDestroy; leaving one out would let the
            // signal keep calling into a destroyed view.
            TaskSignal.GetTaskSignal.AddListener(GetTaskRefreshEvent);
            TaskSignal.RefreshTaskCallbackSignal.AddListener(RefreshTaskCallback);
            TaskSignal.GetRewardCallbackSignal.AddListener(GetRewardCallback);
            scroll = transform.Find("Scroll View").GetComponent<ScrollRect>();
            var scrollRect = scroll.rectTransform();
            // Stretches the scroll view to the middle canvas height plus its own anchored y, e.g.
            // 1334 + (-200) gives 1134 when the view is anchored 200 below the top.
            scrollRect.sizeDelta = new Vector2(scrollRect.sizeDelta.x,Tiny.Utility.MonoSingleton<UIManager>.Instance.middleCanvas.rectTransform().sizeDelta.y+ scrollRect.anchoredPosition.y);
            contentTran = transform.Find("Scroll View/Content") as RectTransform;
            poolTran = transform.Find("Pool");
            emptyTip = transform.Find("Empty");
            TaskTypeConfigDic = Singleton<ConfigManager>.Instance.GetDatas<TaskTypeConfig>();
            TaskListConfigDic = Singleton<ConfigManager>.Instance.GetDatas<TaskListConfig>();
            TaskQuestConfigDic = Singleton<ConfigManager>.Instance.GetDatas<TaskQuestConfig>();
            ItemConfigDic = Singleton<ConfigManager>.Instance.GetDatas<ItemConfig>();
            // Fills TaskUIFrameType.frameTypeDic, which InitTaskData reads for each entry's frame
            // sprite, so it must run before the loop below.
            TaskUIFrameType.InitSprite(transform.Find("FrameType"));
            foreach (TaskData taskData in Singleton<TaskSysManager>.Instance.taskList)
            {
                TaskItemData item = InitTaskData(taskData);
                taskList.Add(item);
            }

            // Shows the empty tip only when there are no tasks.
            emptyTip.SetScale(taskList.Count==0);
            AdManager.Instance.CreateAdData(8001);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            TaskSignal.GetTaskSignal.RemoveListener(GetTaskRefreshEvent);
            TaskSignal.RefreshTaskCallbackSignal.RemoveListener(RefreshTaskCallback);
            TaskSignal.GetRewardCallbackSignal.RemoveListener(GetRewardCallback);
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        /// <summary>
        /// Moves the whole context object under rootTran, not only this view, while keeping its
        /// local layout.
        /// </summary>
        public void SetParent(Transform rootTran)
        {
            context.transform.SetParent(rootTran, false);
        }

        private void Start()
        {
            // Layout runs in Start, after Awake has created all entries and their frames have
            // their initial heights.
            TypeSettingHigh();
        }

        private TaskItemData InitTaskData(TaskData taskData)
        {
            // Looks up the entry config by the task's typeId; the title, rewards and button states
            // below all come from this config and the task's progress bytes.
            TaskListConfig taskConfig = TaskListConfigDic[taskData.typeId];
            TaskItemData item = InstTaskItem();
            item.id = taskData.id;
            item.config = taskConfig;
            item.init = false;
            item.targetType = taskConfig.TaskTarget;
            item.swOpen = false;
            item.high = 0f;
            // Passing false keeps the prefab's local layout when it is placed under the content
            // node.
            item.tran.SetParent(contentTran.transform, false);

            TaskTypeConfig taskTypeConfig = TaskTypeConfigDic[taskConfig.TaskType];
            item.frameImage.sprite = TaskUIFrameType.frameTypeDic[taskTypeConfig.UIType];
            
            // Target count used for the progress display and the completion check. It stays -1 for
            // task types with no known target, which turns off the progress >= target test below.
            int wantCount = -1;
            if (taskConfig.TaskType == 5 || taskConfig.TaskType == (int)TaskType.Daily)
            {
                wantCount = taskConfig.TaskTargetData;
            }
            else if (taskConfig.TaskType == (int)TaskType.Principal && taskConfig.MainTaskExpandId != 0)
            {
                wantCount = Singleton<ConfigManager>.Instance.Get<TaskMainConfig>(taskConfig.MainTaskExpandId).Count;
            }
            
            
            string title = taskConfig.TaskTitle;
            // Progress arrives as bytes and is decoded with the platform default encoding into a
            // string such as "3", "-1" or an empty string.
            string progress = Encoding.Default.GetString(taskData.progress);
            // Titles containing the #1# placeholder have it removed and a progress suffix
            // appended, e.g. "Build #1#" with progress "3" and target 10 becomes "Build  ( 3 / 10
            // )". Empty progress shows as 0.
            title = title.Contains("#1#") ? title.Replace("#1#","")+" ( "+(String.IsNullOrEmpty(progress)?"0":progress) + " / " + wantCount.ToString() + " )" :title;
            item.titleText.text = title;




            // Places the star row just right of the title's rendered text width, so this must come
            // after the title text is set.
            item.starTran.anchoredPosition = new Vector2(item.titleText.rectTransform().anchoredPosition.x + item.titleText.preferredWidth, item.starTran.anchoredPosition.y);
            int starCount = taskConfig.TaskStar;
            for (int i = 0, length = item.starList.Count; i < length; i++)
            {
                // Shows the first TaskStar stars, e.g. TaskStar 2 shows stars 0 and 1 and hides
                // the rest.
                item.starList[i].SetScale(i + 1 <= starCount);
            }

            //折叠开关
            item.frameBtn.onClick = (obj) => { SwitchAllFrame(item); };
            //刷新按钮
            item.refreshBtn.transform.SetScale(item.config.IfRefresh);
            // Captures taskData and item; RefreshTask checks IfRefresh and the refresh limit again
            // before asking for a refresh.
            item.refreshBtn.onClick = (obj) => { RefreshTask(taskData.id, item.config.IfRefresh); };
            //折叠按钮
            item.arrowTran.SetScale(taskConfig.TaskType != 5);
            int rewardCount = 0;
            // ItemReward is "-1" for none, or pairs of "itemId_count" joined by '|'. For example,
            // "101_5|102_2" adds two icons at x -250 and -170, 80 units apart.
            if (taskConfig.ItemReward != "-1")
            {
                string[] arr = taskConfig.ItemReward.Split('|');
                foreach (string s in arr)
                {
                    string[] rewards = s.Split('_');
                    TaskRewardData reward = InstTaskReward();
                    reward.tran.SetParent(item.rewardsTran, false);
                    reward.image.sprite = ItemConfigDic[int.Parse(rewards[0])].iconSprite;
                    reward.count.text = rewards[1];
                    item.rewardList.Add(reward);
                    reward.tran.anchoredPosition3D = new Vector3(80 * rewardCount - 250, 0, 0);
                    rewardCount++;
                }
            }

            // A coin reward shows the coin item's icon with the preset CoinIconTxt label, not the
            // computed amount that GetReward pays.
            if (!taskConfig.CoinReward.Equals(-1))
            {
                TaskRewardData reward = InstTaskReward();
                reward.tran.SetParent(item.rewardsTran, false);
                reward.image.sprite = ItemConfigDic[taskConfig.CoinItemID].iconSprite;
                reward.count.text = taskConfig.CoinIconTxt;
                item.rewardList.Add(reward);
                reward.tran.anchoredPosition3D = new Vector3(80 * rewardCount - 250, 0, 0);
                rewardCount++;
            }

            // Type 4 entries also get a coin icon after any earlier rewards, using the same
            // CoinItemID and label.
            if (taskConfig.TaskType == 4)
            {
                TaskRewardData reward = InstTaskReward();
                reward.tran.SetParent(item.rewardsTran, false);
                reward.image.sprite = ItemConfigDic[taskConfig.CoinItemID].iconSprite;
                reward.count.text = taskConfig.CoinIconTxt;
                item.rewardList.Add(reward);
                reward.tran.anchoredPosition3D = new Vector3(80 * rewardCount - 250, 0, 0);
                rewardCount++;
            }

            if (taskConfig.TaskType != 4)
            {
                int progressCount = -99;
                // TryParse sets progressCount to 0 when the text is not a number, so the starting
                // value of -99 is always overwritten.
                int.TryParse(Encoding.Default.GetString(taskData.progress), out progressCount);
                // The task is claimable when progress is "-1", or when a target is known and
                // reached, e.g. progress "10" with a target of 10.
                bool b1 = Encoding.Default.GetString(taskData.progress).Equals("-1") ||
                          (wantCount != -1 && progressCount >= wantCount);
                bool b2 = !b1;
                if(b2)
                {
                    if (taskConfig.TaskType == 5)
                    {
                        b2 = false; //成就任务不需要跳转
                    }
                    else if (taskConfig.TaskType == (int)TaskType.Principal)
                    {
                        // Principal tasks offer the goto button only when MainTaskTarget is
                        // neither 2 nor 3.
                        b2 = !(taskConfig.MainTaskTarget == 2 || taskConfig.MainTaskTarget == 3);
                    }
                }
                // A claimable task shows only the get button. An unfinished one shows goto unless
                // the rules above cleared b2, in which case neither button shows.
                item.gotoBtn.gameObject.SetActive(b2);
                item.getBtn.gameObject.SetActive(b1);

            }
            else
            {
                // For type 4, empty progress shows goto and any other value shows get; GetReward
                // later parses that same string as a quest id.
                bool b = String.IsNullOrEmpty(Encoding.Default.GetString(taskData.progress));
                item.gotoBtn.gameObject.SetActive(b);
                item.getBtn.gameObject.SetActive(!b);
            }

            //去完成
            item.gotoBtn.onClick = (obj) =>
            {
                // Runs the camera transition first and jumps to the task target from its callback;
                // the second argument is passed as 0.
                RenovationSignal.TransitionCameraSignal.Dispatch(() =>
                {
                   Singleton<TaskSysManager>.Instance.GotoTaskTarget(item.id, item.config);
                },0);
            };
            //领取
            item.getBtn.onClick = (obj) => { GetReward(taskData); };
            return item;
        }

        private TaskItemData InstTaskItem()
        {
            // Reuses a stacked entry if there is one; a reused entry keeps its earlier lookups and
            // listeners and skips the setup below.
            if (taskStack.Count != 0) return taskStack.Pop();
            Transform tran = resourceLoader.Instantiate("TaskItem").transform;
            TaskItemData item = new TaskItemData();
            item.tran = tran as RectTransform;
            item.frame = item.tran.Find("Frame") as RectTransform;
            item.frameImage = item.frame.GetComponent<Image>();
            item.frameBtn = PointerAndDragListener.Get(item.frame.gameObject);
            SetBtnLinkScroll(item.frameBtn);
            item.arrowTran = item.frame.Find("ArrowBtn");
            item.titleText = item.tran.Find("Title/Text").GetComponent<Text>();
            item.starTran = item.tran.Find("Title/Star") as RectTransform;
            // GetComponentsInChildren returns the Star node itself as the first element, so
            // RemoveAt(0) drops it and only the star children remain.
            item.starList = new List<Transform>(item.starTran.GetComponentsInChildren<Transform>());
            item.starList.RemoveAt(0);
            item.refreshBtn = PointerAndDragListener.Get(item.tran.Find("Title/Refresh").gameObject);
            SetBtnLinkScroll(item.refreshBtn);
            item.contentTran = item.tran.Find("Content");
            item.explain = item.contentTran.Find("Explain").GetComponent<Text>();
            item.requirementTran = item.contentTran.Find("Requirement") as RectTransform;
            item.tasksTran = item.contentTran.Find("Tasks") as RectTransform;
            item.rewardTran = item.contentTran.Find("Reward") as RectTransform;
            item.tipsTran = item.tran.Find("Tips") as RectTransform;
            item.rewardsTran = item.tipsTran.Find("Rewards") as RectTransform;
            item.gotoBtn = PointerAndDragListener.Get(item.tipsTran.Find("Btn/Goto").gameObject);
            item.getBtn = PointerAndDragListener.Get(item.tipsTran.Find("Btn/Get").gameObject);
            SetBtnLinkScroll(item.gotoBtn);
            SetBtnLinkScroll(item.getBtn);
            return item;
        }

        private TaskRequirementData InstRequirement()
        {
            if (taskRequirementStack.Count != 0) return taskRequirementStack.Pop();
            Transform tran = resourceLoader.Instantiate("TaskRequirement").transform;
            TaskRequirementData data = new TaskRequirementData();
            data.tran = tran as RectTransform;
            data.text = data.tran.Find("Text").GetComponent<Text>();
            return data;
        }

        private TaskRewardData InstTaskReward()
        {
            if (taskRewardStack.Count != 0) return taskRewardStack.Pop();
            Transform tran = resourceLoader.Instantiate("TaskRewardItem").transform;
            TaskRewardData data = new TaskRewardData();
            data.tran = tran as RectTransform;
            data.image = data.tran.Find("Image").GetComponent<Image>();
            data.count = data.tran.Find("Text").GetComponent<Text>();
            return data;
        }

        private void RefreshTask(int id,bool IfRefresh)
        {
            // Checks the config flag first, then TaskSysManager's refresh count against
            // InitConfig.player_taskRefreshLimit. RefreshTaskSignal is sent only when both checks
            // pass, and the list is rebuilt later in RefreshTaskCallback.
            if (!IfRefresh)
            {
                PopupBoxManager.ShowFlutterPopupBox("不可刷新");
                return;
            }
            if (Singleton<TaskSysManager>.Instance.refreshCount >=
                InitConfig.player_taskRefreshLimit)
                PopupBoxManager.ShowFlutterPopupBox("刷新上限");
            else TaskSignal.RefreshTaskSignal.Dispatch(id);

        }

        /// <summary>
        /// Ignores both arguments and rebuilds every entry from TaskSysManager's current list, the
        /// same way GetTaskRefreshEvent does.
        /// </summary>
        private void RefreshTaskCallback(int index,int oriId)
        {
            foreach (TaskItemData item in taskList)
            {
                RecoveryPrefab(item);
            }

            taskList.Clear();
            foreach (TaskData taskData in Singleton<TaskSysManager>.Instance.taskList)
            {
                TaskItemData item = InitTaskData(taskData);
                taskList.Add(item);
            }

            emptyTip.SetScale(taskList.Count==0);
            TypeSettingHigh();
        }

        private void SwitchAllFrame(TaskItemData item)
        {
            // Type 5 entries have their fold arrow hidden and never unfold.
            if (item.config.TaskType == 5) return;
            item.swOpen = !item.swOpen;
            item.contentTran.SetScale(item.swOpen);
            // Details are built once, on the first unfold; later toggles only show or hide them
            // and recompute the positions.
            if (!item.init) //展开任务内容
            {
                item.init = true;
                item.explain.text = item.config.TaskDec;
                item.explain.rectTransform().sizeDelta = new Vector2(item.explain.rectTransform().sizeDelta.x,
                    item.explain.preferredHeight);
                // Each line of TaskRequire, split on '|', becomes one requirement row, with rows
                // 32 units apart; e.g. three lines sit at y 0, -32 and -64.
                string[] strings = item.config.TaskRequire.Split('|');
                for (int i = 0; i < strings.Length; i++)
                {
                    TaskRequirementData data = InstRequirement();
                    data.tran.SetParent(item.tasksTran, false);
                    data.text.text = strings[i];
                    item.requirementList.Add(data);
                    data.tran.anchoredPosition = new Vector2(0, -32 * i);
                }
            }
            if (item.swOpen) //任务部分位置调整
            {
                // Stacks the blocks downward from the explain text. For example, an explain height
                // of 40 with 3 requirements puts the requirement label at -50, tasks at -110, the
                // reward at -206, tips at -72-266 = -338, and gives a frame height of 266+170 =
                // 436.
                item.high = -item.explain.preferredHeight - 10f;
                item.requirementTran.anchoredPosition = new Vector2(item.requirementTran.anchoredPosition.x, item.high);
                item.high = item.requirementTran.anchoredPosition.y - 60f;
                item.tasksTran.anchoredPosition = new Vector2(item.tasksTran.anchoredPosition.x, item.high);
                item.high -= 32 * item.config.TaskRequire.Split('|').Length;
                item.rewardTran.anchoredPosition = new Vector2(item.rewardTran.anchoredPosition.x, item.high);
                item.high -= 60;
                item.tipsTran.anchoredPosition =
                    new Vector2(item.tipsTran.anchoredPosition.x, defHigh + item.high);
                item.frame.sizeDelta = new Vector2(item.frame.sizeDelta.x,
                    -item.high + 170);
            }
            else
            {
                // Folded entries go back to the fixed frame height of 162 and the default tips
                // position.
                item.tipsTran.anchoredPosition = new Vector2(item.tipsTran.anchoredPosition.x, defHigh);
                item.frame.sizeDelta = new Vector2(item.frame.sizeDelta.x,
                   162);
            }

            // This entry's frame height just changed, so every entry below it must be moved.
            TypeSettingHigh();
        }

        private void TypeSettingHigh()
        {
            // Places entries from the top down with a 10-unit gap. For example, two folded entries
            // of height 162 sit at y 0 and -172, and the content becomes 344 + 120 = 464 tall.
            float high = 0;
            bool refresh = Singleton<TaskSysManager>.Instance.refreshCount < InitConfig.player_taskRefreshLimit;
            foreach (TaskItemData item in taskList)
            {
                item.tran.anchoredPosition = new Vector2(0, -high);
                high += item.frame.sizeDelta.y + 10f;
                // Refresh buttons show only while the refresh limit is not reached and the task
                // allows refreshing; this overrides the state set in InitTaskData.
                bool b = refresh && item.config.IfRefresh;
                item.refreshBtn.transform.SetScale(b);
            }

            contentTran.sizeDelta = new Vector2(contentTran.sizeDelta.x, high + 120f);

        }

        private void GetReward(TaskData data)
        {
            // Builds the popup's reward list from the same config fields that InitTaskData
            // displays, but works out the coin amounts here.
            TaskListConfig taskConfig = TaskListConfigDic[data.typeId];
            List<ShowItemInfo> rewards = new List<ShowItemInfo>();
            bool showAD = false;
            if (!taskConfig.ItemReward.Equals("-1"))
            {
                string[] contents = taskConfig.ItemReward.Split('|');
                foreach (string s in contents)
                {
                    string[] itemProp = s.Split('_');
                    ShowItemInfo showItemInfo = new ShowItemInfo();
                    showItemInfo.itemConfigId = int.Parse(itemProp[0]);
                    showItemInfo.count = int.Parse(itemProp[1]);
                    rewards.Add(showItemInfo);
                }
            }

            if (!taskConfig.CoinReward.Equals(-1))
            {
                ShowItemInfo s = new ShowItemInfo();
                s.itemConfigId = 98000;
                // The coin amount scales with RentUnitSum, e.g. 5000 * 200 / 1000 + 50 = 1050 for
                // a CoinReward of 200 and a CoinValue of 50.
                s.count = Singleton<HouseDataManager>.Instance.RentUnitSum* taskConfig.CoinReward/1000 + taskConfig.CoinValue;
                rewards.Add(s);
            }

            showAD = taskConfig.IfAD;
            // For type 4 the progress string holds the quest id, which int.Parse needs to be
            // numeric; other types use 0, meaning no quest reward.
            int questionId = taskConfig.TaskType.Equals(4)
                ? int.Parse(Encoding.Default.GetString(data.progress))
                : 0;
            if (!questionId.Equals(0))
            {
                TaskQuestConfig config = TaskQuestConfigDic[questionId];
                ShowItemInfo s = new ShowItemInfo();
                s.itemConfigId = 98000;
                s.count = Singleton<HouseDataManager>.Instance.RentUnitSum*config.CoinReward/1000  + config.CoinValue;
                rewards.Add(s);
                // A quest's IfAD replaces the task's own setting.
                showAD = config.IfAD;
            }

            // Closing the popup claims the reward with the flag false. When ads apply, the ad
            // button registered with 8001 claims it with the flag set to true.
            RewardPopupView view = PopWindowContext.Instance.ShowRewardView(rewards,
                () => { TaskSignal.GetRewardSignal.Dispatch(data.id, questionId, false); });
            if (showAD)
            {
                view.onClickAdSignal.Dispatch(8001, (id) =>
                {
                    TaskSignal.GetRewardSignal.Dispatch(data.id, questionId,true);
                });
            }

        }

        private void GetRewardCallback(int id)
        {
            // Expects the id to be in taskList. The entry is destroyed and removed, then the
            // remaining entries close the gap.
            RecoveryPrefab(id);
            emptyTip.SetScale(taskList.Count==0);
            TypeSettingHigh();
        }

        private void RecoveryPrefab(TaskItemData item)
        {
            // Destroying the entry also destroys the reward and requirement rows parented beneath
            // it.
            GameObject.Destroy(item.tran.gameObject);
        }

        private void RecoveryPrefab(int id)
        {
            TaskItemData item = taskList.Find(task => task.id == id);
            RecoveryPrefab(item);
            taskList.Remove(item);
        }

        private void GetTaskRefreshEvent()
        {
            // Runs on GetTaskSignal; every entry is destroyed before the rebuild so no old entry
            // stays under the content node.
            foreach (TaskItemData item in taskList)
            {
                RecoveryPrefab(item);
            }

            taskList.Clear();
            foreach (TaskData taskData in Singleton<TaskSysManager>.Instance.taskList)
            {
                TaskItemData item = InitTaskData(taskData);
                taskList.Add(item);
            }

            emptyTip.SetScale(taskList.Count==0);
            TypeSettingHigh();
        }

        public GameObject GetGotoBtn(int taskId)
        {
            // Matches on the config TypeId, not the task instance id. Returns the first match's
            // goto button, or null when nothing matches.
            int index = taskList.FindIndex(task => task.config.TypeId.Equals(taskId));
            if (index < 0) return null;
            return taskList[index].gotoBtn.gameObject;
        }
      
    }
}
