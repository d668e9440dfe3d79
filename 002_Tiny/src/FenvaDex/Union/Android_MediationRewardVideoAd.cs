/*
 * A loaded Java reward-video ad of the mediation service. showRewardVideoAd gives the Java ad an
 * interaction proxy and shows it on the UI thread; the proxy posts each playback event through
 * UnityDispatcher to the matching static handler of AbsMediationRewardVideoAd, read when the task
 * runs.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// Holds only the Java ad object passed to the constructor. Every show goes through that one
    /// reference.
    /// </summary>
    public class Android_MediationRewardVideoAd : AbsMediationRewardVideoAd
    {
        private AndroidJavaObject rewardVideoAd;

        public Android_MediationRewardVideoAd(AndroidJavaObject ad)
        {
            rewardVideoAd = ad;
        }

        /// <summary>
        /// The interaction proxy is set inside the same UI-thread task, just before the show call,
        /// so each call installs a fresh proxy before the ad appears.
        /// </summary>
        public override void showRewardVideoAd()
        {
            var runnable = new AndroidJavaRunnable(() =>
            {
                rewardVideoAd.Call("setInteractionCallback", new InteractionCallback());
                rewardVideoAd.Call("showRewardVideoAd", AndroidObjectFactory.GetActivity());
            });
            AndroidObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        /// <summary>
        /// Java finds these methods by name, so renaming any of them cuts the link for that event.
        /// </summary>
        private sealed class InteractionCallback : AndroidJavaProxy
        {
            public InteractionCallback() : base(AndroidObjectFactory.Interface_MediationRewardVideoAd_InteractionCallback)
            {
            }

            public void onRewardedAdShow()
            {
                Post(() => MediationRewardAd_OnRewardedAdShow_Interaction);
            }

            public void onRewardClick()
            {
                Post(() => MediationRewardAd_OnRewardClick_Interaction);
            }

            public void onRewardedAdClosed()
            {
                Post(() => MediationRewardAd_OnRewardedAdClosed_Interaction);
            }

            public void onVideoComplete()
            {
                Post(() => Android_MediationRewardAd_OnVideoComplete_Interaction);
            }

            public void onVideoError()
            {
                Post(() => MediationRewardAd_OnVideoError_Interaction);
            }

            public void onSkippedVideo()
            {
                Post(() => Android_MediationRewardAd_onSkippedVideo_Interaction);
            }

            /// <summary>
            /// This event carries three values, so it posts its own task instead of using Post. It
            /// still reads the handler only when the task runs.
            /// </summary>
            public void onRewardVerify(bool rewardVerify, float rewardAmount, string rewardName)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (MediationRewardAd_OnRewardVerify_Interaction != null)
                    {
                        MediationRewardAd_OnRewardVerify_Interaction(rewardVerify, rewardAmount, rewardName);
                    }
                });
            }

            /// <summary>
            /// Takes a function returning the handler, not the handler itself, so the static field
            /// is read when the posted task runs on the Unity side. A handler set or cleared
            /// between the Java event and that moment is the one that counts, and a null handler is
            /// skipped.
            /// </summary>
            private static void Post(Func<Action> handler)
            {
                UnityDispatcher.PostTask(() =>
                {
                    Action action = handler();
                    if (action != null)
                    {
                        action();
                    }
                });
            }
        }
    }
}
