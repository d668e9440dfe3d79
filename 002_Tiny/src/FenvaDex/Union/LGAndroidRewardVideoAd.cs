/*
 * Android reward video ad that bridges to a Java mediation service through Unity's JNI helpers.
 * LoadRewardAd runs on the Android UI thread and hands over a load proxy. When Java reports the ad
 * as loaded or cached, that proxy stores the Java ad object, which both ShowRewardAd overloads
 * require. Each show attaches a new interaction proxy. Every Java callback is reposted with
 * UnityDispatcher.PostTask before a public Action is invoked. Dispose detaches both proxies and
 * destroys the Java ad.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union {
    public class LGAndroidRewardVideoAd : LGAbsRewardVideoAd {

        /// <summary>
        /// Kept so that Dispose can clear the proxy's back-reference. It is replaced on each load.
        /// </summary>
        private RewardVideoAdLoadCallback adLoadListener;
        private RewardVideoAdInteractionCallback adInteractionListener;
        /// <summary>
        /// The Java ad handed over by the load proxy. It is null until onRewardVideoAdLoad or
        /// onRewardVideoCached arrives, and null again after Dispose.
        /// </summary>
        private AndroidJavaObject androidRewardVideoAd;

        /// <summary>
        /// The proxies are only detached, not unregistered from Java. With their back-reference
        /// cleared, any later Java call on them raises nothing.
        /// </summary>
        public override void Dispose() { 
            if (adLoadListener != null) {
                adLoadListener.Dispose();
                adLoadListener = null;
            }
            if (adInteractionListener != null) {
                adInteractionListener.Dispose();
                adInteractionListener = null;
            }
            if (androidRewardVideoAd != null) {
                androidRewardVideoAd.Call("destroy");
                androidRewardVideoAd = null;
            }
        }

        /// <summary>
        /// Returns at once. The request is made later on the UI thread, so a failure can surface
        /// only through OnLoadError.
        /// </summary>
        public override void LoadRewardAd(LGRewardVideoAdRequestParams rewardVideoAdRequestParams) {
            var runnable = new AndroidJavaRunnable(() => {
                try {
                    adLoadListener = new RewardVideoAdLoadCallback(this);
                    var activity = LGAndroidCoreObjectFactory.GetActivity();
                    LGAndroidAdObjectFactory.GetMediationAdService().Call("loadRewardVideoAd", activity, CSharpParamsToAndroidJavaObjectHelper.MediationRewardVideoAdDTO(rewardVideoAdRequestParams), adLoadListener);
                } catch (Exception e) {
                    Log.E("loadRewardVideoAd failed: " + e);
                    // Any exception from building the DTO or calling Java is reported as code -1
                    // with the exception message, posted to the Unity side.
                    if (OnLoadError != null) {
                        UnityDispatcher.PostTask(() => {
                            OnLoadError(-1, e.Message);
                        });
                    }
                }
            });
            // The Java Activity's runOnUiThread executes the runnable on Android's main thread.
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        /// <summary>
        /// Requires a completed load. Without a Java ad, this method only logs an error and raises
        /// no callback.
        /// </summary>
        public override void ShowRewardAd() {
            if (androidRewardVideoAd != null) {
                var runnable = new AndroidJavaRunnable(() => {
                    try {
                        // The interaction callback is set before showRewardVideoAd so that show,
                        // click, close and reward events from this showing are delivered.
                        adInteractionListener = new RewardVideoAdInteractionCallback(this);
                        androidRewardVideoAd.Call("setInteractionCallback", adInteractionListener);
                        var activity = LGAndroidCoreObjectFactory.GetActivity();
                        androidRewardVideoAd.Call("showRewardVideoAd", activity);
                    } catch (Exception e)   {
                        Log.E("showRewardVideoAd failed: " + e);
                        // Show failures are reported through OnVideoError_Interaction rather than
                        // OnLoadError.
                        if (OnVideoError_Interaction != null) {
                            UnityDispatcher.PostTask(() => {
                                OnVideoError_Interaction();
                            });
                        }
                    }
                });
                LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
            } else {
                Log.E("androidRewardVideoAd is null...");
            }
        }

        /// <summary>
        /// The same flow as ShowRewardAd, but the scene type is converted to a Java enum and
        /// passed, along with CustomRitScenes, to showRewardVideoAd.
        /// </summary>
        public override void ShowRewardAd(LGShowAdParams showAdParams) {
            if (androidRewardVideoAd != null)
            {
                var runnable = new AndroidJavaRunnable(() => {
                    adInteractionListener = new RewardVideoAdInteractionCallback(this);
                    androidRewardVideoAd.Call("setInteractionCallback", adInteractionListener);
                    AndroidJavaObject ritScenesType = CSharpParamsToAndroidJavaObjectHelper.RitScenesTypeEnumObj(showAdParams);
                    var activity = LGAndroidCoreObjectFactory.GetActivity();
                    androidRewardVideoAd.Call("showRewardVideoAd", activity, ritScenesType, showAdParams.CustomRitScenes);
                });
                LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
            }
            else
            {
                Log.E("androidRewardVideoAd is null...");
            }
        }

        /// <summary>
        /// A proxy for the Java load listener interface named in the base call. Unity dispatches
        /// Java calls to C# methods by name, so these method names and signatures must match that
        /// interface.
        /// </summary>
        private class RewardVideoAdLoadCallback : AndroidJavaProxy, IDisposable {

            private LGAndroidRewardVideoAd rewardVideoAd;

            public RewardVideoAdLoadCallback(LGAndroidRewardVideoAd ad)
                : base(
                    "com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationRewardVideoAdListener") {
                rewardVideoAd = ad;
            }

            /// <summary>
            /// The Java error code and message reach OnLoadError unchanged.
            /// </summary>
            public void onError(int code, string message) {
                if (rewardVideoAd != null && rewardVideoAd.OnLoadError != null) {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.OnLoadError(code, message);
                    });
                }
            }

            /// <summary>
            /// The ad is stored before the event is posted, so ShowRewardAd already works when
            /// OnRewardAdLoaded runs.
            /// </summary>
            public void onRewardVideoAdLoad(AndroidJavaObject ad) {
                if (rewardVideoAd != null) {
                    rewardVideoAd.androidRewardVideoAd = ad;
                }
                if (rewardVideoAd != null && rewardVideoAd.OnRewardAdLoaded != null) {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.OnRewardAdLoaded();
                    });
                }
            }

            /// <summary>
            /// Stores the ad again. Either this notification or the load notification is enough to
            /// make the ad showable.
            /// </summary>
            public void onRewardVideoCached(AndroidJavaObject ad) {
                if (rewardVideoAd != null) {
                    rewardVideoAd.androidRewardVideoAd = ad;
                }
                if (rewardVideoAd != null && rewardVideoAd.OnRewardAdCached != null) {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.OnRewardAdCached();
                    });
                }
            }

            /// <summary>
            /// Clearing the owner turns every later Java callback on this proxy into a no-op.
            /// </summary>
            public void Dispose() {
                rewardVideoAd = null;
            }
        }

        /// <summary>
        /// A proxy for the Java ad's interaction callback, created anew for each show. Each method
        /// forwards one event to the matching public Action on the Unity side.
        /// </summary>
        private class RewardVideoAdInteractionCallback : AndroidJavaProxy, IDisposable {

            private LGAndroidRewardVideoAd rewardVideoAd;

            public RewardVideoAdInteractionCallback(LGAndroidRewardVideoAd ad)
                : base(
                    "com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdRewardVideoAd$InteractionCallback") {
                rewardVideoAd = ad;
            }

            public void onRewardedAdShow() {
                if (rewardVideoAd != null && rewardVideoAd.OnAdShow_Interaction != null) {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.OnAdShow_Interaction();
                    });
                }
            }

            public void onRewardClick() {
                if (rewardVideoAd != null && rewardVideoAd.OnAdClick_Interaction != null) {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.OnAdClick_Interaction();
                    });
                }
            }

            public void onRewardedAdClosed() {
                if (rewardVideoAd != null && rewardVideoAd.OnAdClose_Interaction != null)
                {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.OnAdClose_Interaction();
                    });
                }
            }

            /// <summary>
            /// Video completion and skipping are Android-only events, raised through the Actions
            /// with the Android_ prefix.
            /// </summary>
            public void onVideoComplete() {
                if (rewardVideoAd != null && rewardVideoAd.Android_OnVideoComplete_Interaction != null) {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.Android_OnVideoComplete_Interaction();
                    });
                }
            }

            public void onVideoError() {
                if (rewardVideoAd != null && rewardVideoAd.OnVideoError_Interaction != null) {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.OnVideoError_Interaction();
                    });
                }
            }

            /// <summary>
            /// The verification flag, amount and reward name from Java are passed unchanged into
            /// OnRewardAdVerify_Interaction.
            /// </summary>
            public void onRewardVerify(bool rewardVerify, float rewardAmount, string rewardName) {
                if (rewardVideoAd != null && rewardVideoAd.OnRewardAdVerify_Interaction != null) {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.OnRewardAdVerify_Interaction(rewardVerify, rewardAmount, rewardName);
                    });
                }
            }

            public void onSkippedVideo() {
                if (rewardVideoAd != null && rewardVideoAd.Android_OnSkippedVideo_Interaction != null)
                {
                    UnityDispatcher.PostTask(() => {
                        rewardVideoAd.Android_OnSkippedVideo_Interaction();
                    });
                }
            }

            public void Dispose() {
                rewardVideoAd = null;
            }
        }

    }
}
