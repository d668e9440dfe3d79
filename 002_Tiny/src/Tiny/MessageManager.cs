/*
 * The phone's messages: one conversation per writer (WritersConfig), started at the writer's head
 * lines of MessageConfig (rows of its SenderType that no row names in NextMessage), kept per player
 * in PlayerPrefs. Notices and tenant lines come once each, a joke comes when the story pause set by
 * RestStoryMessageTime has passed, and the quiz (writer 1109999) is opened by MillionaireMessage.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using Tiny.Config;
using Tiny.Gamelogic;
using Tiny.UIFrame;
using Tiny.Utility;
using UnityEngine;

namespace Tiny
{
    public class MessageManager : MonoSingleton<MessageManager>
    {
        /// <summary>
        /// 所有对话
        /// </summary>
        public List<MessageInfo> messageInfoList = new List<MessageInfo>();

        /// <summary>
        /// 已读状态变化
        /// </summary>
        public Signal onMessageReadSignal = new Signal();

        /// <summary>
        /// 百万答题结束 参数:结束消息ID
        /// </summary>
        public Signal<int> onMillionaireEndSignal = new Signal<int>();

        /// <summary>
        /// 答题的写信人
        /// </summary>
        private const int millionaireWriterId = 1109999;

        /// <summary>
        /// 段子间隔(秒)
        /// </summary>
        private const float storyMessageCD = 300f;

        /// <summary>
        /// Time.time at or after which a joke may be sent; float.MaxValue means none is due until
        /// RestStoryMessageTime is called, and sending a joke sets it back to float.MaxValue.
        /// </summary>
        private float nextStoryTime = float.MaxValue;
        /// <summary>
        /// Stays false until LoadData has run, so the per-second check never starts conversations,
        /// or saves over the stored ones, before the player's data is in.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Ids of head messages already sent, saved under HeadKey; a head in it is skipped by
        /// CheckNewMessage even after its conversation is deleted.
        /// </summary>
        private List<int> sendHeadList = new List<int>();
        /// <summary>
        /// Built on the first GetHeads call and reused after that, so later config changes are not
        /// seen.
        /// </summary>
        private Dictionary<int, List<MessageConfig>> headDic;

        protected override void Awake()
        {
            base.Awake();
            Singleton<SignalManager>.Instance.loginServerEnd.AddListener(OnLoginServerEnd);
        }

        private void OnDestroy()
        {
            // Removes the listener added in Awake so the signal no longer calls into a destroyed
            // object.
            Singleton<SignalManager>.Instance.loginServerEnd.RemoveListener(OnLoginServerEnd);
        }

        private void OnLoginServerEnd()
        {
            // Loading comes first so CheckNewMessage sees the saved conversations and sent heads
            // instead of resending them; the joke pause starts counting from login.
            LoadData();
            RestStoryMessageTime();
            CheckNewMessage();
        }

        protected override void UpdatePerSecond()
        {
            base.UpdatePerSecond();
            if (isLoaded)
            {
                CheckNewMessage();
            }
        }

        public bool HasNotReadMessage()
        {
            // False when there are no conversations.
            return messageInfoList.Exists(x => !x.hasRead);
        }

        public void SaveData(MessageInfo messageInfo)
        {
            // Adds only if absent, so saving the same conversation twice keeps a single entry.
            if (!messageInfoList.Contains(messageInfo))
            {
                messageInfoList.Add(messageInfo);
            }

            Save();
            onMessageReadSignal.Dispatch();
        }

        public void RemoveChatAndSaveData(int writerId)
        {
            // Removes every conversation of the writer but leaves sendHeadList as is, so
            // CheckNewMessage may later start that writer again with an unsent head or a joke.
            messageInfoList.RemoveAll(x => x.tenantId == writerId);
            Save();
            onMessageReadSignal.Dispatch();
        }

        /// <summary>
        /// 段子看过后重新计时
        /// </summary>
        public void RestStoryMessageTime()
        {
            // For example, at Time.time 120 the next joke can go out from 420.
            nextStoryTime = Time.time + storyMessageCD;
        }

        /// <summary>
        /// 百万答题：打开答题对话
        /// </summary>
        public void MillionaireMessage()
        {
            MessageInfo messageInfo = messageInfoList.Find(x => x.tenantId == millionaireWriterId);
            // The quiz conversation is made once, starting with the lowest-id head of its writer;
            // it goes into the list without a Save here, so the next Save writes it.
            if (messageInfo == null)
            {
                List<MessageConfig> heads = GetHeads(ConfigManager.Instance.Get<WritersConfig>(millionaireWriterId).SenderType);
                messageInfo = new MessageInfo(millionaireWriterId);
                messageInfoList.Add(messageInfo);
                messageInfo.ReceiveMessage(new SingleMessageInfo(heads[0].TypeId, true));
            }

            MonoSingleton<UIManager>.Instance.Open<MessageContext>().OpenView<MessageView>().ShowChat(millionaireWriterId);
        }

        /// <summary>
        /// 看房对话：该类型租客、该消息类型中满意度不高于当前的最高一档
        /// </summary>
        public MessageConfig GetMessageConfig(int senderType, int msgType, int satisfaction)
        {
            MessageConfig result = null;
            foreach (MessageConfig config in ConfigManager.Instance.GetDatas<MessageConfig>().Values)
            {
                // Picks, among rows of this sender and message type, the highest Satisfaction not
                // above the given one: with rows at 0, 50 and 80 and satisfaction 60, the 50 row
                // wins; ties keep the first row met, and null means no row fits.
                if (config.SenderType != senderType || config.MessageType != msgType || config.Satisfaction > satisfaction)
                {
                    continue;
                }

                if (result == null || config.Satisfaction > result.Satisfaction)
                {
                    result = config;
                }
            }

            return result;
        }

        /// <summary>
        /// 给没有对话的写信人发新对话
        /// </summary>
        private void CheckNewMessage()
        {
            foreach (WritersConfig writer in ConfigManager.Instance.GetDatas<WritersConfig>().Values)
            {
                // Each writer gets at most one conversation started here; the quiz writer is left
                // to MillionaireMessage.
                if (writer.TypeId == millionaireWriterId || messageInfoList.Exists(x => x.tenantId == writer.TypeId))
                {
                    continue;
                }

                MessageConfig head = null;
                foreach (MessageConfig config in GetHeads(writer.SenderType))
                {
                    // Heads come sorted by id, so this takes the lowest unsent head that is not of
                    // MessageType 3, the type GetNextStory treats as jokes.
                    if (config.MessageType != 3 && !sendHeadList.Contains(config.TypeId))
                    {
                        head = config;
                        break;
                    }
                }

                // A joke is tried only when the writer has no such head left and the pause has run
                // out.
                if (head == null && Time.time >= nextStoryTime)
                {
                    head = GetNextStory(writer.SenderType);
                    if (head != null)
                    {
                        // Closing the pause here allows one joke per pause across all writers,
                        // even within this same loop.
                        nextStoryTime = float.MaxValue;
                    }
                }

                if (head == null)
                {
                    continue;
                }

                Debug.Log("[MessageManager] 新消息 writer = " + writer.TypeId + " messageId = " + head.TypeId);
                // The head is recorded and the data saved for each new conversation, so a restart
                // does not send it again.
                sendHeadList.Add(head.TypeId);
                MessageInfo messageInfo = new MessageInfo(writer.TypeId);
                messageInfoList.Add(messageInfo);
                messageInfo.ReceiveMessage(new SingleMessageInfo(head.TypeId, true));
                Save();
                onMessageReadSignal.Dispatch();
            }
        }

        /// <summary>
        /// 下一个段子，全部发过后从头再来
        /// </summary>
        private MessageConfig GetNextStory(int senderType)
        {
            List<MessageConfig> stories = GetHeads(senderType).FindAll(x => x.MessageType == 3);
            if (stories.Count == 0)
            {
                return null;
            }

            // When every joke has been sent, their ids are dropped from sendHeadList and the first
            // one is reused: with jokes 10 and 11 both sent, 10 is returned and CheckNewMessage
            // records it again.
            MessageConfig story = stories.Find(x => !sendHeadList.Contains(x.TypeId));
            if (story == null)
            {
                sendHeadList.RemoveAll(id => stories.Exists(x => x.TypeId == id));
                story = stories[0];
            }

            return story;
        }

        /// <summary>
        /// 该写信人的对话开头(不被任何消息的NextMessage指向)，按ID排序
        /// </summary>
        private List<MessageConfig> GetHeads(int senderType)
        {
            if (headDic == null)
            {
                headDic = new Dictionary<int, List<MessageConfig>>();
                Dictionary<int, MessageConfig> configDic = ConfigManager.Instance.GetDatas<MessageConfig>();
                HashSet<int> nextSet = new HashSet<int>();
                foreach (MessageConfig config in configDic.Values)
                {
                    if (config.NextMessage != null)
                    {
                        nextSet.UnionWith(config.NextMessage);
                    }
                }

                foreach (MessageConfig config in configDic.Values)
                {
                    // A head is any row that no row names in NextMessage; rows of MessageType 7 or
                    // 8 never count as heads.
                    if (nextSet.Contains(config.TypeId) || config.MessageType == 7 || config.MessageType == 8)
                    {
                        continue;
                    }

                    if (!headDic.ContainsKey(config.SenderType))
                    {
                        headDic.Add(config.SenderType, new List<MessageConfig>());
                    }

                    headDic[config.SenderType].Add(config);
                }

                foreach (List<MessageConfig> list in headDic.Values)
                {
                    // Sorting by TypeId is what makes the first match in CheckNewMessage and
                    // heads[0] in MillionaireMessage the lowest id.
                    list.Sort((a, b) => a.TypeId.CompareTo(b.TypeId));
                }
            }

            List<MessageConfig> heads;
            if (!headDic.TryGetValue(senderType, out heads))
            {
                // A sender type with no heads gets a new empty list, which is not cached.
                heads = new List<MessageConfig>();
            }

            return heads;
        }

        private string DataKey
        {
            // Keys carry the player id, so each account on the device has its own saved messages.
            get { return "MessageData_" + Singleton<GameData>.Instance.PlayerId; }
        }

        private string HeadKey
        {
            get { return "MessageHead_" + Singleton<GameData>.Instance.PlayerId; }
        }

        private void LoadData()
        {
            // Both lists are cleared first, so a second login does not mix in the previous
            // player's data.
            messageInfoList.Clear();
            sendHeadList.Clear();
            if (PlayerPrefs.HasKey(DataKey))
            {
                messageInfoList.AddRange(JsonConvert.DeserializeObject<List<MessageInfo>>(PlayerPrefs.GetString(DataKey)));
            }

            if (PlayerPrefs.HasKey(HeadKey))
            {
                sendHeadList.AddRange(JsonConvert.DeserializeObject<List<int>>(PlayerPrefs.GetString(HeadKey)));
            }

            isLoaded = true;
        }

        private void Save()
        {
            // Both lists are written together, keeping the conversations and the sent heads in
            // step.
            PlayerPrefs.SetString(DataKey, JsonConvert.SerializeObject(messageInfoList));
            PlayerPrefs.SetString(HeadKey, JsonConvert.SerializeObject(sendHeadList));
            PlayerPrefs.Save();
        }
    }
}
