/*
 * Owns one push backend, the Android one created in the constructor, and forwards each call to it.
 * It throws NotImplementedException only if that field were null, and the shown code never sets it
 * to null.
 */
namespace FenvaDex.Union
{
    using System;
    using UnityEngine;
    public class LGPushService : Singeton<LGPushService>
    {
        private LGAbsPush _lgAbsPush;

        public LGPushService()
        {
            _lgAbsPush = new LGAndroidPush();

        }

        /// <summary>
        /// The badge number is forwarded unchanged; the Android backend passes it to
        /// setRedBadgeNumber together with the current activity.
        /// </summary>
        public void SetRedBadgeNumber(int badgeNumber)
        {
            if (_lgAbsPush != null)
            {
                _lgAbsPush.SetRedBadgeNumber(badgeNumber);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// pushMessageArriveCallback defaults to null, in which case the Java listener still
        /// receives arrivals but nothing is forwarded to the game.
        /// </summary>
        public void Android_InitPushCallback(Action<NotifyClickCallbackEntity> notificationClickCallback,
            Action<PushArriveCallbackEntity> pushMessageArriveCallback = null)
        {
            if (_lgAbsPush != null)
            {
                _lgAbsPush.Android_InitPushCallback(notificationClickCallback, pushMessageArriveCallback);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        public void Android_EnableRedBadgeWithDefaultStrategy(bool enable)
        {
            if (_lgAbsPush != null)
            {
                _lgAbsPush.Android_EnableRedBadgeWithDefaultStrategy(enable);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// Returns the backend's answer directly; the Android backend asks the Java service,
        /// passing the current activity.
        /// </summary>
        public bool Android_NotificationPermissionEnable()
        {
            if (_lgAbsPush != null)
            {
                return _lgAbsPush.Android_NotificationPermissionEnable();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        /// <summary>
        /// On Android, the Java service is asked to start the launch activity, with the current
        /// activity as context.
        /// </summary>
        public void Android_StartLaunchActivity()
        {
            if (_lgAbsPush != null)
            {
                _lgAbsPush.Android_StartLaunchActivity();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void Dispose()
        {
            if (_lgAbsPush != null)
            {
                _lgAbsPush.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
