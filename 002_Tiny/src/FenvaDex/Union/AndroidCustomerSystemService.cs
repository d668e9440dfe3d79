using UnityEngine;
using UnityEngine.Scripting;


#if UNITY_ANDROID
namespace FenvaDex.Union
{
    /// <summary>
    /// Andorid 客服系统中心实现
    /// </summary>
    public class AndroidCustomerSystemService : ICustomerSystemService
    {
        //本地客户系统服务对象
        private AndroidJavaObject customerSystemServiceJavaObject;

        public AndroidCustomerSystemService()
        {
            customerSystemServiceJavaObject = AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>(
                "getCustomerSystemService");
        }

        public void OpenCustomerSystem(IOpenCustomerSystemCallback callback)
        {
            customerSystemServiceJavaObject.Call("openCustomerSystem", AndroidObjectFactory.GetActivity(),
                new AndroidOpenCustomerSystemCallback(callback));
        }


        public void FindUnReadMessageCount(IFindUnReadMessageCountCallback findUnReadMessageCountCallback)
        {
            this.customerSystemServiceJavaObject.Call("findUnReadMessageCount",
                new AndroidFindUnReadMessageCountCallback(findUnReadMessageCountCallback));
        }

        public void StartPollingUnreadMessageCount(IFindUnReadMessageCountCallback findUnReadMessageCountCallback)
        {
            this.customerSystemServiceJavaObject.Call("startPollingUnreadMessageCount",
                new AndroidFindUnReadMessageCountCallback(findUnReadMessageCountCallback));
        }

        public void StopPolling()
        {
            this.customerSystemServiceJavaObject.Call("stopPolling");
        }

        public void SetPollingUnreadMessageIntervalSecond(long intervalSecond)
        {
            this.customerSystemServiceJavaObject.Call("setPollingUnreadMessageIntervalSecond", intervalSecond);
        }

        /// <summary>
        /// 获取未读消息个数回调
        /// </summary>
        private class AndroidFindUnReadMessageCountCallback : AndroidJavaProxy
        {
            private IFindUnReadMessageCountCallback _findUnReadMessageCountCallback;

            public AndroidFindUnReadMessageCountCallback(
                IFindUnReadMessageCountCallback findUnReadMessageCountCallback) : base(
                "com.ss.union.sdk.customer_system.FindUnReadMessageCountCallback")
            {
                this._findUnReadMessageCountCallback = findUnReadMessageCountCallback;
            }

            /// <summary>
            /// Android 返回未读信息个数
            /// </summary>
            /// <param name="unReadMessageCount">未读消息个数</param>
            public void onUnreadMessageResult(int unReadMessageCount)
            {
                if (_findUnReadMessageCountCallback != null)
                {
                    _findUnReadMessageCountCallback.OnUnreadMessageResult(unReadMessageCount);
                }
            }

            public void onFail(int code, string msg)
            {
                if (_findUnReadMessageCountCallback != null)
                {
                    _findUnReadMessageCountCallback.OnFail(code, msg);
                }
            }
        }

        /// <summary>
        /// Android 打开客服系统回调
        /// </summary>
        private class AndroidOpenCustomerSystemCallback : AndroidJavaProxy
        {
            private IOpenCustomerSystemCallback _openCustomerSystemCallback;

            public AndroidOpenCustomerSystemCallback(IOpenCustomerSystemCallback openCustomerSystemCallback) : base(
                "com.ss.union.sdk.customer_system.OpenCustomerSystemCallback")
            {
                this._openCustomerSystemCallback = openCustomerSystemCallback;
            }

            /// <summary>
            /// Android 打开客服系统成功回调
            /// </summary>
            void onSuc()
            {
                if (_openCustomerSystemCallback != null)
                {
                    _openCustomerSystemCallback.OnSuc();
                }
            }

            /// <summary>
            /// Android 打开客服系统失败回调
            /// </summary>
            /// <param name="code">错误码</param>
            /// <param name="msg">错误信息</param>
            void onFail(int code, string msg)
            {
                if (_openCustomerSystemCallback != null)
                {
                    _openCustomerSystemCallback.OnFail(code, msg);
                }
            }
        }
    }
}
#endif
