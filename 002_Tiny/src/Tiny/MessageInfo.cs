/*
 * One conversation of the phone: the writer (WritersConfig id), whether it has been read, and its
 * lines. UpdateSignal tells the open views of a new line.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using strange.extensions.signal.impl;
using Tiny.Config;

namespace Tiny
{
    public class MessageInfo
    {
        /// <summary>
        /// 写信人ID (WritersConfig)
        /// </summary>
        public int tenantId;

        public bool hasRead;

        public List<SingleMessageInfo> messageInfoList = new List<SingleMessageInfo>();

        /// <summary>
        /// JsonIgnore keeps the signal and its listeners out of the saved JSON; the field
        /// initializer still gives every instance, loaded ones included, its own empty signal.
        /// </summary>
        [JsonIgnore]
        public Signal<MessageInfo, SingleMessageInfo> UpdateSignal = new Signal<MessageInfo, SingleMessageInfo>();

        /// <summary>
        /// 新来的、还没有进列表的一句
        /// </summary>
        private SingleMessageInfo comingMessage;

        /// <summary>
        /// Newtonsoft builds saved conversations through this constructor, since it is the only
        /// one, matching its tenantId parameter to the saved field.
        /// </summary>
        public MessageInfo(int tenantId)
        {
            this.tenantId = tenantId;
        }

        /// <summary>
        /// 列表里显示的一句(最新)
        /// </summary>
        public SingleMessageInfo GetShowMessage()
        {
            // comingMessage is set only while ReceiveMessage dispatches, so a listener that asks
            // here during that dispatch gets the new line even though the list does not hold it
            // yet.
            if (comingMessage != null)
            {
                return comingMessage;
            }

            if (messageInfoList.Count == 0)
            {
                return null;
            }

            return messageInfoList[messageInfoList.Count - 1];
        }

        public void AddMessage(SingleMessageInfo singleMessageInfo)
        {
            messageInfoList.Add(singleMessageInfo);
            // Dispatches after the add, so listeners already find the line in the list; hasRead is
            // left as it was.
            UpdateSignal.Dispatch(this, singleMessageInfo);
        }

        public void AddMessage(bool isTenant, MessageConfig messageConfig)
        {
            AddMessage(new SingleMessageInfo(messageConfig.TypeId, isTenant));
        }

        public void RemoveMessage(SingleMessageInfo singleMessageInfo)
        {
            messageInfoList.Remove(singleMessageInfo);
        }

        /// <summary>
        /// 写信人发来新的一句：打开的聊天先显示，再进列表
        /// </summary>
        public void ReceiveMessage(SingleMessageInfo singleMessageInfo)
        {
            // A new line from the writer marks the whole conversation unread, which
            // MessageManager.HasNotReadMessage then reports.
            hasRead = false;
            comingMessage = singleMessageInfo;
            UpdateSignal.Dispatch(this, singleMessageInfo);
            comingMessage = null;
            messageInfoList.Add(singleMessageInfo);
        }
    }
}
