/*
 * Forwards redeem-code inquiry and confirmation to one Java redemption service, which the
 * constructor fetches once. Each request runs on the Android activity's UI thread and gets a new
 * callback proxy, and results come back through AbsRedemptonService's static handlers.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class AndroidRedemptionService : AbsRedemptonService
    {
        private AndroidJavaObject RedemptionServiceJavaObject;

        public AndroidRedemptionService()
        {
            // This service is fetched only once. If the static getter returns null, every later
            // call just logs and returns, and no error handler is ever raised.
            RedemptionServiceJavaObject = AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>("getRedemptionService");
        }

        public override void InquireRedeemCode(string code)
        {
            if (RedemptionServiceJavaObject == null)
            {
                UnityEngine.Debug.LogError("RedemptionServiceJavaObject null, return");
                return;
            }

            AndroidJavaRunnable task = () =>
            {
                // The proxy is built inside the runnable, so each request gets its own proxy; code
                // is captured by the closure.
                Android_RedemptionInquireCallback inquireCallback = new Android_RedemptionInquireCallback(AndroidObjectFactory.Interface_Redemption_InquireCallback);
                RedemptionServiceJavaObject.Call("inquireRedeemCode", code, inquireCallback);
            };

            // runOnUiThread receives the AndroidJavaRunnable as a Java Runnable, so
            // inquireRedeemCode runs later on the UI thread and this method returns before any
            // result arrives.
            AndroidObjectFactory.GetActivity().Call("runOnUiThread", task);
        }

        public override void ConfirmRedeemCode(string code)
        {
            if (RedemptionServiceJavaObject == null)
            {
                UnityEngine.Debug.LogError("RedemptionServiceJavaObject null, return");
                return;
            }

            AndroidJavaRunnable task = () =>
            {
                Android_RedemptionConfirmCallback confirmCallback = new Android_RedemptionConfirmCallback(AndroidObjectFactory.Interface_Redemption_ConfirmCallback);
                RedemptionServiceJavaObject.Call("confirmRedeemCode", code, confirmCallback);
            };

            AndroidObjectFactory.GetActivity().Call("runOnUiThread", task);
        }
    }
}
