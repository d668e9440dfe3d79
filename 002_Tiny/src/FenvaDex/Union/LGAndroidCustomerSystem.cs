/*
 * Android customer-service chat backend over the Java customer-system service, fetched once in
 * the constructor. Opening the chat and unread-count queries hand Java a proxy; its results are
 * posted through UnityDispatcher to LGAbsCustomerSystem's static handlers.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidCustomerSystem : LGAbsCustomerSystem
    {
        private AndroidJavaObject customerSystemService;

        public LGAndroidCustomerSystem()
        {
            // Fetched once at construction. Every method below calls this same Java reference.
            customerSystemService = AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>("getCustomerSystemService");
        }

        public override void OpenCustomerSystem()
        {
            // Runs on the calling thread with no runOnUiThread hop, unlike the feedback page. Each
            // call hands Java a new proxy.
            customerSystemService.Call("openCustomerSystem", LGAndroidCoreObjectFactory.GetActivity(), new OpenCustomerSystemCallback());
        }

        public override void FindUnReadMessageCount()
        {
            // The one-off query and polling both use FindUnReadMessageCountCallback. Each polled
            // result therefore reaches OnFindUnReadSuccess exactly as a single query's does.
            customerSystemService.Call("findUnReadMessageCount", new FindUnReadMessageCountCallback());
        }

        public override void StartPollingUnreadMessageCount()
        {
            customerSystemService.Call("startPollingUnreadMessageCount", new FindUnReadMessageCountCallback());
        }

        public override void StopPolling()
        {
            customerSystemService.Call("stopPolling");
        }

        public override void SetPollingUnreadMessageIntervalSecond(long intervalSecond)
        {
            // Passed as a C# long, which is handed to Java as a long.
            customerSystemService.Call("setPollingUnreadMessageIntervalSecond", intervalSecond);
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Each handler is read inside the posted task, so a handler set after the call but before
        /// the result arrives still receives it.
        /// </summary>
        private sealed class OpenCustomerSystemCallback : AndroidJavaProxy
        {
            public OpenCustomerSystemCallback() : base(AndroidObjectFactory.Interface_OpenCustomerSystemCallback)
            {
            }

            public void onSuc()
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnOpenSuccess != null)
                    {
                        OnOpenSuccess();
                    }
                });
            }

            public void onFail(int code, string msg)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnOpenFail != null)
                    {
                        OnOpenFail(code, msg);
                    }
                });
            }
        }

        /// <summary>
        /// Shared by the query and polling. Its onFail goes to OnFindUnReadFail, not OnOpenFail,
        /// even though both proxies name the Java method onFail.
        /// </summary>
        private sealed class FindUnReadMessageCountCallback : AndroidJavaProxy
        {
            public FindUnReadMessageCountCallback() : base(AndroidObjectFactory.Interface_FindUnReadMessageCountCallback)
            {
            }

            public void onUnreadMessageResult(int unReadMessageCount)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnFindUnReadSuccess != null)
                    {
                        OnFindUnReadSuccess(unReadMessageCount);
                    }
                });
            }

            public void onFail(int code, string msg)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnFindUnReadFail != null)
                    {
                        OnFindUnReadFail(code, msg);
                    }
                });
            }
        }
    }
}
