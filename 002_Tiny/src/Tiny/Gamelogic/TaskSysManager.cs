/*
 * Keeps the client's copy of the player's quests and syncs it with the server. A full quest list
 * from the server is split by config type into develop tasks, exhibition tasks and the single
 * question task, and the level-unlocked tasks are copied into a sorted display list. Gameplay and
 * UI signals trigger progress, completion and refresh requests. Each request type adds an entry to
 * its own pending list (updateList, indexIdList, refreshIdList), and the matching response handler
 * takes the front entry, so responses must come back in send order. Progress is carried as byte
 * arrays of decimal text, where "-1" counts as finished. Renovation goals are judged from a room's
 * furniture and paint.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Tiny.Asset;
using Tiny.Battle;
using Tiny.Config;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;
using ProtoVO;
using Tiny.Network;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// 任务系统
    /// </summary>
    public class TaskSysManager : Singleton<TaskSysManager>
    {
        /// <summary>
        /// Every quest from the last list response, in server order. The typed lists, questTask and
        /// taskList hold these same TaskData objects, so a change to one object is seen through
        /// every list that holds it.
        /// </summary>
        public List<TaskData> taskAllList = new List<TaskData>();
        /// <summary>
        /// Tasks whose type appears in unlockLinkDic and is unlocked at the player's level. The
        /// list is ordered by ScreenTask and then has finished tasks moved to the front by
        /// SortOverTask.
        /// </summary>
        public List<TaskData> taskList = new List<TaskData>();
        /// <summary>
        /// The Questions-type task from the last list. It is null when the list has none, and if
        /// the list has several, the last one wins.
        /// </summary>
        public TaskData questTask;
        public List<TaskData> developTaskList = new List<TaskData>();
        public List<TaskData> exTaskList = new List<TaskData>();
        /// <summary>
        /// Refresh count reported by the server, raised by one locally on each successful refresh.
        /// </summary>
        public int refreshCount;

        /// <summary>
        /// Config tables are loaded in OnRegister and stay null until then, so every handler that
        /// indexes them needs OnRegister to have run first.
        /// </summary>
        Dictionary<int, TaskListConfig> taskDic;
        Dictionary<int, TaskTypeConfig> typeDic;
        Dictionary<int, BuildItemConfig> itemDic;
        Dictionary<int, ModuleUnlockConfig> unlockDic;
        Dictionary<int, BuildingBaseConfig> buildingDic;
        Dictionary<int, BuildingUpgradeConfig> buildingLvDic;
        Dictionary<int, BuildingServiceLevelUpConfig> serviceLvDic;
        Dictionary<int, TaskQuestConfig> taskQuestDic;
        /// <summary>
        /// Maps a TaskType value to a ModuleUnlockConfig id whose LevelUnlock gates display. Tasks
        /// of a type missing from this map never reach taskList.
        /// </summary>
        Dictionary<int, int> unlockLinkDic = new Dictionary<int, int>()
        {
            { 2, 10201},//每日
            { 3, 10202},//主线
            { 4, 10204},//问答
            { 5, 10203},//开发
        };
        ResourceLoader loader = new ResourceLoader();

        /// <summary>
        /// 根据typeId获取对应的开发任务数据
        /// </summary>
        public TaskData GetDevelopTaskDataByConfigId(int configId)
        {
            // Linear search over developTaskList that returns the first task whose config id
            // matches, or null if none does.
            foreach (TaskData data in developTaskList)
            {
                if (data.typeId == configId)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Must run before any signal or network message reaches this manager, because every
        /// handler reads the config tables loaded here. OnDestroy undoes each subscription.
        /// </summary>
        public void OnRegister()
        {
            taskDic = ConfigManager.Instance.GetDatas<TaskListConfig>();
            typeDic = ConfigManager.Instance.GetDatas<TaskTypeConfig>();
            itemDic = ConfigManager.Instance.GetDatas<BuildItemConfig>();
            unlockDic = ConfigManager.Instance.GetDatas<ModuleUnlockConfig>();
            buildingDic = ConfigManager.Instance.GetDatas<BuildingBaseConfig>();
            buildingLvDic = ConfigManager.Instance.GetDatas<BuildingUpgradeConfig>();
            serviceLvDic = ConfigManager.Instance.GetDatas<BuildingServiceLevelUpConfig>();
            taskQuestDic = ConfigManager.Instance.GetDatas<TaskQuestConfig>();

            TaskSignal.GivenTaskSignal.AddListener(GivenTaskEvent);
            TaskSignal.ApplyTaskSignal.AddListener(ApplyTaskEvent);
            TaskSignal.UpdateProgressSignal.AddListener(UpdateProgress);
            TaskSignal.RefreshTaskSignal.AddListener(RefreshTask);
            TaskSignal.GetRewardSignal.AddListener(GetReward);
            TaskSignal.QuestTaskOverSignal.AddListener(QuestTaskOverEvent);
            TaskSignal.TaskOverSignal.AddListener(TaskOverEvent);

            MonoSingleton<MessageManager>.Instance.onMillionaireEndSignal.AddListener(QuestionEndEvent);
            TaskSignal.UpdateDailyTaskSignal.AddListener(UpdateDailyTaskEvent);
            TaskSignal.UpdateDevelopTaskSignal.AddListener(UpdateDevelopOrExhibitionTaskEvent);
            // A player property change lands in LvUpEvent. A level change reloads the whole list,
            // because level decides which tasks ScreenTask shows.
            SignalManager.Instance.playerPropertyUpdate.AddListener(LvUpEvent);
            // Network replies are routed by message id to the callbacks that consume the pending
            // lists below.
            NetManager.Instance.AddMsgEvent(Game.QUEST_LIST, GetTaskList);
            NetManager.Instance.AddMsgEvent(Game.QUEST_UPDATE, UpdateProgressCallback);
            NetManager.Instance.AddMsgEvent(Game.QUEST_COMPLETE_ACTION, GetRewardCallback);
            NetManager.Instance.AddMsgEvent(Game.QUEST_REFRESH_ACTION, RefreshTaskCallback);
            NetManager.Instance.AddMsgEvent(Game.ACTIVITY_FINISH_EVENT, ActivityFinishCallback);
        }

        public void OnDestroy()
        {
            TaskSignal.GivenTaskSignal.RemoveListener(GivenTaskEvent);
            TaskSignal.ApplyTaskSignal.RemoveListener(ApplyTaskEvent);
            TaskSignal.UpdateProgressSignal.RemoveListener(UpdateProgress);
            TaskSignal.RefreshTaskSignal.RemoveListener(RefreshTask);
            TaskSignal.GetRewardSignal.RemoveListener(GetReward);
            TaskSignal.QuestTaskOverSignal.RemoveListener(QuestTaskOverEvent);
            TaskSignal.TaskOverSignal.RemoveListener(TaskOverEvent);

            MonoSingleton<MessageManager>.Instance.onMillionaireEndSignal.RemoveListener(QuestionEndEvent);
            TaskSignal.UpdateDailyTaskSignal.RemoveListener(UpdateDailyTaskEvent);
            TaskSignal.UpdateDevelopTaskSignal.RemoveListener(UpdateDevelopOrExhibitionTaskEvent);
            SignalManager.Instance.playerPropertyUpdate.RemoveListener(LvUpEvent);
            NetManager.Instance.RemoveMsgEvent(Game.QUEST_LIST);
            NetManager.Instance.RemoveMsgEvent(Game.QUEST_UPDATE);
            NetManager.Instance.RemoveMsgEvent(Game.QUEST_COMPLETE_ACTION);
            NetManager.Instance.RemoveMsgEvent(Game.QUEST_REFRESH_ACTION);
            NetManager.Instance.RemoveMsgEvent(Game.ACTIVITY_FINISH_EVENT);
        }
        //申请任务数据
        void ApplyTaskEvent()
        {
            // Empty request. The reply arrives in GetTaskList and rebuilds all task state.
            C2SQuestList list = new C2SQuestList();
            NetManager.Instance.Send(Game.QUEST_LIST, 0, list);
        }
        //收到回调
        void GetTaskList(cocosocket4unity.ByteBuf msg)
        {
            // Every list and questTask is reset, so the reply fully replaces the previous state
            // rather than merging into it.
            taskAllList.Clear();
            developTaskList.Clear();
            exTaskList.Clear();
            questTask = null;
            S2CQuestList list = ProtoUtil.Decode<S2CQuestList>(msg);
            foreach (QuestData data in list.questList)
            {
                TaskData taskData = new TaskData();
                taskData.id = data.questId;
                taskData.typeId = data.typeId;
                taskData.progress = data.data;
                if (taskData.progress.Length == 0)
                {
                    taskData.progress = Encoding.Default.GetBytes(string.Empty);
                }

                // The indexer throws if the server sends a typeId with no TaskListConfig entry.
                TaskListConfig config = taskDic[data.typeId];
                if (config.TaskType == (int)TaskType.Develop)
                {
                    // A develop task whose stored progress already meets its target is marked
                    // finished at load.
                    taskData.over = taskData.progressVal >= config.TaskTargetData;
                    developTaskList.Add(taskData);
                }
                else if (config.TaskType == (int)TaskType.Exhibition)
                {
                    exTaskList.Add(taskData);
                }
                else if (config.TaskType == (int)TaskType.Questions)
                {
                    // Keeps the quiz timestamp, then offers the quiz reward right away if the
                    // stored answer id has a TaskQuestConfig entry.
                    questTask = taskData;
                    questTask.time = data.timestamp;
                    QuestTaskGetRewardEvent();
                    Debug.Log("Quest Task " + taskData.id + " " + taskData.progressVal);
                }
                taskAllList.Add(taskData);
            }
            // Order matters here. taskList must exist before the release signal and JudgeMainTask.
            // RedPointTip then recomputes finished flags, and SortOverTask uses those flags. The
            // develop and exhibition checks run last and may fire TaskOverSignal, which sends
            // completion requests.
            refreshCount = list.refreshNum;
            ScreenTask();
            TaskSignal.ReleaseTaskSignal.Dispatch(taskList);
            JudgeMainTask();
            RedPointTip();
            SortOverTask();
            TaskSignal.GetTaskSignal.Dispatch();

            CheckDevelopTask();
            CheckExhibitionTask();
        }

        public void ScreenTask()
        {
            // Rebuilt from taskAllList on every call, so any replacement that RefreshTaskCallback
            // made in taskList is lost here.
            taskList.Clear();
            foreach (TaskData data in taskAllList)
            {
                TaskListConfig config = taskDic[data.typeId];
                if (unlockLinkDic.ContainsKey(config.TaskType))
                {
                    // Looks up the unlock level for this task type. The indexer throws if the
                    // mapped unlock id has no config.
                    int lv = unlockDic[unlockLinkDic[config.TaskType]].LevelUnlock;
                    if (GameData.Instance.playerInfo.level >= lv)
                    {
                        taskList.Add(data);
                    }
                }
            }
            // Orders by the Sequence of each task's TaskTypeConfig, then by typeId. For example,
            // Sequence 1 comes before Sequence 2, and with equal Sequence, typeId 101 comes before
            // 205.
            taskList.Sort((TaskData a, TaskData b) =>
            {
                int i = (typeDic[taskDic[a.typeId].TaskType].Sequence.CompareTo(typeDic[taskDic[b.typeId].TaskType].Sequence));
                if (i != 0)
                {
                    return i;
                }
                return a.typeId.CompareTo(b.typeId);
            });
        }

        void SortOverTask()
        {
            // Moves finished tasks to the front while keeping the relative order inside both
            // groups. For [A, B*, C, D*]: B moves to 0, giving [B, A, C, D]; then D moves to 1,
            // giving [B, D, A, C]. Removing at i and inserting at mov ≤ i leaves the element after
            // i in place, so the loop does not skip anything.
            int mov = 0;
            for (int i = 0; i < taskList.Count; i++)
            {
                if(taskList[i].over)
                {
                    TaskData data = taskList[i];
                    taskList.RemoveAt(i);
                    taskList.Insert(mov, data);
                    mov++;
                }
            }
        }
        /// <summary>
        /// 等级变化通知
        /// </summary>
        void LvUpEvent(string str)
        {
            // Only the "level" property triggers a reload. Other property names are ignored.
            if (str.Equals("level"))
            {
                ApplyTaskEvent();
            }
        }
        //问答回调
        void QuestionEndEvent(int quesOverId)
        {
            if (questTask == null)
            {
                Debug.LogError("任务中没有答题任务");
                return;
            }
            // The quiz answer id becomes the question task's progress text. The local copy only
            // changes once the server confirms it.
            UpdateProgressToServer(questTask.id, questTask.typeId, quesOverId.ToString());
        }
        //推动每日任务进度
        void UpdateDailyTaskEvent(DailyTaskType type)
        {
            TaskData data = new TaskData();
            // Takes the first displayed task whose TaskTarget equals the given type, whatever its
            // TaskType. The copy's typeId stays 0 when nothing matched, and the next check returns
            // on that.
            foreach (TaskData task in taskList)
            {
                if (taskDic[task.typeId].TaskTarget == (int)type)
                {
                    data.id = task.id;
                    data.typeId = task.typeId;
                    data.progress = task.progress;
                    break;
                }
            }
            if (data.typeId == 0)
            {
                return;
            }
            string str = Encoding.Default.GetString(data.progress);
            // Empty progress counts as 0. For example, stored "2" with target 5 sends "3", while
            // stored "5" sends nothing. The stored value is not changed until
            // UpdateProgressCallback.
            int progress = string.IsNullOrEmpty(str) ? 0 : int.Parse(str);
            TaskListConfig config = taskDic[data.typeId];
            if (progress >= config.TaskTargetData)
            {
                return;
            }
            progress++;
            UpdateProgressToServer(data.id, data.typeId, progress.ToString());
        }

        //推动中断开发任务进度
        void UpdateDevelopOrExhibitionTaskEvent(DevelopTaskType type, int id)
        {
            // Every develop task is offered the event, and CheckCountTask filters it by target
            // type and object id.
            foreach (TaskData task in developTaskList)
            {
                CheckCountTask(task, type, id);
            }
            // Building a specific building also counts as building one of its config Type. The
            // nested call uses typeOfBuilding, so it does not recurse further or reach the
            // exhibition block. buildingDic throws if id is not a building id.
            if (type == DevelopTaskType.countOfIdBuilding)
            {
                BuildingBaseConfig config = buildingDic[id];
                UpdateDevelopOrExhibitionTaskEvent(DevelopTaskType.typeOfBuilding, config.Type);
            }
            // Only exhibition tasks with a positive TaskTargetData take part, and they are matched
            // with the original building id.
            if (type == DevelopTaskType.countOfIdBuilding)
            {
                foreach (TaskData data in exTaskList)
                {
                    if (taskDic[data.typeId].TaskTargetData > 0)
                    {
                        CheckCountTask(data, type, id);
                    }
                }
            }
        }

        /// <summary>
        /// Scratch values that are reset at the start of every CheckCountTask call and only read
        /// inside it.
        /// </summary>
        int cacheProgress;
        string cacheProStr;
        TaskData delUpdateTask;
        void CheckCountTask(TaskData task, DevelopTaskType type, int id)
        {
            cacheProgress = 0;
            cacheProStr = string.Empty;
            delUpdateTask = null;
            TaskListConfig config = taskDic[task.typeId];
            //筛选匹配任务进度
            if (config.TaskTarget != (int)type)
            {
                return;
            }
            //找到匹配进度的任务
            if (id == 0)
            {
                delUpdateTask = task;
            }
            else if (config.TaskObject == id)
            {
                delUpdateTask = task;
            }
            if (delUpdateTask == null)
            {
                return;
            }

            if (delUpdateTask.over)
            {
                return;
            }
            // Empty progress parses as 0. Text that is not numeric makes int.Parse throw.
            cacheProStr = Encoding.Default.GetString(delUpdateTask.progress);
            cacheProgress = string.IsNullOrEmpty(cacheProStr) ? 0 : int.Parse(cacheProStr);
            // Count-style targets send the stored value plus one, so stored "3" sends "4". Level
            // targets send the building's current level instead: a business building is looked up
            // first and an apartment second, and the apartment wins if both exist. If neither
            // exists, the stored value is resent unchanged.
            if (type != DevelopTaskType.targetLvByIdBuilding)
            {
                cacheProgress++;
            }
            else
            {
                BusinessBuildingData buildData = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerBuildData(config.TaskObject);
                if (buildData != null)
                {
                    BuildingUpgradeConfig lvConfig = buildingLvDic[buildData.lvId];
                    cacheProgress = lvConfig.Level;
                }
                ApartmentData storeData = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerApartmentData(config.TaskObject);
                if (storeData != null)
                {
                    BuildingUpgradeConfig lvConfig = buildingLvDic[storeData.lvId];
                    cacheProgress = lvConfig.Level;
                }
            }
            //发送进度
            UpdateProgressToServer(delUpdateTask.id, delUpdateTask.typeId, cacheProgress.ToString());
        }
        //推动进度
        void UpdateProgress(int id, string progress)
        {
            TaskData task = null;
            // Searches taskList first and exhibition tasks second. Develop tasks are found only if
            // they are also displayed in taskList. If nothing is found, an error is logged and
            // nothing is sent.
            task = taskList.Find((TaskData a) => { return a.id == id; });
            if (task == null)
            {
                task = exTaskList.Find((TaskData a) => { return a.id == id; });
            }
            if (task == null)
            {
                Debug.LogError("任务异常 Id " + id);
                return;
            }
            UpdateProgressToServer(id, task.typeId, progress);
        }

        /// <summary>
        /// Queue of progress values sent but not yet confirmed. Each send appends one entry and
        /// each QUEST_UPDATE reply consumes the front entry, so one reply per request, in order, is
        /// assumed. A reply with an empty queue would throw.
        /// </summary>
        List<TaskData> updateList = new List<TaskData>();
        void UpdateProgressToServer(int id, int typeId, string progress)
        {
            C2SQuestUpdate message = new C2SQuestUpdate();
            message.questId = id;
            // Encoding.Default is used for every encode and decode in this class, so progress
            // bytes round-trip the same way.
            message.data = Encoding.Default.GetBytes(progress);
            NetManager.Instance.Send(Game.QUEST_UPDATE, 0, message);
            TaskData data = new TaskData();
            data.id = id;
            data.typeId = typeId;
            data.progress = Encoding.Default.GetBytes(progress);
            updateList.Add(data);
        }

        void UpdateProgressCallback(cocosocket4unity.ByteBuf msg)
        {
            S2CQuestUpdate resp = ProtoUtil.Decode<S2CQuestUpdate>(msg);
            if (resp.resultData.result == 0)
            {
                // The front entry is matched to this reply. Its progress is then copied into every
                // list that holds the same id, since one task can appear in taskList as well as a
                // typed list.
                TaskData saveData = updateList[0];
                int index = taskList.FindIndex((TaskData a) => { return a.id == saveData.id; });
                if (index >= 0)
                {
                    taskList[index].progress = saveData.progress;
                    // Only Principal, Renovation and Daily tasks raise ProgressCallbackSignal
                    // here. Exhibition tasks raise it in their own branch below.
                    if (taskDic[saveData.typeId].TaskType == (int)TaskType.Principal ||
                        taskDic[saveData.typeId].TaskType == (int)TaskType.Renovation ||
                        taskDic[saveData.typeId].TaskType == (int)TaskType.Daily)
                    {
                        TaskSignal.ProgressCallbackSignal.Dispatch(saveData);
                    }
                    RedPointTip();
                    SortOverTask();
                }
                int devIndex = developTaskList.FindIndex((TaskData a) => { return a.id == saveData.id; });
                if (devIndex >= 0)
                {
                    TaskListConfig cacheConfig = taskDic[developTaskList[devIndex].typeId];
                    developTaskList[devIndex].progress = saveData.progress;
                    // A develop task that reaches its target is flagged finished, and
                    // TaskOverSignal leads to TaskOverEvent sending the completion request.
                    if (developTaskList[devIndex].progressVal >= cacheConfig.TaskTargetData)
                    {
                        developTaskList[devIndex].over = true;
                        TaskSignal.TaskOverSignal.Dispatch(developTaskList[devIndex].id);
                    }
                }
                int exIndex = exTaskList.FindIndex((TaskData a) => { return a.id == saveData.id; });
                if (exIndex >= 0)
                {
                    exTaskList[exIndex].progress = saveData.progress;
                    TaskSignal.ProgressCallbackSignal.Dispatch(saveData);
                    BuildManager.Instance.exTask = true;
                    // An exhibition task counts as done when a positive target is reached, or when
                    // the progress text is "-1". This check runs on every successful update of
                    // that task.
                    if ((taskDic[exTaskList[exIndex].typeId].TaskTargetData > 0 && exTaskList[exIndex].progressVal >= taskDic[exTaskList[exIndex].typeId].TaskTargetData) ||
                        Encoding.Default.GetString(saveData.progress) == "-1")
                    {
                        TaskSignal.TaskOverSignal.Dispatch(exTaskList[exIndex].id);
                        Debug.Log(string.Format("展馆任务完成 Id：{0}", exTaskList[exIndex].id));
                    }
                }
                if (questTask != null && questTask.id == saveData.id)
                {
                    questTask.progress = saveData.progress;
                    // The coroutine runs on AppController and shows the quiz reward after a delay.
                    AppController.Instance.StartCoroutine(WaitForShowQuestReward());
                }
                Debug.Log("任务更新回调成功 " + saveData.id + " " + saveData.typeId + " " + saveData.progressVal);
                // Remove finds the first matching reference, which is the front entry read above.
                updateList.Remove(saveData);
            }
            else
            {
                // On failure the front entry is dropped, no local progress changes, and a toast
                // shows the error code.
                updateList.RemoveAt(0);
                PopupBoxManager.ShowFlutterPopupBox("进度上传失败 错误码 " + resp.resultData.errorCode);
            }
        }

        /// <summary>
        /// Queue of completion requests waiting for a QUEST_COMPLETE_ACTION reply. It is shared by
        /// GetReward, QuestTaskOverEvent and TaskOverEvent, and GetRewardCallback pops its front
        /// entry.
        /// </summary>
        List<RewardCacheData> indexIdList = new List<RewardCacheData>();
        void GetReward(int id, int answerId, bool adv)
        {
            C2SQuestComplete message = new C2SQuestComplete();
            message.questId = id;
            message.answerId = answerId;
            // Only this path sends the rent total. The quiz and automatic completion paths send 0.
            message.rental = HouseDataManager.Instance.RentUnitSum;
            message.adTypeId = adv ? (int)AdType.QuestAD : 0;

            RewardCacheData data = new RewardCacheData();
            data.id = id;
            data.adv = adv;
            // The ad flag is cached so the reply can choose between the item popup and the reward
            // signal.
            indexIdList.Add(data);
            NetManager.Instance.Send(Game.QUEST_COMPLETE_ACTION, 0, message);
        }

        void QuestTaskOverEvent(bool adv)
        {
            C2SQuestComplete message = new C2SQuestComplete();
            // Reads questTask without a null check, so callers must run only while a question task
            // exists. The answer sent is the parsed progress, which is the stored answer id.
            message.questId = questTask.id;
            message.answerId = questTask.progressVal;
            message.rental = 0;
            message.adTypeId = adv ? (int)AdType.QuestAD : 0;

            RewardCacheData data = new RewardCacheData();
            data.id = questTask.id;
            indexIdList.Add(data);
            NetManager.Instance.Send(Game.QUEST_COMPLETE_ACTION, 0, message);
        }

        void TaskOverEvent(int id)
        {
            // Automatic completion raised by TaskOverSignal, with no answer, rent or ad.
            C2SQuestComplete message = new C2SQuestComplete();
            message.questId = id;
            message.answerId = 0;
            message.rental = 0;
            message.adTypeId = 0;

            RewardCacheData data = new RewardCacheData();
            data.id = id;
            indexIdList.Add(data);
            NetManager.Instance.Send(Game.QUEST_COMPLETE_ACTION, 0, message);
        }

        void GetRewardCallback(cocosocket4unity.ByteBuf msg)
        {
            S2CQuestComplete resp = ProtoUtil.Decode<S2CQuestComplete>(msg);

            if (resp.resultData.result == 0)
            {
                // Success pops the front pending entry. An ad-based claim shows the server's items
                // in a popup, and any other claim raises GetRewardCallbackSignal with the task id.
                RewardCacheData saveData = indexIdList[0];
                indexIdList.RemoveAt(0);
                if (saveData.adv)
                {
                    List<ShowItemInfo> itemList = new List<ShowItemInfo>();
                    foreach(ShowItemInfo item in resp.showItems)
                    {
                        itemList.Add(item);
                    }
                    ContextBase<PopWindowContext>.Instance.ShowRewardView(itemList);
                }
                else
                {
                    TaskSignal.GetRewardCallbackSignal.Dispatch(saveData.id);
                }
            }
            else
            {
                // Failure also pops the front entry, so the queue stays aligned with later
                // replies.
                indexIdList.RemoveAt(0);
                PopupBoxManager.ShowFlutterPopupBox("领取失败 错误码 " + resp.resultData.errorCode);
            }
        }

        IEnumerator WaitForShowQuestReward()
        {
            // The UI event system is turned off for 4 seconds, blocking input, before the reward
            // popup appears.
            MonoSingleton<UIManager>.Instance.eventSystem.enabled = false;
            yield return new WaitForSeconds(4);
            MonoSingleton<UIManager>.Instance.eventSystem.enabled = true;
            QuestTaskGetRewardEvent();
        }

        /// <summary>
        /// 问答任务完成
        /// </summary>
        void QuestTaskGetRewardEvent()
        {
            // The question task's progress value is the answer id and serves as the
            // TaskQuestConfig key. No popup appears when the key is missing.
            if (!taskQuestDic.ContainsKey(questTask.progressVal))
            {
                return;
            }
            // Ad data is prepared before the popup so its ad button has something to play.
            MonoSingleton<AdManager>.Instance.CreateAdData((int)AdType.QuestAD);
            TaskQuestConfig completeRewardConfig = taskQuestDic[questTask.progressVal];
            ExpConfig expConfig = ConfigManager.Instance.Get<ExpConfig>(GameData.Instance.playerInfo.level);
            List<ShowItemInfo> rewardList = new List<ShowItemInfo>();
            ShowItemInfo item = new ShowItemInfo();
            item.itemConfigId = (int)BuildItemType.Coin;
            Vector2 buff = ContextBase<TechnologyContext>.Instance.GetBuffValue(BuffTarget.ANSWER, BuffEffectType.COIN_ADDITION);
            // Coins are CoinReward × the level's RewardPer + CoinValue, and then the technology
            // answer buff is applied. For example, CoinReward 10, RewardPer 3 and CoinValue 20
            // give 50 before the buff.
            item.count = ContextBase<TechnologyContext>.Instance.CountBuffValue((completeRewardConfig.CoinReward * expConfig.RewardPer) + completeRewardConfig.CoinValue, buff);
            rewardList.Add(item);
            // Closing the popup ends the quiz without an ad. When IfAD is set, the ad signal is
            // given a callback that ends it with the ad flag.
            RewardPopupView view = ContextBase<PopWindowContext>.Instance.ShowRewardView(rewardList, delegate { CloseQuestEvent(false); });
            if (completeRewardConfig.IfAD)
            {
                view.onClickAdSignal.Dispatch((int)AdType.QuestAD, (int id) => { CloseQuestEvent(true); });
            }
        }

        void CloseQuestEvent(bool ifAd)
        {
            // Reports the quiz activity as finished, then sends the quest completion with the ad
            // flag, closes the message UI, and asks activity code to remove the quiz tenant.
            C2SFinishActivity message = new C2SFinishActivity();
            message.activityConfId = (int)ActivityType.QuestActivity;
            NetManager.Instance.Send(Game.ACTIVITY_FINISH_EVENT, 0, message);
            QuestTaskOverEvent(ifAd);
            MonoSingleton<UIManager>.Instance.Close<MessageContext>();
            ActivitySignal.RemoveAcitivtyTenantSignal.Dispatch((int)ActivityType.QuestActivity);
        }

        void ActivityFinishCallback(cocosocket4unity.ByteBuf msg)
        {
            S2CFinishActivity resp = ProtoUtil.Decode<S2CFinishActivity>(msg);
            // The reply is only logged.
            Debug.Log("问答活动结束");
        }

        /// <summary>
        /// Queue of ids waiting for a refresh reply. The front entry is popped on every reply,
        /// whether it succeeded or failed.
        /// </summary>
        List<int> refreshIdList = new List<int>();
        void RefreshTask(int id)
        {
            refreshIdList.Add(id);
            C2SQuestRefresh message = new C2SQuestRefresh();
            message.questId = id;
            NetManager.Instance.Send(Game.QUEST_REFRESH_ACTION, 0, message);
            TaskData task = taskList.Find((TaskData a) => { return a.id == id; });
        }

        void RefreshTaskCallback(cocosocket4unity.ByteBuf msg)
        {
            S2CQuestRefresh resp = ProtoUtil.Decode<S2CQuestRefresh>(msg);
            int oriId = refreshIdList[0];
            refreshIdList.RemoveAt(0);
            if (resp.resultData.result == 0)
            {
                // The old task's slot is looked up when the reply arrives. If it is gone, a toast
                // is shown and the method returns before the red-point and sort steps.
                int index = taskList.FindIndex((TaskData a) => { return a.id == oriId; });
                if (index < 0)
                {
                    PopupBoxManager.ShowFlutterPopupBox("刷新异常");
                    return;
                }
                // The new task takes the old one's slot in taskList only. It is not added to
                // taskAllList or a typed list, and its finished flag comes from the RedPointTip
                // call below.
                refreshCount++;
                taskList.RemoveAt(index);
                TaskData data = new TaskData();
                data.id = resp.quest.questId;
                data.typeId = resp.quest.typeId;
                data.progress = resp.quest.data;
                taskList.Insert(index, data);
                // The signal carries the slot index and the replaced task id.
                TaskSignal.RefreshTaskCallbackSignal.Dispatch(index, oriId);
            }
            else
            {
                PopupBoxManager.ShowFlutterPopupBox("刷新失败 错误码 " + resp.resultData.errorCode);
            }
            // Runs after a failed refresh too, so flags and order stay current.
            RedPointTip();
            SortOverTask();
        }

        /// <summary>
        /// 任务跳转
        /// </summary>
        void GivenTaskEvent(int configId)
        {
            // Only displayed tasks can be navigated to. A task that is locked or not held logs an
            // error.
            int index = taskList.FindIndex((TaskData a) => { return a.typeId.Equals(configId); });
            if (index < 0)
            {
                Debug.LogError("任务数据异常 " + configId);
                return;
            }
            TaskListConfig config = taskDic[configId];
            GotoTaskTarget(taskList[index].id, config);
        }

        /// <summary>
        /// 普通任务跳转
        /// </summary>
        public void GotoNorTaskTarget(TaskListConfig config)
        {
            // Looks up the displayed task by config id. No null check is made before task.id is
            // read.
            TaskData task = taskList.Find((TaskData a) => { return a.typeId == config.TypeId; });
            GotoTaskTarget(task.id, config);
        }

        public void GotoExbTaskTarget(TaskListConfig config)
        {
            // Exhibition tasks are searched in exTaskList because they may not be in taskList.
            TaskData task = exTaskList.Find((TaskData a) => { return a.typeId == config.TypeId; });
            if (task == null)
            {
                Debug.LogError(string.Format("展馆任务没有id为{0}的任务", config.TypeId));
                return;
            }
            GotoTaskTarget(task.id, config);
        }

        public void GotoTaskTarget(int id, TaskListConfig config)
        {
            // Principal, Renovation and Exhibition tasks open build mode on the house in
            // LinkHouse, with the task id stored on BuildManager. Questions tasks start the quiz,
            // whose result returns through QuestionEndEvent. Daily and Develop tasks have no
            // destination.
            switch ((TaskType)config.TaskType)
            {
                case TaskType.Principal:
                case TaskType.Renovation:
                case TaskType.Exhibition:
                    CityBuildingConfig cityHouseConfig = ConfigManager.Instance.Get<CityBuildingConfig>(config.LinkHouse);
                    House house = MonoSingleton<BuildManager>.Instance.CreateHouse(cityHouseConfig.HouseResource, true, true);
                    MonoSingleton<UIManager>.Instance.Close<MessageContext>();
                    MonoSingleton<UIManager>.Instance.Close<MainCityTopContext>();
                    MonoSingleton<BuildManager>.Instance.taskId = id;
                    MonoSingleton<BuildManager>.Instance.OnEnterBuildState(house);
                    break;
                case TaskType.Questions:
                    MonoSingleton<MessageManager>.Instance.MillionaireMessage();//开局发送活动通知
                    MonoSingleton<UIManager>.Instance.Close<TaskContext>();
                    break;
                case TaskType.Daily:
                case TaskType.Develop:
                    break;
            }
        }

        /// <summary>
        /// 判断主线任务完成情况
        /// </summary>
        public void JudgeMainTask()
        {
            foreach (TaskData taskData in taskList)
            {
                TaskListConfig config = taskDic[taskData.typeId];
                // Only unfinished Principal tasks are judged here.
                if (config.TaskType == (int)TaskType.Principal && !taskData.over)
                {
                    if (config.MainTaskTarget == (int)MainTaskTargetType.HouseCount)
                    {
                        if (!taskData.over)
                        {
                            // Finished once the owned house count reaches MainTaskTargetData.
                            // Progress then becomes "-1" locally and is sent, and RedPointTip
                            // reads "-1" as finished.
                            taskData.over = HouseDataManager.Instance.MyHouses.Count >= config.MainTaskTargetData;
                            if (taskData.over)
                            {
                                taskData.progress = Encoding.Default.GetBytes("-1");
                                UpdateProgress(taskData.id, "-1");
                            }
                        }
                    }
                    else if (config.MainTaskTarget == (int)MainTaskTargetType.Furniture)
                    {
                        if (taskData.over)
                        {
                            continue;
                        }
                        TaskMainConfig mainTaskConfig = ConfigManager.Instance.Get<TaskMainConfig>(config.MainTaskExpandId);
                        int furCount = -1;
                        bool over = false;
                        // Only the Room expansion type is counted. It counts furniture in owned
                        // rooms whose ItemType matches and stops as soon as the count reaches
                        // Count.
                        if (mainTaskConfig.MainTaskExpand == (int)MainTaskExpandType.Room)
                        {
                            furCount = 0;
                            foreach (RoomData data in MonoSingleton<BuildModel>.Instance.RoomDic.Values)
                            {
                                if (HouseDataManager.Instance.MyHouses.ContainsKey(data.roomId))
                                {
                                    foreach (FurnitureData furData in data.furnitureDataList)
                                    {
                                        if (itemDic[furData.typeId].ItemType.Equals(mainTaskConfig.BuildItemType))
                                        {
                                            furCount++;
                                        }
                                        if (furCount >= mainTaskConfig.Count)
                                        {
                                            over = true;
                                            break;
                                        }
                                    }
                                    if (over)
                                    {
                                        break;
                                    }
                                }
                            }
                            taskData.over = over;
                            // With Count 3, finding a third match sends "3". Finding only 2 sends
                            // "2". This progress is sent on every list load, even when it is
                            // unchanged.
                            string str = over ? mainTaskConfig.Count.ToString() : furCount.ToString();
                            taskData.progress = Encoding.Default.GetBytes(str);
                            UpdateProgress(taskData.id, str);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Goal results from the last IsRenovationOver call. SetTaskTargetData reuses them instead
        /// of recomputing.
        /// </summary>
        List<TaskTargetBaseData> taskBaseDataList = new List<TaskTargetBaseData>();
        /// <summary>
        /// 判断改造式任务是否完成
        /// </summary>
        public bool IsRenovationOver(House house)
        {
            // Uses the first task config whose LinkHouse equals the room id, and evaluates each of
            // its BuildGoal entries from zero. The result is true when every goal is done, and
            // also when no config matches or it has no goals.
            taskBaseDataList.Clear();
            foreach (TaskListConfig config in taskDic.Values)
            {
                if (config.LinkHouse.Equals(house.roomId))
                {
                    foreach (int i in config.BuildGoal)
                    {
                        TaskTargetBaseData baseData = new TaskTargetBaseData();
                        baseData.config = ConfigManager.Instance.Get<TaskBuildGoalConfig>(i);
                        baseData.val = 0;
                        CompTaskData(baseData, house);
                        taskBaseDataList.Add(baseData);
                    }
                    break;
                }
            }
            foreach (TaskTargetBaseData data in taskBaseDataList)
            {
                if (!data.over)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 给目标数据赋基础值
        /// </summary>
        public void CompTaskData(TaskTargetBaseData data, House house)
        {
            // The room's paint map is rebuilt for each goal evaluated, and JudgeAllPaint reads the
            // same shared map.
            Dictionary<int, TaskPaintData> cacheDic = SetPaintData(house.roomId, house.containRoom, true);
            if (house == null)
            {
                Debug.LogError("房间ID异常");
                return;
            }
            // val is added to rather than set, so callers start it at zero.
            switch ((TaskTargetType)data.config.GoalType)
            {
                // Counts placed furniture whose TypeId is in GoalItemID.
                case TaskTargetType.ChangeFix:
                    foreach (Furniture item in house.containRoom.furnitureCtrlList)
                    {
                        if (data.config.GoalItemID.FindIndex((int a) => { return a == item.itemConfig.TypeId; }) >= 0)
                        {
                            data.val++;
                        }
                    }
                    data.over = data.val >= data.config.Count;
                    break;
                // Counts placed furniture whose ItemType equals the goal type.
                case TaskTargetType.ChangeFixType:
                    foreach (Furniture item in house.containRoom.furnitureCtrlList)
                    {
                        if (data.config.GoalItemType.Equals(item.itemConfig.ItemType))
                        {
                            data.val++;
                        }
                    }
                    data.over = data.val >= data.config.Count;
                    break;
                // Sums Comfort over all furniture. For example, comforts 5, 3 and 4 against Count
                // 10 give val 12, which is done.
                case TaskTargetType.ComfortFix:
                    foreach (Furniture item in house.containRoom.furnitureCtrlList)
                    {
                        data.val += item.itemConfig.Comfort;
                    }
                    data.over = data.val >= data.config.Count;
                    break;
                // Always counts as done.
                case TaskTargetType.BungeeWall:
                    data.over = true;
                    break;
                // Counts every painted id, on every surface, that appears in GoalItemID.
                case TaskTargetType.ChangePaint:
                    foreach (TaskPaintData fur in cacheDic.Values)
                    {
                        foreach (int id in fur.paintIds)
                        {
                            if (data.config.GoalItemID.FindIndex((int a) => { return a.Equals(id); }) >= 0)
                            {
                                data.val++;
                            }
                        }
                    }
                    data.over = data.val >= data.config.Count;
                    break;
                // Counts paint ids of the goal type, excluding the default wall and floor paint,
                // so untouched surfaces do not count.
                case TaskTargetType.ChangePaintType:
                    foreach (TaskPaintData fur in cacheDic.Values)
                    {
                        foreach(int id in fur.paintIds)
                        {
                            if(itemDic[id].ItemType.Equals(data.config.GoalItemType))
                            {
                                if(data.config.GoalItemType.Equals(ItemType.BrushWall) && !id.Equals(DefItemId.defPaintWall))
                                {
                                    data.val++;
                                }
                                if (data.config.GoalItemType.Equals(ItemType.BrushGround) && !id.Equals(DefItemId.defPaintFloor))
                                {
                                    data.val++;
                                }
                            }
                        }
                    }
                    data.over = data.val >= data.config.Count;
                    break;
                case TaskTargetType.FulllyPaintType:
                    JudgeAllPaint(data);
                    break;
            }
        }

        /// <summary>
        /// The first GoalItemID's item type is the pattern, and matching is by substring. Any paint
        /// of that kind that is not in GoalItemID fails the goal. For example, goals {A, B} with a
        /// wall painted C of the same type fail. An empty GoalItemID throws.
        /// </summary>
        public void JudgeAllPaint(TaskTargetBaseData data)
        {
            data.over = true;
            string str = itemDic[data.config.GoalItemID[0]].ItemType;
            foreach (TaskPaintData fur in paintDataDic.Values)
            {
                foreach (int paintId in fur.paintIds)
                {
                    if (itemDic[paintId].ItemType.Contains(str))
                    {
                        if (data.config.GoalItemID.FindIndex((int a) => { return a.Equals(paintId); }) < 0)
                        {
                            data.over = false;
                        }
                    }
                }
                if (!data.over)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// 进度表单赋值
        /// </summary>
        public void SetTaskTargetData(TaskTargetData data, House house)
        {
            // Reuses a goal already computed by IsRenovationOver. Otherwise it computes one now
            // without caching it.
            TaskTargetBaseData taskBase = taskBaseDataList.Find((TaskTargetBaseData a) => { return a.config.TypeId.Equals(data.config.TypeId); });
            if (taskBase == null)
            {
                TaskTargetBaseData base_data = new TaskTargetBaseData();
                base_data.config = data.config;
                CompTaskData(base_data, house);
                taskBase = base_data;
            }
            data.val = taskBase.val;
            data.over = taskBase.over;
        }

        /// <summary>
        /// Paint ids for each surface, keyed by furniture eId. It is filled by SetPaintData and
        /// read by JudgeAllPaint.
        /// </summary>
        Dictionary<int, TaskPaintData> paintDataDic = new Dictionary<int, TaskPaintData>();
        //重新设置粉刷Map
        public Dictionary<int, TaskPaintData> SetPaintData(int roomId, Room room, bool reset)
        {
            // With reset false, the last built map is returned unchanged and the room arguments
            // are ignored.
            if (!reset)
            {
                return paintDataDic;
            }
            paintDataDic.Clear();
            RoomData roomData = MonoSingleton<BuildModel>.Instance.GetRoomData(roomId);
            // Paint data saved for the room takes priority. Otherwise paint is read from the live
            // room objects. A duplicate eId makes Dictionary.Add throw, and paint info that is not
            // numeric makes int.Parse throw.
            if (roomData.paintDataList.Count > 0)
            {
                foreach (PaintData data in roomData.paintDataList)
                {
                    TaskPaintData fmap = new TaskPaintData();
                    fmap.eid = data.eId;
                    fmap.typeId = data.typeId;
                    fmap.paintIds = data.ToPaintDataList();
                    paintDataDic.Add(data.eId, fmap);
                }
            }
            else
            {
                // Each floor piece gives one paint id, read from its first child.
                foreach (Furniture fur in room.furnitureFloorList)
                {
                    TaskPaintData fmap = new TaskPaintData();
                    fmap.eid = fur.eId;
                    fmap.typeId = fur.typeId;
                    fmap.paintIds = new List<int>() { int.Parse(room.GetPaintInfo(fur.transform.GetChild(0))) };
                    paintDataDic.Add(fmap.eid, fmap);
                }
                foreach (Furniture fur in room.furnitureWallList)
                {
                    TaskPaintData fmap = new TaskPaintData();
                    fmap.eid = fur.eId;
                    fmap.typeId = fur.typeId;
                    switch ((FurnitureType)fur.typeId)
                    {
                        case FurnitureType.FixWall:
                            Transform fixWall = fur.transform.Find("CanPaint");
                            if (fixWall == null)
                            {
                                // A fixed wall without a "CanPaint" child is skipped, and the
                                // continue moves on to the next wall furniture.
                                continue;
                            }
                            fmap.paintIds = new List<int>() { int.Parse(room.GetPaintInfo(fixWall)) };
                            paintDataDic.Add(fmap.eid, fmap);
                            break;
                        case FurnitureType.Wall:
                        case FurnitureType.WallPos:
                            // Wall pieces give two paint ids, read from child 0 and child 1.
                            Transform top = fur.transform.GetChild(0);
                            Transform bottom = fur.transform.GetChild(1);
                            fmap.paintIds = new List<int>() { int.Parse(room.GetPaintInfo(top)), int.Parse(room.GetPaintInfo(bottom)) };
                            paintDataDic.Add(fmap.eid, fmap);
                            break;
                    }
                }

            }
            return paintDataDic;
        }

        /// <summary>
        /// 检测开发任务接取时的进度
        /// </summary>
        void CheckDevelopTask()
        {
            // Finished tasks are skipped. The rest are compared against the server's building and
            // service data when the list loads.
            foreach (TaskData data in developTaskList)
            {
                if (data.over)
                {
                    continue;
                }
                TaskListConfig config = taskDic[data.typeId];
                List<BusinessBuildingData> bizDatas = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerBuildDatas();
                List<ApartmentData> storesDatas = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerApartmentDatas();
                switch ((DevelopTaskType)config.TaskTarget)
                {
                    // Satisfied once a business building or apartment with the TaskObject id
                    // exists, regardless of TaskTargetData.
                    case DevelopTaskType.countOfIdBuilding:
                        BusinessBuildingData biz = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerBuildData(config.TaskObject);
                        ApartmentData store = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerApartmentData(config.TaskObject);
                        if (biz != null || store != null)
                        {
                            data.over = true;
                        }
                        break;
                    // Business targets compare the number of business buildings. Sport and Shop
                    // targets count apartments whose base config Type matches, so two shops
                    // against a target of 2 finish the task.
                    case DevelopTaskType.typeOfBuilding:
                        if (config.TaskObject == (int)BuildingType.Business)
                        {
                            if (bizDatas.Count >= config.TaskTargetData)
                            {
                                data.over = true;
                            }
                        }
                        else if (config.TaskObject == (int)BuildingType.Sport || config.TaskObject == (int)BuildingType.Shop)
                        {
                            int count = 0;
                            foreach (ApartmentData bData in storesDatas)
                            {
                                if (buildingDic[bData.buildingId].Type == config.TaskObject)
                                {
                                    count++;
                                }
                                if (count >= config.TaskTargetData)
                                {
                                    data.over = true;
                                }
                            }
                        }
                        break;
                    // Writes the current level into local progress without sending it, and
                    // finishes at or above target. Apartments are checked only when no business
                    // building matches.
                    case DevelopTaskType.targetLvByIdBuilding:
                        BusinessBuildingData biz2 = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerBuildData(config.TaskObject);
                        if (biz2 != null)
                        {
                            BuildingUpgradeConfig bConfig = buildingLvDic[biz2.lvId];
                            data.progress = Encoding.Default.GetBytes(bConfig.Level.ToString());
                            if (bConfig.Level >= config.TaskTargetData)
                            {
                                data.over = true;
                            }
                        }
                        else
                        {
                            ApartmentData store2 = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerApartmentData(config.TaskObject);
                            if (store2 != null)
                            {
                                BuildingUpgradeConfig sConfig = buildingLvDic[store2.lvId];
                                data.progress = Encoding.Default.GetBytes(sConfig.Level.ToString());
                                if (sConfig.Level >= config.TaskTargetData)
                                {
                                    data.over = true;
                                }
                            }
                        }
                        break;
                    // Finished when the service's proficiency level reaches the target.
                    case DevelopTaskType.proficientByIdService:
                        ServiceData sData = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerServiceData(config.TaskObject);
                        if (sData != null)
                        {
                            BuildingServiceLevelUpConfig proConfig = serviceLvDic[sData.lvId];
                            if (proConfig.Level >= config.TaskTargetData)
                            {
                                data.over = true;
                            }
                        }
                        break;
                    // Finished as soon as the service exists.
                    case DevelopTaskType.UnLockIdService:
                        if (MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerServiceData(config.TaskObject) != null)
                        {
                            data.over = true;
                        }
                        break;
                }
                // Each task that just finished raises TaskOverSignal, and that leads to a
                // completion request.
                if (data.over)
                {
                    TaskSignal.TaskOverSignal.Dispatch(data.id);
                }
            }
        }

        void CheckExhibitionTask()
        {
            foreach (TaskData data in exTaskList)
            {
                if (data.over)
                {
                    continue;
                }
                TaskListConfig config = taskDic[data.typeId];
                // Only the store-unlock target is checked automatically here. Other exhibition
                // targets finish through progress replies.
                if (config.TaskTarget == (int)ExhibitionTaskType.unLocakIdStore)
                {
                    BusinessBuildingData biz2 = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerBuildData(config.TaskObject);
                    ApartmentData store2 = MonoEngine.MonoSingleton<BattleModel>.Instance.GetServerApartmentData(config.TaskObject);
                    if (biz2 != null || store2 != null)
                    {
                        data.over = true;
                    }
                }
                if (data.over)
                {
                    TaskSignal.TaskOverSignal.Dispatch(data.id);
                }
            }
        }

        /// <summary>
        /// Last value sent with TaskRedPointSignal. It is false until RedPointTip first runs.
        /// </summary>
        bool redPointTip;
        void RedPointTip()
        {
            // True whenever taskList has any entry. The loop below updates finished flags but does
            // not change this value.
            redPointTip = taskList.Count > 0;
            foreach (TaskData data in taskList)
            {
                TaskListConfig config = taskDic[data.typeId];
                switch ((TaskType)config.TaskType)
                {
                    case TaskType.Principal:
                        // Principal tasks are finished on "-1", or, when an expansion config
                        // exists, when the parsed progress reaches its Count.
                        string progress = Encoding.Default.GetString(data.progress);
                        bool haveJudge = false;
                        if (config.MainTaskExpandId != 0)
                        {
                            int progressVal = -99;
                            // int.TryParse writes 0 when parsing fails, so the -99 start value
                            // never survives and empty progress compares as 0.
                            int.TryParse(progress, out progressVal);

                            TaskMainConfig judgeConfig = ConfigManager.Instance.Get<TaskMainConfig>(config.MainTaskExpandId);
                            haveJudge = (progressVal >= judgeConfig.Count);
                        }
                        bool canTip = progress.Equals("-1") || haveJudge;
                        data.over = canTip;
                        break;
                    case TaskType.Questions:
                        // A question task counts as finished as soon as any answer is stored.
                        bool ifAd = string.IsNullOrEmpty(Encoding.Default.GetString(data.progress));
                        data.over = !ifAd;
                        break;
                    default:
                        string str = Encoding.Default.GetString(data.progress);
                        int value = -99;
                        int.TryParse(str, out value);
                        // Other tasks are finished on "-1", or when the target is not -1 and the
                        // value reaches it. With a target of 0, empty progress parses to 0 and
                        // counts as finished.
                        bool canTip2 = str.Equals("-1") || (config.TaskTargetData != -1 && value >= config.TaskTargetData);
                        data.over = canTip2;
                        break;
                }
            }
            TaskSignal.TaskRedPointSignal.Dispatch(redPointTip);
        }
        /// <summary>
        /// Returns the flag computed by the last RedPointTip call without recomputing it.
        /// </summary>
        public bool SetRedPointTip()
        {
            return redPointTip;
        }
    }
}
