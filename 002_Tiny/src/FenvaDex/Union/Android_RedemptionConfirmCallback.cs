/*
 * Implements the Java confirm-callback interface and reposts its success or failure to
 * AbsRedemptonService's confirm handlers. A handler that is null when the posted task runs is
 * skipped.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class Android_RedemptionConfirmCallback : AndroidJavaProxy
    {
        public Android_RedemptionConfirmCallback(string javaInterface) : base(javaInterface)
        {
        }

        public void onSuccess()
        {
            UnityDispatcher.PostTask(() =>
            {
                if (AbsRedemptonService.Redemption_Confirm_OnSuc != null)
                {
                    // Java's onSuccess carries no data, so an empty string fills the
                    // Action<string>, which has the same shape as the inquiry success handler.
                    AbsRedemptonService.Redemption_Confirm_OnSuc("");
                }
            });
        }

        public void onFail(int code, string msg)
        {
            UnityDispatcher.PostTask(() =>
            {
                if (AbsRedemptonService.Redemption_Confirm_OnError != null)
                {
                    AbsRedemptonService.Redemption_Confirm_OnError(code, msg);
                }
            });
        }
    }
}
