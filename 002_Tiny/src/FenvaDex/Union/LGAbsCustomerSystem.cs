using System;
using UnityEngine;

namespace FenvaDex.Union
{
    public abstract class LGAbsCustomerSystem : IDisposable
    {
        /// <summary>
        /// 初始化成功回调
        /// </summary>
        public static Action OnOpenSuccess;
        /// <summary>
        /// 初始化失败回调
        /// </summary>
        public static Action<int, string> OnOpenFail;
        /// <summary>
        /// 查询未读消息数量成功回调
        /// </summary>
        public static Action<int> OnFindUnReadSuccess;
        /// <summary>
        /// 查询未读消息失败回调
        /// </summary>
        public static Action<int, string> OnFindUnReadFail;

        /// <summary>
        /// 初始化客服系统
        /// </summary>
        public abstract void OpenCustomerSystem();
        /// <summary>
        /// 查询未读消息
        /// </summary>
        public abstract void FindUnReadMessageCount();
        /// <summary>
        /// 开始轮训查询未读消息
        /// </summary>
        public abstract void StartPollingUnreadMessageCount();
        /// <summary>
        /// 停止轮询
        /// </summary>
        public abstract void StopPolling();
        /// <summary>
        /// 设置轮询未读消息时间间隔
        /// </summary>
        /// <param name="intervalSecond">轮询消息频率，单位：秒</param>
        public abstract void SetPollingUnreadMessageIntervalSecond(long intervalSecond);

        public abstract void Dispose();
    }
}
