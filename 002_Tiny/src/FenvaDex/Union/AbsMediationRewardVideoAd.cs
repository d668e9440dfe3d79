/*
 * Base type for a loaded reward-video mediation ad. showRewardVideoAd is its single action, and
 * outcomes arrive through the static handlers, which all instances share.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class AbsMediationRewardVideoAd : BaseMediationAd
    {
        public static Action MediationRewardAd_OnRewardedAdShow_Interaction;
        public static Action MediationRewardAd_OnRewardedAdClosed_Interaction;
        /// <summary>
        /// This is the only handler that carries data: a bool, a float and a string.
        /// </summary>
        public static Action<bool, float, string> MediationRewardAd_OnRewardVerify_Interaction;
        public static Action MediationRewardAd_OnVideoError_Interaction;
        public static Action MediationRewardAd_OnRewardClick_Interaction;
        
        public static Action Android_MediationRewardAd_OnVideoComplete_Interaction;
        public static Action Android_MediationRewardAd_onSkippedVideo_Interaction;
        
        public abstract void showRewardVideoAd();
    }
}
