/*
 * Central place for the Java class and interface names that AndroidJavaProxy callbacks and JNI
 * calls bind to. It also holds a shared handle on the SDK's static entry class and a lazily cached
 * Unity activity used to post work with runOnUiThread. Every name must match the Java side
 * exactly, or the proxy or lookup fails at run time.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public static class AndroidObjectFactory
    {
        
        public const string Interface_NotificationClickListener = "com.ss.union.sdk.push.callback.OnNotificationClickListener";

        public const string Interface_PushMessageArriveListener = "com.ss.union.sdk.push.callback.OnPushMessageArriveListener";

        public const string Interface_OpenCustomerSystemCallback = "com.ss.union.sdk.customer_system.OpenCustomerSystemCallback";
        public const string Interface_FindUnReadMessageCountCallback = "com.ss.union.sdk.customer_system.FindUnReadMessageCountCallback";

        public const string Object_MediationAd_FullScreenVideoDTO = "com.ss.union.sdk.ad_mediation.dto.LGMediationAdFullScreenVideoAdDTO";
        
        public const string Object_MediationAd_RewardVideoAdDTO = "com.ss.union.sdk.ad_mediation.dto.LGMediationAdRewardVideoAdDTO";
        
        /// <summary>
        /// In JNI names, a $ separates an outer class from its nested class, as with
        /// ExpectedImageSize here and the listener interfaces below.
        /// </summary>
        public const string Object_MediationAd_ImageSizeDTO = "com.ss.union.sdk.ad_mediation.dto.LGMediationAdBaseConfigAdDTO$ExpectedImageSize";

        public const string Interface_MediationFullScreenVideoAdLoadListener = "com.ss.union.sdk.ad_mediation.LGMediationAdService$MediationFullScreenVideoAdListener";

        public const string Interface_MediationRewardVideoAdLoadListener = "com.ss.union.sdk.ad_mediation.LGMediationAdService$MediationRewardVideoAdListener";

        public const string Interface_MediationRewardVideoAd_InteractionCallback = "com.ss.union.sdk.ad_mediation.type.LGMediationAdRewardVideoAd$InteractionCallback";

        public const string Interface_MediationFullScreenVideoAd_InteractionCallback = "com.ss.union.sdk.ad_mediation.type.LGMediationAdFullScreenVideoAd$InteractionCallback";
        public const string Interface_LoginGlobalCallback = "com.ss.union.login.sdk.callback.LGGlobalLoginCallback";

        public const string Interface_Redemption_InquireCallback = "com.ss.union.sdk.redeemcode.LGRedemptionCodeInquireCallback";
        public const string Interface_Redemption_ConfirmCallback = "com.ss.union.sdk.redeemcode.LGRedemptionCodeConfirmCallback";

        
        public const string Interface_Feedback_FeedbackCallback = "com.ss.union.login.sdk.callback.LGUserFeedbackCallback";

        /// <summary>
        /// Created when AndroidObjectFactory is first used. Every service that calls LGSDK static
        /// methods, such as getRedemptionService, shares this one class handle.
        /// </summary>
        public static readonly AndroidJavaClass LGSDK = new AndroidJavaClass("com.ss.union.game.sdk.LGSDK");

        /// <summary>
        /// Filled on the first successful GetActivity call and never refreshed afterwards, so a
        /// later currentActivity is not picked up.
        /// </summary>
        private static AndroidJavaObject activity;

        public static AndroidJavaObject GetActivity()
        {
            if (activity == null)
            {
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                Debug.Log("unityPlayer:" + unityPlayer);
                // Reads UnityPlayer's static currentActivity. If that is null, the cache stays
                // empty and the lookup repeats on the next call.
                activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                Debug.Log("unityPlayer activity:" + activity);
            }

            return activity;
        }
    }
}
