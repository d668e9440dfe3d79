/*
 * Declares loading for reward and full-screen mediation ads, plus the static handlers that receive
 * load outcomes. Because the handlers are static, they are shared by every instance and every load
 * in flight.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class AbsMediationAdService
    {
        /// <summary>
        /// Android_MediationRewardVideoAdLoadCallback raises the first three handlers, checking
        /// each one for null first.
        /// </summary>
        public static Action<int, string> Mediation_RewardVideoAd_OnError;
        public static Action<AbsMediationRewardVideoAd> Mediation_RewardVideoAd_OnRewardVideoAdLoad;
        public static Action<AbsMediationRewardVideoAd> Mediation_RewardVideoAd_OnRewardVideoAdCached;
        public static Action<int, string> Mediation_FullScreenVideoAd_OnError;
        public static Action<AbsMediationFullScreenVideoAd> Mediation_FullScreenVideoAd_OnFullScreenVideoAdLoad;
        public static Action<AbsMediationFullScreenVideoAd> Mediation_FullScreenVideoAd_OnFullScreenVideoAdCached;


        public abstract void LoadRewardVideoAd(LGMediationRewardVideoAdDTO mediationRewardVideoAdDto);

        public abstract void LoadFullScreenVideoAd(LGMediationFullScreenVideoAdDTO mediationFullScreenVideoAdDto);
    }
}
