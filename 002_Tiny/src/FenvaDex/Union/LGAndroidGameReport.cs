/*
 * Sends game events to the native Android report helper over JNI. One static AndroidJavaObject
 * serves every method, and each override passes its arguments straight through, in the same order,
 * as a static call. Calls run synchronously on the caller's thread, so null arguments and Java
 * exceptions pass through unchanged.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidGameReport : LGAbsGameReport
    {
        /// <summary>
        /// CallStatic on an AndroidJavaObject targets static methods of the object's class, so this
        /// instance serves only as a handle to that class.
        /// </summary>
        static AndroidJavaObject instance = new AndroidJavaObject("com.fenvadex.applog.game.GameReportHelper");


        public override void OnEventRegister(string method, bool isSuccess)
        {
            instance.CallStatic("onEventRegister", method, isSuccess);
        }

        public override void OnEventLogin(string method, bool isSuccess)
        {
            instance.CallStatic("onEventLogin", method, isSuccess);
        }

        /// <summary>
        /// Argument order must match the Java signature. contentNumber and currencyAmount are both
        /// int, so swapping them would compile but send wrong values.
        /// </summary>
        public override void OnEventPurchase(string contentType, string contentName, string contentId, int contentNumber,
            string paymentChannel, string currency, bool isSuccess, int currencyAmount)
        {
            instance.CallStatic("onEventPurchase", contentType, contentName, contentId, contentNumber, paymentChannel,
                currency, isSuccess, currencyAmount);
        }

        public override void OnEventAccessAccount(string accountType, bool isSuccess)
        {
            instance.CallStatic("onEventAccessAccount", accountType, isSuccess);
        }

        public override void OnEventQuest(string questId, string questType, string questName, int questNo, bool isSuccess,
            string description)
        {
            instance.CallStatic("onEventQuest", questId, questType, questName, questNo, isSuccess, description);
        }

        /// <summary>
        /// The level goes to Java as an int, while SetUserLevel on the app-log side takes a string.
        /// </summary>
        public override void OnEventUpdateLevel(int level)
        {
            instance.CallStatic("onEventUpdateLevel", level);
        }

        public override void OnEventCreateGameRole(string gameRoleId)
        {
            instance.CallStatic("onEventCreateGameRole", gameRoleId);
        }

        /// <summary>
        /// The virtual-currency flag and name sit between contentNumber and currency, where
        /// OnEventPurchase carries paymentChannel.
        /// </summary>
        public override void OnEventCheckOut(string contentType, string contentName, string contentId, int contentNumber,
            bool isVirtualCurrency, string virtualCurrency, string currency, bool isSuccess, int currencyAmount)
        {
            instance.CallStatic("onEventCheckOut", contentType, contentName, contentId, contentNumber,
                isVirtualCurrency, virtualCurrency, currency, isSuccess, currencyAmount);
        }

        public override void OnEventAddToFavorite(string contentType, string contentName, string contentId,
            int contentNumber, bool isSuccess)
        {
            instance.CallStatic("onEventAddToFavorite", contentType, contentName, contentId, contentNumber, isSuccess);
        }

        public override void OnEventAccessPaymentChannel(string paymentChannel, bool isSuccess)
        {
            instance.CallStatic("onEventAccessPaymentChannel", paymentChannel, isSuccess);
        }

        public override void OnEventAddCart(string contentType, string contentName, string contentId, int contentNumber,
            bool isSuccess)
        {
            instance.CallStatic("onEventAddCart", contentType, contentName, contentId, contentNumber, isSuccess);
        }

        public override void OnEventViewContent(string contentType, string contentName, string contentId)
        {
            instance.CallStatic("onEventViewContent", contentType, contentName, contentId);
        }

        public override void Dispose()
        {
        }
    }
}
