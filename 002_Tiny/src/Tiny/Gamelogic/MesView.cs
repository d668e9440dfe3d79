/*
 * Keeps the message list, with one row per tenant conversation keyed by tenantId in messageDic.
 * AddMessage builds a MessgeUI row and subscribes to its MessageInfo updates, clicks and close
 * requests. UpdateMessage refreshes a row and moves it to the bottom. A row's close button opens a
 * confirm overlay: its remove button calls RemoveMessage, and clicking its background cancels.
 * RemoveMessage undoes the same three subscriptions that AddMessage made.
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

namespace Tiny.Gamelogic
{
    [System.Serializable]
    public class MesView : InjectInterface
    {
        /// <summary>
        /// Row chosen by OnCloseMessage and acted on by the overlay's confirm and cancel handlers.
        /// </summary>
        MessgeUI curRemoveMessgeUi;

        //message mes
        [Tiny.UIFrame.UIPath("EmptyInfo")]
        public GameObject emptyInfo;
        [Tiny.UIFrame.UIPath("Viewport/Content")]
        public RectTransform messageContent;
        [Tiny.UIFrame.UIPath("Viewport/Content/MessageList")]
        public Transform messageRoot;
        [Tiny.UIFrame.UIPath("Viewport/Content/MessageList/Message")]
        public GameObject messageCache;

        [Tiny.UIFrame.UIPath("Viewport/SureRemove")]
        public PointerClickListener closeRemoveBtn;
        [Tiny.UIFrame.UIPath("Viewport/SureRemove/RemoveBtn")]
        public PointerClickListener removeBtn;

        MessageView messageView { get { return MonoSingleton<UIManager>.Instance.Get<MessageContext>().GetView<MessageView>(); } }

        public Dictionary<int, MessgeUI> messageDic = new Dictionary<int, MessgeUI>();

        public GameObject obj { get; set; }

        public void OnInjectComplete(List<object> components)
        {
            messageCache.SetActive(false);
            closeRemoveBtn.gameObject.SetActive(false);

            // Cancel: MessgeUI hides the red dot when its close button is pressed, so the dot is
            // restored from hasRead here.
            closeRemoveBtn.onClick += (go) => {
                closeRemoveBtn.gameObject.SetActive(false);
                
                if (curRemoveMessgeUi != null)
                {
                    curRemoveMessgeUi.red.SetActive(!curRemoveMessgeUi.messageInfo.hasRead);
                }
            };

            removeBtn.onClick += (go) => {

                if (curRemoveMessgeUi != null)
                {
                    // Removing an unread type-3 conversation restarts MessageManager's story
                    // timer, as opening a read one does in OnClickMessage.
                    if (curRemoveMessgeUi.messageConfig.MessageType.Equals(3) && !curRemoveMessgeUi.messageInfo.hasRead)
                    {
                        MonoSingleton<MessageManager>.Instance.RestStoryMessageTime();
                        Debug.LogWarning("当前点开的是段子,开始走段子CD");
                    }
                    RemoveMessage(curRemoveMessgeUi.tenantConfig.TypeId, true);
                }
                    
                closeRemoveBtn.gameObject.SetActive(false);
            };
        }

        public void Update()
        {
            // Shows the empty placeholder only when no rows exist, and calls SetActive only when
            // the state actually changes.
            if (messageDic.Count == 0)
            {
                if (!emptyInfo.activeSelf)
                {
                    emptyInfo.SetActive(true);
                }
            }
            else
            {
                if (emptyInfo.activeSelf)
                {
                    emptyInfo.SetActive(false);
                }
            }
        }

        public void AddMessage(MessageInfo messageInfo)
        {
            // One row per tenant: a second MessageInfo for the same tenant is ignored.
            if (messageDic.ContainsKey(messageInfo.tenantId))
            {
                return;
            }

            SingleMessageInfo showMessageInfo = messageInfo.GetShowMessage();
            MessageConfig msConfig = ConfigManager.Instance.Get<MessageConfig>(showMessageInfo.configId);    

            GameObject go = GameObject.Instantiate(messageCache, messageRoot);
            go.SetActive(true);
            go.transform.SetAsLastSibling();
            MessgeUI messageUi = new MessgeUI(go, messageInfo);

            messageUi.red.SetActive(!messageInfo.hasRead);

            messageUi.messageInfo.UpdateSignal.AddListener(UpdateMessage);
            messageUi.onClick.AddListener(OnClickMessage);
            messageUi.closeSignal.AddListener(OnCloseMessage);

            messageDic.Add(messageInfo.tenantId, messageUi);

            // Content height is 100 plus 100 per row, so three rows give 400; RemoveMessage
            // recomputes it the same way.
            messageContent.sizeDelta = new Vector2(0, 100 + messageDic.Count * 100);

            // Type-2 conversations are not saved here.
            if (!msConfig.MessageType.Equals(2))
            {
                MonoSingleton<MessageManager>.Instance.SaveData(messageInfo);
            }
        }

        public void RemoveMessage(int tenantId, bool saveData = true)
        {
            // An unknown tenantId is ignored.
            if (!messageDic.ContainsKey(tenantId))
            {
                return;
            }

            MessgeUI messageUi = messageDic[tenantId];
            messageDic.Remove(tenantId);

            if (messageUi != null)
            {
                messageUi.messageInfo.UpdateSignal.RemoveListener(UpdateMessage);
                messageUi.onClick.RemoveListener(OnClickMessage);
                messageUi.closeSignal.RemoveListener(OnCloseMessage);

                GameObject.Destroy(messageUi.obj);

                // With saveData, the conversation is also dropped from MessageManager's list and
                // its chat data is removed. Passing false only removes the row.
                if (saveData)
                {
                    if (MonoSingleton<MessageManager>.Instance.messageInfoList.Contains(messageUi.messageInfo))
                    {
                        MonoSingleton<MessageManager>.Instance.messageInfoList.Remove(messageUi.messageInfo);
                    }

                    MonoSingleton<MessageManager>.Instance.RemoveChatAndSaveData(messageUi.messageInfo.tenantId);
                }
            }

            messageContent.sizeDelta = new Vector2(0, 100 + messageDic.Count * 100);
        }

        public MessgeUI GetMessage(int tenantId)
        {
            // This uses the dictionary indexer, so an unknown tenantId throws
            // KeyNotFoundException.
            return messageDic[tenantId];
        }

        void UpdateMessage(MessageInfo messageInfo, SingleMessageInfo singleMessageInfo)
        {
            // Refreshes the red dot and preview, then moves the row to the bottom of the list.
            messageDic[messageInfo.tenantId].red.SetActive(!messageInfo.hasRead);
            messageDic[messageInfo.tenantId].UpdateText();
            messageDic[messageInfo.tenantId].obj.transform.SetAsLastSibling();

            Debug.LogWarning("MesView=》更新对话：tenantId=" + messageInfo.tenantId + " messageId=" + messageInfo.GetShowMessage().configId);
        }

        void OnClickMessage(MessgeUI message)
        {
            // Opens the chat first. The type checks then read the row's messageConfig, which
            // UpdateText set from the shown message.
            messageView.ShowChat(message);

            if (message.messageConfig.MessageType.Equals(3))
            {
                if (message.messageInfo.hasRead)
                {
                    MonoSingleton<MessageManager>.Instance.RestStoryMessageTime();
                    Debug.LogWarning("当前点开的是段子,开始走段子CD");
                }      
            }

            // A type-2 conversation has its stored chat removed as soon as it is opened.
            if (message.messageConfig.MessageType.Equals(2))
            {
                MonoSingleton<MessageManager>.Instance.RemoveChatAndSaveData(message.tenantConfig.TypeId);
            }
        }

        void OnCloseMessage(MessgeUI message)
        {
            curRemoveMessgeUi = message;
            closeRemoveBtn.gameObject.SetActive(true);
            // Places the remove button over the chosen row.
            removeBtn.transform.position = message.obj.transform.position;
        }

        public void OnDestroy()
        {
            // Copies the values before iterating; only the UpdateSignal subscriptions are removed
            // here.
            List<MessgeUI> list = messageDic.Values.ToList();
            for (int i = 0; i < list.Count; i++)
            {
                list[i].messageInfo.UpdateSignal.RemoveListener(UpdateMessage);
            }
        }
    }
}
