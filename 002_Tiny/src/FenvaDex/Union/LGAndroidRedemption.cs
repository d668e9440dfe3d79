/*
 * Android redeem-code backend over the Java redemption service, fetched once in the constructor.
 * Inquiry and confirmation run on the UI thread with a new proxy each; results are posted through
 * UnityDispatcher to LGAbsRedemtion's static handlers. Java's confirm success carries no data, so
 * the handler gets an empty string.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// Depends on Java callbacks finding a public method of the same name on the proxies below.
    /// </summary>
    public class LGAndroidRedemption : LGAbsRedemtion
    {
        /// <summary>
        /// The Java redemption service that both requests use. The runnables read it when they run
        /// on the UI thread, not when the request is made.
        /// </summary>
        private AndroidJavaObject redemptionService;

        public LGAndroidRedemption()
        {
            // Fetched once here, so every request from this instance goes to the same Java object.
            redemptionService = AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>("getRedemptionService");
        }

        public override void InquireRedeemCode(string code)
        {
            // The runnable captures code, so each request keeps its own code even when several are
            // queued.
            var runnable = new AndroidJavaRunnable(() =>
            {
                redemptionService.Call("inquireRedeemCode", code, new InquireCallback());
            });
            // The Java call is queued on the activity's UI thread. The method returns before the
            // inquiry is sent, so callers get the result only through the static handlers.
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override void ConfirmRedeemCode(string code)
        {
            var runnable = new AndroidJavaRunnable(() =>
            {
                redemptionService.Call("confirmRedeemCode", code, new ConfirmCallback());
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Unity's proxy routes each Java interface call to the public method of the same name.
        /// onSuccess and onFail must keep their Java names and parameter types.
        /// </summary>
        private sealed class InquireCallback : AndroidJavaProxy
        {
            public InquireCallback() : base(AndroidObjectFactory.Interface_Redemption_InquireCallback)
            {
            }

            public void onSuccess(string gift)
            {
                UnityDispatcher.PostTask(() =>
                {
                    // The handler is checked when the task runs on the main thread, so a handler
                    // cleared after the post is skipped.
                    if (OnInquireSuccess != null)
                    {
                        OnInquireSuccess(gift);
                    }
                });
            }

            public void onFail(int code, string msg)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnInquireFail != null)
                    {
                        OnInquireFail(code, msg);
                    }
                });
            }
        }

        private sealed class ConfirmCallback : AndroidJavaProxy
        {
            public ConfirmCallback() : base(AndroidObjectFactory.Interface_Redemption_ConfirmCallback)
            {
            }

            /// <summary>
            /// Takes no parameters, to match a confirm success that carries no data.
            /// </summary>
            public void onSuccess()
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnConfirmRedeemSuccess != null)
                    {
                        OnConfirmRedeemSuccess("");
                    }
                });
            }

            public void onFail(int code, string msg)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnConfirmRedeemFail != null)
                    {
                        OnConfirmRedeemFail(code, msg);
                    }
                });
            }
        }
    }
}
