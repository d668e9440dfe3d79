/*
 * Drives the chat screen for one conversation. Show rebuilds the bubbles from a MessageInfo's
 * stored messages. It then either offers player options or lets the tenant keep talking. A player
 * choice goes through OnClickOption, or for ad options through AdManager and OnAdComplete; either
 * path adds a player bubble, records it in messageInfo and calls AddTenantReply, which walks the
 * config's NextMessage chain. Tenant bubbles carry a callback for ChatUI that either continues the
 * chain or calls AddOption. chatStack and optionList own the spawned GameObjects. OnInjectComplete
 * must run before anything else, and OnDestroy undoes its subscriptions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tiny.UIFrame;
using Tiny.Config;
using Tiny.Asset;
using DG.Tweening;
using System.Linq;
using Tiny.Utility;
using System;

namespace Tiny.Gamelogic
{
    /// <summary>
    /// fistShow (declared below) is set true at the start of Show and reset at the end of Show's
    /// normal path, so it reads true while the history is being rebuilt.
    /// </summary>
    [System.Serializable]
    public class ChatView : InjectInterface
    {
        //信息show
        public bool fistShow = false;
        public MessageInfo messageInfo;
        /// <summary>
        /// Maps the single ad request adData to the option that triggered it. OnClickOption stores
        /// or overwrites the entry before showing the ad, so only the most recent ad option is
        /// remembered.
        /// </summary>
        private Dictionary<AdData, OptionUI> adDataDic = new Dictionary<AdData, OptionUI>();

        public GameObject obj { get; set; }

        [Tiny.UIFrame.UIPath("Name")]
        public Text name;
        [Tiny.UIFrame.UIPath("Screen/CloseBtn")]
        public PointerClickListener closeBtn;
        [Tiny.UIFrame.UIPath("Screen")]
        public RectTransform screenRoot;
        [Tiny.UIFrame.UIPath("Screen/ChatView")]
        public ScrollRect chatScroll;
        [Tiny.UIFrame.UIPath("Screen/ChatView/Viewport/Content")]
        public RectTransform chatContent;
        [Tiny.UIFrame.UIPath("Screen/ChatView/Viewport/Content/ChatList")]
        public RectTransform chatRoot;
        [Tiny.UIFrame.UIPath("Screen/ChatView/Viewport/Content/ChatList/ChatL")]
        public GameObject chatLCache;
        [Tiny.UIFrame.UIPath("Screen/ChatView/Viewport/Content/ChatList/ChatR")]
        public GameObject chatRCache;
        [Tiny.UIFrame.UIPath("Screen/OptionView")]
        public Transform optionRoot;
        [Tiny.UIFrame.UIPath("Screen/OptionView/Option")]
        public GameObject OptionCache;
        [Tiny.UIFrame.UIPath("RefreshTime")]
        public Text refreshTime;

        /// <summary>
        /// Resolved through UIManager on every access; OnClickClose uses it to swap this chat panel
        /// back to the message list.
        /// </summary>
        MessageView messageView { get { return MonoSingleton<UIManager>.Instance.Get<MessageContext>().GetView<MessageView>(); } }

        /// <summary>
        /// Bubbles with the newest on top; RemoveChat pops from here and ClearChat drains it.
        /// </summary>
        public Stack<ChatUI> chatStack = new Stack<ChatUI>();
        public List<OptionUI> optionList = new List<OptionUI>();
        MessgeUI curMessage;

        /// <summary>
        /// Created once in OnInjectComplete and reused for every ad option in this view.
        /// </summary>
        AdData adData;

        public void OnInjectComplete(List<object> components)
        {
            // Hide the templates; each bubble and option is an activated clone of one of them.
            chatLCache.SetActive(false);
            chatRCache.SetActive(false);
            OptionCache.SetActive(false);

            closeBtn.onClick += OnClickClose;
            // This callback fires for every ad close; OnAdComplete filters by view visibility and
            // by adData.
            MonoSingleton<AdManager>.Instance.adCloseCallback += OnAdComplete;

            adData = MonoSingleton<AdManager>.Instance.CreateAdData(11001);

            // Extra height for screens taller than 16:9, scaled to a 720-unit width. A 1080x2340
            // screen gives (2.1667 - 1.7778) * 720 ≈ 280, so the panel becomes about 1310 high. An
            // exactly 16:9 screen keeps 1030, and a wider one shrinks it.
            float size = (((float)Screen.height / (float)Screen.width) - 1.7777778f) * 720f;

            screenRoot.sizeDelta = new Vector2(screenRoot.sizeDelta.x, 1030.0f + size);

            ActivitySignal.QuestActTimeSignal.AddListener(UpdateTime);
        }

        //关闭
        void OnClickClose(GameObject go)
        {
            // Hides this panel and shows the list, then persists the conversation so read state
            // and new messages are stored.
            messageView.chatView.obj.SetActive(false);
            messageView.mesView.obj.SetActive(true);
            MonoSingleton<MessageManager>.Instance.SaveData(messageInfo);
        }

        public void Update()
        {
            // Content is kept 50 units taller than chatRoot. When the bubble list's height
            // changes, the content is resized and the scroll tweens to the bottom. For example,
            // chatRoot growing to 900 sets the content to 604x950.
            if (Mathf.Abs(chatContent.sizeDelta.y - (50 + chatRoot.sizeDelta.y)) > 0.001)
            {
                chatContent.sizeDelta = new Vector2(604, 50 + chatRoot.sizeDelta.y);
                // Kill the running scroll tween first so repeated size changes don't stack
                // animations.
                chatScroll.DOKill();
                chatScroll.DOVerticalNormalizedPos(0, 0.5f);
            }
        }

        void UpdateTime(string timeStr)
        {
            refreshTime.text = "倒计时:" + timeStr;
        }

        public void Show(MessgeUI messageUi)
        {
            fistShow = true;
            // Reset both lists before switching conversations, and unhook the previous MessageInfo
            // so its updates no longer add bubbles to this view.
            ClearChat();
            ClearOptions();
            curMessage = messageUi;

            name.text = messageUi.tenantConfig.Name;
            messageInfo?.UpdateSignal.RemoveListener(OnChatDataChange);
            messageInfo = messageUi.messageInfo;
            // Opening the chat marks it read and hides the list row's red dot directly.
            messageInfo.hasRead = true;
            messageUi.red.SetActive(false);

            messageInfo.UpdateSignal.AddListener(OnChatDataChange);


            List<SingleMessageInfo> messageList = messageInfo.messageInfoList;

            if (messageList.Count > 0)
            {
                for (int i = 0; i < messageList.Count; i++)
                {
                    AddChat(messageList[i]);
                }
                MessageConfig messageConfig = ConfigManager.Instance.Get<MessageConfig>(messageList[messageList.Count - 1].configId);

                // Only when the tenant spoke last does the view continue. No NextMessage means the
                // chat has ended; a type-0 first follow-up means the tenant talks again; anything
                // else becomes player options. If the player spoke last, nothing more is added.
                if (messageList[messageList.Count - 1].isTenant)
                {
                    if (!HasNextMessage(messageConfig))
                    {
                        optionRoot.GetComponent<LayoutElement>().minHeight = 20;
                        return;
                    }
                    else if (ConfigManager.Instance.Get<MessageConfig>(messageConfig.NextMessage[0]).MessageType.Equals(0))
                    {
                        AddTenantReply(messageConfig);
                    }
                    else
                    {
                        AddOption(messageConfig.NextMessage);
                    }
                }

                Debug.LogWarning("显示聊天信息，租客=" + messageUi.tenantConfig.Name + " 最新的消息Id=" + messageUi.messageInfo.GetShowMessage().configId);
            }

            fistShow = false;
        }

        public void AddChat(SingleMessageInfo singleMessage, Action chatAction = null)
        {
            Debug.LogWarning("AddChat =" + singleMessage.configId + "  isTenant=" + singleMessage.isTenant);

            // Tenant bubbles use the left template with the tenant's icon from WritersConfig,
            // keyed by messageInfo.tenantId, and pass chatAction on to ChatUI. Player bubbles use
            // the right template with a fixed icon and never get a callback.
            if (singleMessage.isTenant)
            {
                GameObject go = GameObject.Instantiate(chatLCache, chatRoot);
                go.SetActive(true);
                go.transform.SetParent(chatRoot, false);
                ChatUI chatUI = new ChatUI(go, singleMessage, chatAction);
                chatUI.SetIcon(ConfigManager.Instance.Get<WritersConfig>(messageInfo.tenantId).Icon);
                chatStack.Push(chatUI);
            }
            else
            {
                GameObject go = GameObject.Instantiate(chatRCache, chatRoot);
                go.SetActive(true);
                go.transform.SetParent(chatRoot, false);

                ChatUI chatUI = new ChatUI(go, singleMessage, null);
                chatUI.SetIcon("Atlas_Tenant+zktx_34");
                chatStack.Push(chatUI);
            }
        }

        public void RemoveChat(int removeNum = 1)
        {
            // The first bubble always stays: nothing is removed while the stack holds one bubble
            // or none.
            if (chatStack.Count <= 1)
            {
                return;
            }

            // Each popped bubble is deleted from messageInfo as well as from the screen.
            for (int i = 1; i <= removeNum; i++)
            {
                ChatUI chatUi = chatStack.Pop();

                messageInfo.RemoveMessage(chatUi.singeMessageInfo);

                GameObject.Destroy(chatUi.obj);
            }

            // Reopens the turn that the new top bubble implies. After a tenant bubble the player
            // gets its options again; after a player bubble the tenant reply is replayed. For
            // example, removing one player reply leaves a tenant bubble on top, so its NextMessage
            // options come back.
            if (chatStack.Count > 0)
            {
                ChatUI chatUi = chatStack.Peek();

                if (chatUi.tenant)
                {
                    AddOption(chatUi.messageConfig.NextMessage);
                }
                else
                {
                    AddTenantReply(chatUi.messageConfig);
                }
            }
        }

        public void AddOption(List<int> messageList)
        {
            ClearOptions();

            // An empty list or a lone -1 means there is nothing to choose, so the area collapses
            // to 30; otherwise it reserves 320.
            if (messageList.Count <= 0 || (messageList.Count == 1 && messageList[0] == -1))
            {
                optionRoot.GetComponent<LayoutElement>().minHeight = 30;
            }
            else
            {
                optionRoot.GetComponent<LayoutElement>().minHeight = 320;
            }

            // Unity allows only one layout group per object, so the old group is removed with
            // DestroyImmediate. A deferred Destroy would still be attached when AddComponent runs
            // below.
            if (optionRoot.GetComponent<VerticalLayoutGroup>() != null)
            {
                GameObject.DestroyImmediate(optionRoot.GetComponent<VerticalLayoutGroup>());
            }
            
            if(optionRoot.GetComponent<GridLayoutGroup>() != null)
            {
                GameObject.DestroyImmediate(optionRoot.GetComponent<GridLayoutGroup>());
            }

            int infoWidth = 0;

            // Up to three options stack in one 580-wide column; four or more use a two-column grid
            // with 280-wide info areas. The count includes -1 entries even though they are not
            // drawn.
            if (messageList.Count <= 3)
            {
                VerticalLayoutGroup vGroup = optionRoot.gameObject.AddComponent<VerticalLayoutGroup>();
                vGroup.padding = new RectOffset(0, 0, 80, 13);
                vGroup.spacing = 25;
                vGroup.childAlignment = TextAnchor.UpperCenter;
                vGroup.childControlWidth = false;
                vGroup.childControlHeight = true;
                vGroup.childScaleWidth = false;
                vGroup.childScaleHeight = false;
                vGroup.childForceExpandWidth = false;
                vGroup.childForceExpandHeight = false;

                infoWidth = 580;
            }
            else
            {
                GridLayoutGroup gGroup = optionRoot.gameObject.AddComponent<GridLayoutGroup>();
                gGroup.childAlignment = TextAnchor.UpperCenter;
                gGroup.padding = new RectOffset(0, 0, 40, 0);
                // With a 20-wide cell, the 285 spacing gives a 305-unit column pitch, and -19
                // pulls rows closer together than the 100 cell height.
                gGroup.cellSize = new Vector2(20, 100);
                gGroup.spacing = new Vector2(285, -19);
                gGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                gGroup.constraintCount = 2;

                infoWidth = 280;
            }

            for (int i = 0; i < messageList.Count; i++)
            {
                // A -1 entry produces no button.
                if (messageList[i] != -1)
                {
                    GameObject go = GameObject.Instantiate(OptionCache, optionRoot);
                    go.transform.Find("Info").rectTransform().sizeDelta = new Vector2(infoWidth, 60.0f);
                    go.SetActive(true);
                    go.transform.SetParent(optionRoot, false);
                    OptionUI optionUI = new OptionUI(go, messageList[i]);

                    if (messageList.Count > 3)
                    {
                        optionUI.info.rectTransform.sizeDelta = new Vector2(320, 33.0f);
                    }
                    
                    optionUI.onClick.AddListener(OnClickOption);

                    optionList.Add(optionUI);
                }
            }
        }

        public void OnChatDataChange(MessageInfo data, SingleMessageInfo singleMessageInfo)
        {
            // Acts only on a message that is not yet in data's list. The listener is attached only
            // to the MessageInfo shown here, so the message counts as read. A tenant message gets
            // a callback that offers the options from its config's NextMessage.
            if (!data.messageInfoList.Contains(singleMessageInfo))
            {
                data.hasRead = true;
                if (singleMessageInfo.isTenant)
                {
                    MessageConfig curMessageConfig = ConfigManager.Instance.Get<MessageConfig>(singleMessageInfo.configId);

                    AddChat(singleMessageInfo, () =>
                    {
                        AddOption(curMessageConfig.NextMessage);
                    });
                }
                else
                {
                    AddChat(singleMessageInfo);
                }
            }
        }

        void OnClickOption(OptionUI option)
        {
            // A type-6 choice is parked in adDataDic and applied only in OnAdComplete after the ad
            // closes. The daily chat task is also counted there.
            if(option.messageConfig.MessageType.Equals(6))
            {
                if (!adDataDic.ContainsKey(adData))
                {
                    adDataDic.Add(adData, option);
                }
                else
                {
                    adDataDic[adData] = option;
                }

                MonoSingleton<AdManager>.Instance.ShowAd(adData.typeId);
                return;
            }
            else
            {
                Debug.LogWarning("玩家回复：" + option.messageConfig.TypeId);
                // Normal reply: remove the options, show and record the player's line, then let
                // the tenant answer.
                ClearOptions();
                AddChat(new SingleMessageInfo(option.messageConfig.TypeId, false));
                messageInfo.AddMessage(false, option.messageConfig);
                AddTenantReply(option.messageConfig);
            }

            TaskSignal.UpdateDailyTaskSignal.Dispatch(DailyTaskType.Chat);
        }

        /// <summary>
        /// Looks two steps ahead from the line just spoken. Example: A has next [B], B has next
        /// [C], and C is type 6. AddTenantReply(A) adds tenant bubble B, whose callback calls
        /// AddOption([C]). Had C been type 0 or 9, the callback would call AddTenantReply(B), so
        /// the tenant continues one bubble at a time. Each tenant bubble is recorded in messageInfo
        /// right after it is added.
        /// </summary>
        void AddTenantReply(MessageConfig messageConfig)
        {
            // No follow-up at all: shrink the option area and stop.
            if (!HasNextMessage(messageConfig))
            {
                optionRoot.GetComponent<LayoutElement>().minHeight = 20;
            }
            else
            {
                MessageConfig curMessageConfig = ConfigManager.Instance.Get<MessageConfig>(messageConfig.NextMessage[0]);

                if (!HasNextMessage(curMessageConfig))
                {
                    SingleMessageInfo singleMessageInfo = new SingleMessageInfo(curMessageConfig.TypeId, true);

                    AddChat(singleMessageInfo, () =>
                    {
                        AddOption(curMessageConfig.NextMessage);
                    });

                    messageInfo.AddMessage(singleMessageInfo);
                }
                else
                {
                    MessageConfig nextCurMessageConfig = ConfigManager.Instance.Get<MessageConfig>(curMessageConfig.NextMessage[0]);

                    SingleMessageInfo singleMessageInfo = new SingleMessageInfo(curMessageConfig.TypeId, true);

                    if (nextCurMessageConfig.MessageType.Equals(0) || nextCurMessageConfig.MessageType.Equals(9))
                    {
                        AddChat(singleMessageInfo, () =>
                        {
                            AddTenantReply(curMessageConfig);
                        });
                    }
                    else
                    {
                        AddChat(singleMessageInfo, () =>
                        {
                            AddOption(curMessageConfig.NextMessage);
                        });
                    }

                    messageInfo.AddMessage(singleMessageInfo);
                }

                // A type-9 tenant line also fires onMillionaireEndSignal with its id and clears
                // conversation 1109999 through RemoveChatAndSaveData.
                if (curMessageConfig.MessageType.Equals(9))
                {
                    Debug.LogWarning("百万服务结算!");
                    MonoSingleton<MessageManager>.Instance.onMillionaireEndSignal.Dispatch(curMessageConfig.TypeId);
                    MonoSingleton<MessageManager>.Instance.RemoveChatAndSaveData(1109999);
                }
            }
        }

        void ClearOptions()
        {
            for (int i = 0; i < optionList.Count; i++)
            {
                // Unsubscribe before destroying so no OptionUI keeps calling into this view.
                optionList[i].onClick.RemoveListener(OnClickOption);

                GameObject.Destroy(optionList[i].obj);
            }
            optionList.Clear();
        }

        void ClearChat()
        {
            while (chatStack.Count > 0)
            {
                ChatUI chatUi = chatStack.Pop();
                // Stop the bubble's running effects before its GameObject is destroyed.
                chatUi.StopInputText();
                chatUi.StopMoneyRain();
                GameObject.Destroy(chatUi.obj);
            }
        }

        bool HasNextMessage(MessageConfig messageConfig)
        {
            // True only for a non-null, non-empty NextMessage list.
            return !(messageConfig.NextMessage == null || (messageConfig.NextMessage != null && messageConfig.NextMessage.Count == 0));
        }

        public void OnDestroy()
        {
            // Kill the scroll tween before the content it animates is torn down.
            chatScroll.DOKill();

            ClearChat();
            MonoSingleton<AdManager>.Instance.adCloseCallback -= OnAdComplete;
            messageInfo?.UpdateSignal.RemoveListener(OnChatDataChange);
            ActivitySignal.QuestActTimeSignal.RemoveListener(UpdateTime);
        }

        void OnAdComplete(AdData madData)
        {
            // Ignores ads that close while this chat is hidden or has no object, and ads other
            // than adData.
            if (obj == null || !obj.activeSelf)
            {
                return;
            }

            if (madData != adData)
                return;

            // The entry exists because OnClickOption stores it before calling ShowAd. The steps
            // below mirror the normal reply path in OnClickOption.
            OptionUI option = adDataDic[madData];

            //玩家回复
            Debug.LogWarning("玩家回复：" + option.messageConfig.TypeId);
            ClearOptions();
            AddChat(new SingleMessageInfo(option.messageConfig.TypeId, false));
            messageInfo.AddMessage(false, option.messageConfig);
            AddTenantReply(option.messageConfig);

            TaskSignal.UpdateDailyTaskSignal.Dispatch(DailyTaskType.Chat);
        }
    }
}
