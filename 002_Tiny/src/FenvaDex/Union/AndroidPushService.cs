using UnityEngine;
using UnityEngine.Scripting;
using JsonUtility = FenvaDex.Union.UnityExtensions.JsonUtility;


#if UNITY_ANDROID
namespace FenvaDex.Union
{
    public class AndroidPushService : AbsPushService
    {
        //推送服务
        private AndroidJavaObject PushServiceJavaObject;

        public AndroidPushService()
        {
            PushServiceJavaObject = AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>("getPushService");
        }

        public override void InitAndroidCallbackFinish()
        {
            base.InitAndroidCallbackFinish();
            //点击回调(从通知栏点击打开app时回调)
            PushServiceJavaObject.Call("setOnPushClickListener",
                new OnNotificationClickListener(
                    "com.ss.union.sdk.push.callback.OnNotificationClickListener"));
            //消息到达回调(app在前台,收到推送消息时回调)
            PushServiceJavaObject.Call("setOnPushArriveListener",
                new OnPushMessageArriveListener(
                    "com.ss.union.sdk.push.callback.OnPushMessageArriveListener"));
        }

        /// <summary>
        /// 检查通知开关是否打开
        /// </summary>
        /// <returns>通知开关开启</returns>
        public override bool Android_NotificationPermissionEnable()
        {
            return PushServiceJavaObject.Call<bool>("notificationPermissionEnable", AndroidObjectFactory.GetActivity());
        }

        /// <summary>
        /// 设置角标数字
        /// </summary>
        /// <param name="badgeNumber"></param>
        public override void SetRedBadgeNumber(int badgeNumber)
        {
            PushServiceJavaObject.Call("setRedBadgeNumber", AndroidObjectFactory.GetActivity(), badgeNumber);
        }

        /// <summary>
        /// 设置用户是否开启图标角标提醒
        /// </summary>
        /// <param name="enable"></param>
        public override void Android_EnableRedBadgeWithDefaultStrategy(bool enable)
        {
            base.Android_EnableRedBadgeWithDefaultStrategy(enable);
            PushServiceJavaObject.Call("enableRedBadgeWithDefaultStrategy", AndroidObjectFactory.GetActivity(), enable);
        }

        /// <summary>
        /// (为防止极端情况，如用户短时间内频繁重启等情形下)可调用此接口，更可靠地获取点击通知栏拉起例外的 LaunchParams。
        /// </summary>
        public override void Android_StartLaunchActivity()
        {
            base.Android_StartLaunchActivity();
            // 防止极端情形下LaunchParams的trace_extra字段被清空，可通过调用此接口更可靠地获取点击通知栏拉起app
            PushServiceJavaObject.Call("startLaunchActivity", AndroidObjectFactory.GetActivity());
        }

        /// <summary>
        /// 点击通知回调，从通知栏点击打开app时回调
        /// </summary>
        private class OnNotificationClickListener : AndroidJavaProxy
        {
            public OnNotificationClickListener(string javaInterface) : base(javaInterface)
            {
            }

            public void onNotificationClick(AndroidJavaObject context, int from, string title, string text,
                string imgUrl,
                AndroidJavaObject uri, long msgId)
            {
                if (Android_Notification_Click_Callback != null)
                {
                    NotifyClickCallbackEntity notifyClickCallbackEntity = new NotifyClickCallbackEntity();
                    notifyClickCallbackEntity.context = context;
                    notifyClickCallbackEntity.from = from;
                    notifyClickCallbackEntity.title = title;
                    notifyClickCallbackEntity.text = text;
                    notifyClickCallbackEntity.imgUrl = imgUrl;
                    notifyClickCallbackEntity.uri = uri;
                    notifyClickCallbackEntity.msgId = msgId;
                    UnityDispatcher.PostTask(() => { Android_Notification_Click_Callback(notifyClickCallbackEntity); });
                }
            }
        }

        /// <summary>
        /// 消息到达回调，app在前台,收到推送消息时回调
        /// </summary>
        private class OnPushMessageArriveListener : AndroidJavaProxy
        {
            public OnPushMessageArriveListener(string javaInterface) : base(javaInterface)
            {
            }

            public void onPushArrive(AndroidJavaObject context, int from, string title, string text, string imgUrl,
                string openUrl, long msgId)
            {
                if (Android_Push_Message_Arrive_Callback != null)
                {
                    PushArriveCallbackEntity pushArriveCallbackEntity = new PushArriveCallbackEntity();
                    pushArriveCallbackEntity.context = context;
                    pushArriveCallbackEntity.from = from;
                    pushArriveCallbackEntity.title = title;
                    pushArriveCallbackEntity.text = text;
                    pushArriveCallbackEntity.imgUrl = imgUrl;
                    pushArriveCallbackEntity.openUrl = openUrl;
                    pushArriveCallbackEntity.msgId = msgId;
                    UnityDispatcher.PostTask(() => { Android_Push_Message_Arrive_Callback(pushArriveCallbackEntity); });
                }
            }
        }
    }
}
#endif
