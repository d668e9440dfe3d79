/*
 * Android mail backend over the Java mail service, fetched once in the constructor. Fetching
 * answers with the mails as a JSON string; acknowledging sends the mail ids. Results are posted
 * through UnityDispatcher to LGAbsMail's static handlers.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidMail : LGAbsMail
    {
        /// <summary>
        /// Full Java names of the interfaces the two proxies implement. The proxy base class
        /// resolves them from these strings.
        /// </summary>
        private const string Interface_Mail_Fetch_Callback = "com.ss.union.game.sdk.mail.callback.LGMailFetchCallback";
        private const string Interface_Mail_Ack_Callback = "com.ss.union.game.sdk.mail.callback.LGMailAckCallback";

        private AndroidJavaObject mailService;

        public LGAndroidMail()
        {
            // Fetched once at construction and used by both calls below.
            mailService = AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>("getMailService");
        }

        public override void FetchMail()
        {
            // The mails come back as one string. Parsing it is left to whoever handles
            // OnFetchSuccess.
            mailService.Call("fetchMail", new FetchCallback());
        }

        public override void AckMail(int[] mailIds)
        {
            // The int array and a new ack proxy are passed to the Java call together.
            mailService.Call("ackMail", mailIds, new AckCallback());
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Routes the fetch results to OnFetchSuccess or OnFetchFail. Each handler is read when the
        /// posted task runs, and a null one is skipped.
        /// </summary>
        private sealed class FetchCallback : AndroidJavaProxy
        {
            public FetchCallback() : base(Interface_Mail_Fetch_Callback)
            {
            }

            public void onSuccess(string mails)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnFetchSuccess != null)
                    {
                        OnFetchSuccess(mails);
                    }
                });
            }

            public void onFail(int code, string msg)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnFetchFail != null)
                    {
                        OnFetchFail(code, msg);
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern as the fetch proxy, but success carries no value and only reports that the
        /// ack went through.
        /// </summary>
        private sealed class AckCallback : AndroidJavaProxy
        {
            public AckCallback() : base(Interface_Mail_Ack_Callback)
            {
            }

            public void onSuccess()
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnAckSuccess != null)
                    {
                        OnAckSuccess();
                    }
                });
            }

            public void onFail(int code, string msg)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (OnAckFail != null)
                    {
                        OnAckFail(code, msg);
                    }
                });
            }
        }
    }
}
