/*
 * Declares the push contract and the data passed to push callbacks. The Android_ methods are
 * virtual no-ops, and the permission check returns false, so a backend overrides only what its
 * platform supports. SetRedBadgeNumber and Dispose must be implemented. The click and arrive
 * entities share the base fields and differ in how they carry the open URL.
 */
namespace FenvaDex.Union
{
    using System;
    using UnityEngine;

    public abstract class LGAbsPush:IDisposable
    {
        public abstract void SetRedBadgeNumber(int badgeNumber);

        public virtual void Android_InitPushCallback(Action<NotifyClickCallbackEntity> notificationClickCallback,
            Action<PushArriveCallbackEntity> pushMessageArriveCallback = null)
        {
        }
        
        public virtual void Android_EnableRedBadgeWithDefaultStrategy(bool enable)
        {
        }
        
        /// <summary>
        /// Without an override, a backend always reports notifications as not permitted.
        /// </summary>
        public virtual bool Android_NotificationPermissionEnable()
        {
            return false;
        }
        
        public virtual void Android_StartLaunchActivity()
        {
        }
        
        public abstract void Dispose();
    }

    /// <summary>
    /// The Android listeners fill these fields one-to-one from the Java callback arguments before
    /// posting the callback.
    /// </summary>
    public class BasePushEntity
    {
        /// <summary>
        /// 当前应用的 activity 或 service.
        /// </summary>
        public AndroidJavaObject context;
        /// <summary>
        /// 消息来源
        /// </summary>
        public int from;
        /// <summary>
        /// 标题
        /// </summary>
        public string title;
        /// <summary>
        /// 描述
        /// </summary>
        public string text;
        /// <summary>
        /// 图片url
        /// </summary>
        public string imgUrl;
        /// <summary>
        /// 消息id
        /// </summary>
        public long msgId;
    }

    /// <summary>
    /// 通知点击回调实体
    /// </summary>
    public class NotifyClickCallbackEntity: BasePushEntity
    {
        /// <summary>
        /// uri 解析对象
        /// </summary>
        public AndroidJavaObject uri;

        /// <summary>
        /// 推送 openurl，uri 为空时为空字符串
        /// </summary>
        public string openUrl => uri == null ? string.Empty : uri.Call<string>("toString");
    }

    /// <summary>
    /// 通知到达回调实体
    /// </summary>
    public class PushArriveCallbackEntity: BasePushEntity
    {
        /// <summary>
        /// 透传参数
        /// </summary>
        public string openUrl;
    }
}
