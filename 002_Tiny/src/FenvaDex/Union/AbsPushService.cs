/*
 * Push service base class. SetRedBadgeNumber is required, while the platform-specific members have
 * do-nothing defaults so each platform subclass overrides only its own. Notification clicks and
 * arriving messages reach the static handlers.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    public abstract class AbsPushService
    {
        public static Action<NotifyClickCallbackEntity> Android_Notification_Click_Callback;
        public static Action<PushArriveCallbackEntity> Android_Push_Message_Arrive_Callback;

        public abstract void SetRedBadgeNumber(int badgeNumber);

        public virtual void InitAndroidCallbackFinish()
        {
        }

        public virtual void Android_EnableRedBadgeWithDefaultStrategy(bool enable)
        {
        }

        /// <summary>
        /// When a subclass does not override them, the defaults report no permission, a status of
        /// "0" and an empty identifier.
        /// </summary>
        public virtual bool Android_NotificationPermissionEnable()
        {
            return false;
        }

        public virtual void Android_StartLaunchActivity()
        {
        }

        public virtual string Ios_GetSystemPushStatus()
        {
            return "0";
        }

        public virtual string Ios_GetPushIdentifier()
        {
            return string.Empty;
        }
    }
}
