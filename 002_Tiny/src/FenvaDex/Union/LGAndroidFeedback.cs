/*
 * Android user-feedback backend: opens the Java feedback page on the UI thread with a proxy whose
 * open, open-failure and close reports are posted through UnityDispatcher to LGAbsFeedback's
 * static handlers.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidFeedback : LGAbsFeedback
    {
        /// <summary>
        /// The Java feedback service is looked up inside the runnable on every open rather than
        /// kept in a field. Each open gets a new proxy.
        /// </summary>
        public override void OpenUserFeedback()
        {
            var runnable = new AndroidJavaRunnable(() =>
            {
                AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>("getFeedbackService")
                    .Call("openUserFeedback", LGAndroidCoreObjectFactory.GetActivity(), new FeedbackCallback());
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Java calls these three methods by name. Each one posts to the matching LGAbsFeedback
        /// handler, reading it only when the task runs.
        /// </summary>
        private sealed class FeedbackCallback : AndroidJavaProxy
        {
            public FeedbackCallback() : base(AndroidObjectFactory.Interface_Feedback_FeedbackCallback)
            {
            }

            public void onOpenSuccess()
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnOpenSuccess != null)
                    {
                        OnOpenSuccess();
                    }
                });
            }

            public void onOpenFail(int code, string msg)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnOpenFail != null)
                    {
                        OnOpenFail(code, msg);
                    }
                });
            }

            /// <summary>
            /// Passes the Java bool isSubmit through unchanged to OnClose.
            /// </summary>
            public void onClose(bool isSubmit)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnClose != null)
                    {
                        OnClose(isSubmit);
                    }
                });
            }
        }
    }
}
