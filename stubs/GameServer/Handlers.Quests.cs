// Stands in for the game's server: quests (tasks) and activities.
using System;
using System.Collections.Generic;
using System.Text;
using ProtoVO;
using Tiny.Config;

namespace GameServer
{
    internal sealed partial class Handlers
    {
        private void RegisterQuests()
        {
            On<C2SQuestList>(Game.QUEST_LIST, OnQuestList);
            On<C2SQuestUpdate>(Game.QUEST_UPDATE, OnQuestUpdate);
            On<C2SQuestComplete>(Game.QUEST_COMPLETE_ACTION, OnQuestComplete);
            On<C2SQuestRefresh>(Game.QUEST_REFRESH_ACTION, OnQuestRefresh);
            On<C2SFinishActivity>(Game.ACTIVITY_FINISH_EVENT, OnFinishActivity);
            On<C2SEnterActivity>(Game.C2S_enterActivityIndex, OnEnterActivity);
            On<C2SQuestRefreshAnswer>(Game.C2S_questRefreshAnswerIndex, OnQuestRefreshAnswer);
        }

        /// <summary>
        /// Tasks given from the start: the first principal task, the daily tasks, and one of each other task row
        /// except develop, exhibition and quiz tasks (those come with their node, pavilion, quiz).
        /// </summary>
        private void InitQuests(Player p)
        {
            foreach (TaskListConfig cfg in m_tables.Rows<TaskListConfig>())
            {
                if (cfg.TaskType != TaskDevelop && cfg.TaskType != TaskExhibition &&
                    cfg.TaskType != TaskQuestions && cfg.TaskType != TaskPrincipal && cfg.TaskType != TaskDaily)
                {
                    AddQuest(p, cfg.TypeId);
                }
            }
            DealDaily(p);
            NextPrincipal(p);
            p.RefreshDay = StallDay(Now);
            UpdateActivities(p);
        }

        /// <summary>
        /// The player holds all daily rows but one, the lowest TypeIds not done, so that a refresh has a daily task to swap in.
        /// </summary>
        private void DealDaily(Player p)
        {
            List<TaskListConfig> daily = m_tables.Rows<TaskListConfig>().FindAll(c => c.TaskType == TaskDaily);
            int held = daily.FindAll(c => Holds(p, c.TypeId)).Count;
            foreach (TaskListConfig cfg in daily)
            {
                if (held < daily.Count - 1 && !Holds(p, cfg.TypeId) && !p.DoneTasks.Contains(cfg.TypeId))
                {
                    AddQuest(p, cfg.TypeId);
                    held++;
                }
            }
        }

        private static bool Holds(Player p, int taskConfigId)
        {
            foreach (QuestData q in p.Quests.Values)
            {
                if (q.typeId == taskConfigId)
                {
                    return true;
                }
            }
            return false;
        }

        private QuestData AddQuest(Player p, int taskConfigId)
        {
            foreach (QuestData q in p.Quests.Values)
            {
                if (q.typeId == taskConfigId)
                {
                    return q;
                }
            }
            QuestData quest = new QuestData { questId = p.NextQuestId++, typeId = taskConfigId, data = new byte[0], timestamp = Now };
            p.Quests[quest.questId] = quest;
            return quest;
        }

        /// <summary>
        /// The principal task with the lowest TypeId not done yet, unless one is running.
        /// </summary>
        private void NextPrincipal(Player p)
        {
            foreach (QuestData q in p.Quests.Values)
            {
                TaskListConfig c = m_tables.Get<TaskListConfig>(q.typeId);
                if (c != null && c.TaskType == TaskPrincipal)
                {
                    return;
                }
            }
            TaskListConfig next = null;
            foreach (TaskListConfig cfg in m_tables.Rows<TaskListConfig>())
            {
                if (cfg.TaskType == TaskPrincipal && !p.DoneTasks.Contains(cfg.TypeId) && (next == null || cfg.TypeId < next.TypeId))
                {
                    next = cfg;
                }
            }
            if (next != null)
            {
                AddQuest(p, next.TypeId);
            }
        }

        /// <summary>
        /// On a new day the refresh count starts over and done daily tasks are dealt again.
        /// </summary>
        private void NewDay(Player p)
        {
            int day = StallDay(Now);
            if (p.RefreshDay == day)
            {
                return;
            }
            p.RefreshDay = day;
            p.RefreshNum = 0;
            foreach (TaskListConfig cfg in m_tables.Rows<TaskListConfig>())
            {
                if (cfg.TaskType == TaskDaily)
                {
                    p.DoneTasks.Remove(cfg.TypeId);
                }
            }
            DealDaily(p);
        }

        private void OnQuestList(Request req, C2SQuestList msg)
        {
            Player p = req.Player;
            NewDay(p);
            if (!p.ActivitiesSent)
            {
                p.ActivitiesSent = true;
                req.Push(Game.S2c_activityIndex, Activities(p));
            }
            req.Reply(Game.QUEST_LIST, QuestList(p));
        }

        private static S2CQuestList QuestList(Player p)
        {
            S2CQuestList list = new S2CQuestList { refreshNum = p.RefreshNum };
            list.questList.AddRange(p.Quests.Values);
            return list;
        }

        private void OnQuestUpdate(Request req, C2SQuestUpdate msg)
        {
            QuestData quest;
            S2CQuestUpdate reply = new S2CQuestUpdate();
            if (!req.Player.Quests.TryGetValue(msg.questId, out quest))
            {
                reply.resultData = Fail(1);
            }
            else
            {
                quest.data = msg.data ?? new byte[0];
                reply.resultData = Ok();
            }
            req.Reply(Game.QUEST_UPDATE, reply);
        }

        private static int Progress(QuestData quest)
        {
            int n;
            int.TryParse(Encoding.UTF8.GetString(quest.data ?? new byte[0]), out n);
            return n;
        }

        /// <summary>
        /// A quiz answer's coins: rental × CoinReward / 1000 + CoinValue, or without a rental
        /// CoinReward × ExpConfig(level).RewardPer + CoinValue with the ANSWER card buffs.
        /// </summary>
        private int QuizCoins(Player p, int rental, int coinReward, int coinValue)
        {
            if (rental > 0)
            {
                return rental * coinReward / 1000 + coinValue;
            }
            ExpConfig exp = ExpRow(p.Level);
            return WithBuff(p, coinReward * (exp != null ? exp.RewardPer : 1) + coinValue, (int)Tiny.Gamelogic.BuffTarget.ANSWER, BuffCoinAddition, -1);
        }

        /// <summary>
        /// Claims a task (a daily, develop or exhibition task once its uploaded progress reached
        /// TaskTargetData, an exhibition task marked -1, or a building task once built): ItemReward "id_n|id_n", coins
        /// (rental × CoinReward / 1000 + CoinValue), a quiz answer's TaskQuestConfig coins; a watched
        /// ad multiplies by its Reward. The task leaves the list; develop and exhibition tasks
        /// move their node or pavilion on, a principal task brings the next. The quest list is pushed after the reply.
        /// </summary>
        private void OnQuestComplete(Request req, C2SQuestComplete msg)
        {
            Player p = req.Player;
            QuestData quest;
            TaskListConfig cfg = null;
            S2CQuestComplete reply = new S2CQuestComplete();
            bool ok = p.Quests.TryGetValue(msg.questId, out quest);
            if (ok)
            {
                cfg = m_tables.Get<TaskListConfig>(quest.typeId);
                //counted tasks (daily, develop, exhibition) need their uploaded progress, but a task to
                //unlock a building is judged from the player's buildings, as the client does; the
                //client judges the others from the houses
                bool counted = cfg != null && (cfg.TaskType == TaskDaily || cfg.TaskType == TaskDevelop || cfg.TaskType == TaskExhibition);
                ok = cfg != null && (!counted || cfg.TaskTargetData <= 0 || Progress(quest) >= cfg.TaskTargetData ||
                                     (cfg.TaskType == TaskExhibition && Progress(quest) == -1) || BuildingTaskDone(p, cfg));
            }
            if (!ok)
            {
                reply.resultData = Fail(1);
                req.Reply(Game.QUEST_COMPLETE_ACTION, reply);
                return;
            }
            List<ShowItemInfo> items = ToShowItems(Tables.Pairs(cfg.ItemReward, '|'));
            int coins = 0;
            if (cfg.CoinReward != -1)
            {
                coins += cfg.TaskType == TaskQuestions ? 0 : msg.rental * cfg.CoinReward / 1000 + cfg.CoinValue;
            }
            TaskQuestConfig answer = msg.answerId != 0 ? m_tables.Get<TaskQuestConfig>(msg.answerId) : null;
            if (answer != null)
            {
                coins += QuizCoins(p, msg.rental, answer.CoinReward, answer.CoinValue);
            }
            if (coins > 0)
            {
                items.Add(new ShowItemInfo { itemConfigId = Ids.Coin, count = coins });
            }
            if (msg.adTypeId > 0 && WatchedAd(p, msg.adTypeId))
            {
                int times = Math.Max(1, AdRewardInt(msg.adTypeId, 1));
                foreach (ShowItemInfo item in items)
                {
                    item.count *= times;
                }
            }
            Give(p, items);
            p.Quests.Remove(msg.questId);
            p.DoneTasks.Add(cfg.TypeId);
            if (cfg.TaskType == TaskDevelop)
            {
                DevelopTaskDone(p, cfg.TypeId);
            }
            else if (cfg.TaskType == TaskExhibition)
            {
                PavilionTaskDone(p, cfg.TypeId);
            }
            else if (cfg.TaskType == TaskPrincipal)
            {
                NextPrincipal(p);
            }
            reply.resultData = Ok();
            reply.showItems.AddRange(Merged(items));
            req.Reply(Game.QUEST_COMPLETE_ACTION, reply);
            req.Push(Game.QUEST_LIST, QuestList(p));
        }

        /// <summary>
        /// A task to unlock a building (exhibition TaskTarget 1, develop TaskTarget 2) is done once
        /// the player has its TaskObject among its buildings or apartments.
        /// </summary>
        private static bool BuildingTaskDone(Player p, TaskListConfig cfg)
        {
            bool unlockTask = (cfg.TaskType == TaskExhibition && cfg.TaskTarget == (int)Tiny.Gamelogic.ExhibitionTaskType.unLocakIdStore) ||
                              (cfg.TaskType == TaskDevelop && cfg.TaskTarget == (int)Tiny.Gamelogic.DevelopTaskType.countOfIdBuilding);
            return unlockTask && (p.Buildings.ContainsKey(cfg.TaskObject) || p.Apartments.ContainsKey(cfg.TaskObject));
        }

        /// <summary>
        /// Swaps a refreshable task for another task of its type not held or done, at most
        /// player_taskRefreshLimit times a day.
        /// </summary>
        private void OnQuestRefresh(Request req, C2SQuestRefresh msg)
        {
            Player p = req.Player;
            NewDay(p);
            QuestData quest;
            TaskListConfig cfg = null;
            S2CQuestRefresh reply = new S2CQuestRefresh();
            TaskListConfig other = null;
            if (p.Quests.TryGetValue(msg.questId, out quest))
            {
                cfg = m_tables.Get<TaskListConfig>(quest.typeId);
            }
            if (cfg != null && cfg.IfRefresh && p.RefreshNum < InitInt("player_taskRefreshLimit", 0))
            {
                List<TaskListConfig> choices = new List<TaskListConfig>();
                foreach (TaskListConfig c in m_tables.Rows<TaskListConfig>())
                {
                    if (c.TaskType == cfg.TaskType && !Holds(p, c.TypeId) && !p.DoneTasks.Contains(c.TypeId))
                    {
                        choices.Add(c);
                    }
                }
                if (choices.Count > 0)
                {
                    other = choices[p.Random.Next(choices.Count)];
                }
            }
            if (other == null)
            {
                reply.resultData = Fail(1);
                req.Reply(Game.QUEST_REFRESH_ACTION, reply);
                return;
            }
            p.Quests.Remove(msg.questId);
            p.RefreshNum++;
            reply.resultData = Ok();
            reply.quest = AddQuest(p, other.TypeId);
            req.Reply(Game.QUEST_REFRESH_ACTION, reply);
        }

        #region activities

        /// <summary>
        /// Activities the player may join: ActivityConfig rows within its level (and the develop point
        /// UnlockDevelopPoint and stage UnlockDevelopStage when set); newly available ones are pushed.
        /// </summary>
        private void UpdateActivities(Player p)
        {
            bool added = false;
            foreach (ActivityConfig cfg in m_tables.Rows<ActivityConfig>())
            {
                DevelopData d;
                bool open = p.Level >= cfg.UnlockLevel &&
                            (cfg.UnlockDevelopPoint == 0 || (p.Develops.TryGetValue(cfg.UnlockDevelopPoint, out d) && d.state == 4)) &&
                            (cfg.UnlockDevelopStage == 0 || p.DevelopStages.Contains(cfg.UnlockDevelopStage));
                if (open && !p.Activities.ContainsKey(cfg.TypeId))
                {
                    p.Activities[cfg.TypeId] = 0;
                    added = true;
                }
            }
            if (added && p.ActivitiesSent)
            {
                S2CActivitys list = Activities(p);
                p.PendingPushes.Add(r => r.Push(Game.S2c_activityIndex, list));
            }
        }

        private static S2CActivitys Activities(Player p)
        {
            S2CActivitys list = new S2CActivitys();
            foreach (KeyValuePair<int, int> pair in p.Activities)
            {
                list.activityInfos.Add(new ActivityInfo { activityConfId = pair.Key, startTime = pair.Value });
            }
            return list;
        }

        private void OnEnterActivity(Request req, C2SEnterActivity msg)
        {
            Player p = req.Player;
            if (!p.Activities.ContainsKey(msg.activityConfId))
            {
                Console.WriteLine("[GameServer] activity " + msg.activityConfId + " not open");
                return;
            }
            if (p.Activities[msg.activityConfId] == 0)
            {
                p.Activities[msg.activityConfId] = Now;
                //the client takes a known activity's start time from the activity list only
                S2CActivitys started = new S2CActivitys();
                started.activityInfos.Add(new ActivityInfo { activityConfId = msg.activityConfId, startTime = p.Activities[msg.activityConfId] });
                req.Push(Game.S2c_activityIndex, started);
            }
            req.Session.Send((int)Game.S2c_enterActivityIndex, req.SeqNo, 0, new S2CEnterActivity { activityConfId = msg.activityConfId });
        }

        /// <summary>
        /// The quiz activity's task: a quiz (Questions) task row, stamped with the activity's start.
        /// </summary>
        private void OnQuestRefreshAnswer(Request req, C2SQuestRefreshAnswer msg)
        {
            Player p = req.Player;
            S2CQuestRefreshAnswer reply = new S2CQuestRefreshAnswer();
            QuestData quest = null;
            foreach (QuestData q in p.Quests.Values)
            {
                TaskListConfig c = m_tables.Get<TaskListConfig>(q.typeId);
                if (c != null && c.TaskType == TaskQuestions)
                {
                    quest = q;
                }
            }
            if (quest == null)
            {
                List<TaskListConfig> quizzes = m_tables.Rows<TaskListConfig>().FindAll(x => x.TaskType == TaskQuestions);
                if (quizzes.Count > 0)
                {
                    quest = AddQuest(p, quizzes[p.Random.Next(quizzes.Count)].TypeId);
                }
            }
            if (quest == null)
            {
                reply.resultData = Fail(1);
            }
            else
            {
                int start;
                if (p.Activities.TryGetValue(QuizActivityId, out start) && start != 0)
                {
                    quest.timestamp = start;
                }
                reply.resultData = Ok();
                reply.quest = quest;
            }
            req.Session.Send((int)Game.S2c_questRefreshAnswerIndex, req.SeqNo, 0, reply);
        }

        private void OnFinishActivity(Request req, C2SFinishActivity msg)
        {
            Player p = req.Player;
            if (p.Activities.ContainsKey(msg.activityConfId))
            {
                p.Activities[msg.activityConfId] = 0;
            }
            req.Reply(Game.ACTIVITY_FINISH_EVENT, new S2CFinishActivity { activityConfId = msg.activityConfId });
        }

        #endregion
    }
}
