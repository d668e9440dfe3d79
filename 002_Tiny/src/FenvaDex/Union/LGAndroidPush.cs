/*
 * Android push backend that talks to the Java push manager through JNI. Android_InitPushCallback
 * registers two listener proxies with the Java service. When Java reports a notification click or
 * a message arrival, the matching proxy copies the arguments into an entity and posts the user
 * callback through UnityDispatcher. Badge, permission and launch calls go straight to the Java
 * service, with the current activity as context.
 */
namespace FenvaDex.Union
{
    using UnityEngine;
    using System;

    public class LGAndroidPush : LGAbsPush
    {
        /// <summary>
        /// Implements the Java click-listener interface. Java finds onNotificationClick by name and
        /// parameter list, so neither may change.
        /// </summary>
        private sealed class AndroidPushClickListener : AndroidJavaProxy
        {
            private Action<NotifyClickCallbackEntity> _notificationClickCallback;
            public AndroidPushClickListener(Action<NotifyClickCallbackEntity> notificationClickCallback) : base(LGAndroidPushObjectFactory.Interface_Push_Click_Callback)
            {
                _notificationClickCallback = notificationClickCallback;
            }
            public void onNotificationClick(AndroidJavaObject context, int from, String title, String text, String imgUrl, AndroidJavaObject uri, long msgId)
            {
                // With a null callback a click does nothing, and no entity is built.
                if (_notificationClickCallback != null)
                {
                    // The entity is filled on the Java callback thread and captured by the posted
                    // task, so the callback receives exactly these values.
                    var entity = new NotifyClickCallbackEntity();
                    entity.context = context;
                    entity.from = from;
                    entity.title = title;
                    entity.text = text;
                    entity.imgUrl = imgUrl;
                    // The raw Java Uri is kept as is; NotifyClickCallbackEntity.openUrl turns it
                    // into a string only when read.
                    entity.uri = uri;
                    entity.msgId = msgId;
                    UnityDispatcher.PostTask(() =>
                    {
                        _notificationClickCallback.Invoke(entity);
                    });
                }
            }
        }

        private sealed class AndroidPushArriveListener : AndroidJavaProxy
        {
            private Action<PushArriveCallbackEntity> _pushMessageArriveCallback;
            public AndroidPushArriveListener(Action<PushArriveCallbackEntity> pushMessageArriveCallback) : base(LGAndroidPushObjectFactory.Interface_Push_Arrive_Callback)
            {
                _pushMessageArriveCallback = pushMessageArriveCallback;
            }
            public void onPushArrive(AndroidJavaObject context, int from, String title, String text, String imgUrl, String openUrl, long msgId)
            {
                // A null arrive callback, which is the default in Android_InitPushCallback, still
                // gets this listener registered, but every arrival is dropped here.
                if (_pushMessageArriveCallback != null)
                {
                    var entity = new PushArriveCallbackEntity();
                    entity.context = context;
                    entity.from = from;
                    entity.title = title;
                    entity.text = text;
                    entity.imgUrl = imgUrl;
                    // Unlike the click path, the open URL arrives here already as a string.
                    entity.openUrl = openUrl;
                    entity.msgId = msgId;
                    
                    UnityDispatcher.PostTask(() =>
                    {
                        _pushMessageArriveCallback.Invoke(entity);
                    });
                }
            }
        }
        
        /// <summary>
        /// This is an instance field, so each LGAndroidPush asks LGPushManager for the push service
        /// when it is constructed. LGPushService creates one per service instance.
        /// </summary>
        AndroidJavaObject PushService = LGAndroidPushObjectFactory.LG_SDK_Push.CallStatic<AndroidJavaObject>("getPushService");

        public override void SetRedBadgeNumber(int badgeNumber)
        {
            PushService.Call("setRedBadgeNumber", LGAndroidCoreObjectFactory.GetActivity(), badgeNumber);
        }

        public override void Android_InitPushCallback(Action<NotifyClickCallbackEntity> notificationClickCallback, Action<PushArriveCallbackEntity> pushMessageArriveCallback = null)
        {
            // Both listeners are always registered, even with null callbacks, because the null
            // check is done inside each proxy.
            PushService.Call("setOnPushClickListener", new AndroidPushClickListener(notificationClickCallback));
            PushService.Call("setOnPushArriveListener", new AndroidPushArriveListener(pushMessageArriveCallback));
        }

        public override void Android_EnableRedBadgeWithDefaultStrategy(bool enable)
        {
            PushService.Call("enableRedBadgeWithDefaultStrategy", LGAndroidCoreObjectFactory.GetActivity(), enable);
        }

        public override bool Android_NotificationPermissionEnable()
        {
           return PushService.Call<bool>("notificationPermissionEnable", LGAndroidCoreObjectFactory.GetActivity());
        }

        public override void Android_StartLaunchActivity()
        {
           PushService.Call("startLaunchActivity", LGAndroidCoreObjectFactory.GetActivity());
        }

        public override void Dispose()
        {
        }
    }

    public class LGAndroidPushObjectFactory
    {
        public const string Interface_Push_Click_Callback = "com.ss.union.game.sdk.push.callback.OnNotificationClickListener";
        public const string Interface_Push_Arrive_Callback = "com.ss.union.game.sdk.push.callback.OnPushMessageArriveListener";

        public static readonly AndroidJavaClass LG_SDK_Push = new AndroidJavaClass("com.ss.union.game.sdk.push.LGPushManager");
    }
}
