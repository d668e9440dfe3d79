/*
 * Implements the Java inquiry-callback interface and reposts either a success JSON string or a
 * failure code and message to AbsRedemptonService's inquiry handlers.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class Android_RedemptionInquireCallback : AndroidJavaProxy
    {
        public Android_RedemptionInquireCallback(string javaInterface) : base(javaInterface)
        {
        }

        public void onSuccess(string json)
        {
            UnityDispatcher.PostTask(() =>
            {
                if (AbsRedemptonService.Redemption_Inquire_OnSuc != null)
                {
                    // The JSON text is passed on unparsed; decoding it is left to the subscriber.
                    AbsRedemptonService.Redemption_Inquire_OnSuc(json);
                }
            });
        }

        public void onFail(int code, string msg)
        {
            UnityDispatcher.PostTask(() =>
            {
                if (AbsRedemptonService.Redemption_Inquire_OnError != null)
                {
                    AbsRedemptonService.Redemption_Inquire_OnError(code, msg);
                }
            });
        }
    }
}
