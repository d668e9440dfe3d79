/*
 * Android payment backend that drives the Java pay service through JNI. Pay and QueryPaySupport
 * schedule their Java call on the activity's UI thread and give Java a proxy object. When Java
 * calls back, the proxy posts the result through UnityDispatcher instead of raising LGAbsPay's
 * static callbacks on the Java thread. GenerateOrderInfo instead calls the Java signer
 * synchronously on the caller's thread.
 */
namespace FenvaDex.Union
{
    using System;
    using UnityEngine;

    public class LGAndroidPay : LGAbsPay
    {
        /// <summary>
        /// Implements the Java interface named by Interface_Pay_Callback. Java finds onPayResult by
        /// name and parameters, so neither may change.
        /// </summary>
        private sealed class AndroidPayCallback : AndroidJavaProxy
        {
            public AndroidPayCallback() : base(LGAndroidPayObjectFactory.Interface_Pay_Callback) { }

            public void onPayResult(int error_code, string error_msg)
            {
                // The static callback is checked before posting and again inside the task with ?.,
                // because it may be cleared in between.
                if (PayResultCallback != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        PayResultCallback?.Invoke(error_code, error_msg);
                    });
                }
            }
        }

        private sealed class AndroidPaySupportCallback : AndroidJavaProxy
        {
            public AndroidPaySupportCallback() : base(LGAndroidPayObjectFactory.Interface_Pay_Support_Callback) { }

            public void onResponse(int error_code, string error_msg)
            {
                if (QueryPaySupportCallback != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        // Support is true only when error_code is 0. For example, code 0 yields
                        // (true, 0, msg) and any other code yields false.
                        QueryPaySupportCallback?.Invoke(error_code == 0, error_code, error_msg);
                    });
                }
            }
        }

        public override void Pay(string externalOrder)
        {
            var runnable = new AndroidJavaRunnable(() =>
            {
                try
                {
                    // Exceptions from the Java call are swallowed, so a failed call raises no
                    // PayResultCallback.
                    LGAndroidPayObjectFactory.LG_SDK_PAY_SERVICE.Call("tryPay", externalOrder, new AndroidPayCallback());
                }
                catch (Exception)
                {
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override string GenerateOrderInfo(LGOrderInfoForPay lgOrderInfoForPay)
        {
            // Arguments are positional, so this order must match the Java generateSign signature.
            // total_amount is sent as a string in cents and trade_time as a long.
            return LGAndroidPayObjectFactory.LG_SDK_PAY_SERVICE.Call<string>("generateSign",
                lgOrderInfoForPay.open_id,
                lgOrderInfoForPay.order_no,
                lgOrderInfoForPay.subject,
                lgOrderInfoForPay.total_amount,
                lgOrderInfoForPay.notify_url,
                lgOrderInfoForPay.product_id,
                lgOrderInfoForPay.body,
                lgOrderInfoForPay.trade_time,
                lgOrderInfoForPay.valid_time,
                lgOrderInfoForPay.custom_callback_info,
                lgOrderInfoForPay.sign_type);
        }

        public override void QueryPaySupport(long totalAmount)
        {
            var runnable = new AndroidJavaRunnable(() =>
            {
                try
                {
                    LGAndroidPayObjectFactory.LG_SDK_PAY_SERVICE.Call("queryPaySupport", totalAmount, new AndroidPaySupportCallback());
                }
                catch (Exception)
                {
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override void Dispose()
        {
        }
    }

    public class LGAndroidPayObjectFactory
    {
        public const string Interface_Pay_Callback = "com.ss.union.game.sdk.pay.callback.LGPayCallback";
        public const string Interface_Pay_Support_Callback = "com.ss.union.game.sdk.pay.callback.LGPaySupportCallback";

        /// <summary>
        /// Fetched once, when the factory class is first used; if the Java lookup throws, the type
        /// initializer fails.
        /// </summary>
        public static readonly AndroidJavaObject LG_SDK_PAY_SERVICE = new AndroidJavaClass("com.ss.union.game.sdk.pay.LGPayManager")
            .CallStatic<AndroidJavaObject>("getPayService");
    }
}
