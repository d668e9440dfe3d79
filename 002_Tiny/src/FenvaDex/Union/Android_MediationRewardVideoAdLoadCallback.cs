/*
 * Receives the Java reward-video load listener's calls and passes each one to the matching static
 * handler on AbsMediationAdService. The work is posted through UnityDispatcher.PostTask, so game
 * handlers run from the dispatcher rather than inside the Java call.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class Android_MediationRewardVideoAdLoadCallback : AndroidJavaProxy
    {
        /// <summary>
        /// AndroidJavaProxy routes Java calls to these public methods by name, so renaming onError
        /// or the other methods silently stops delivery for that event.
        /// </summary>
        public Android_MediationRewardVideoAdLoadCallback(string javaInterface) : base(javaInterface)
        {
        }

        //加载失败
        public void onError(int code, string message)
        {
            UnityDispatcher.PostTask(() =>
            {
                // The handler is read when the posted task runs, not when Java called, so a
                // subscriber set or cleared in between decides the outcome; if it is null, the
                // event is dropped.
                if (AbsMediationAdService.Mediation_RewardVideoAd_OnError != null)
                {
                    AbsMediationAdService.Mediation_RewardVideoAd_OnError(code, message);
                }
            });
        }

        //加载完成
        public void onRewardVideoAdLoad(AndroidJavaObject ad)
        {
            // The Java ad object is wrapped before posting, so the lambda captures the C# wrapper
            // that the handler receives.
            Android_MediationRewardVideoAd rewardVideoAd = new Android_MediationRewardVideoAd(ad);
            UnityDispatcher.PostTask(() =>
            {
                if (AbsMediationAdService.Mediation_RewardVideoAd_OnRewardVideoAdLoad != null)
                {
                    AbsMediationAdService.Mediation_RewardVideoAd_OnRewardVideoAdLoad(rewardVideoAd);
                }
            });

        }

        //缓存成功
        public void onRewardVideoCached(AndroidJavaObject ad)
        {
            Android_MediationRewardVideoAd rewardVideoAd = new Android_MediationRewardVideoAd(ad);
            UnityDispatcher.PostTask(() =>
            {
                if (AbsMediationAdService.Mediation_RewardVideoAd_OnRewardVideoAdCached != null)
                {
                    AbsMediationAdService.Mediation_RewardVideoAd_OnRewardVideoAdCached(rewardVideoAd);
                }
            });
        }
    }
}
