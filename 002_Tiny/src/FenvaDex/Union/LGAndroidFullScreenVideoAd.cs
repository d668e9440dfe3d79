/*
 * Loads and shows a full-screen video ad through the Java mediation service, and raises the C#
 * events of LGAbsFullScreenVideoAd. LoadFullScreenAd hands a FullScreenVideoAdLoadCallback proxy
 * to the service, whose onFullVideoAdLoad and onFullVideoCached store the Java ad in
 * androidFullScreenAd. Both ShowFullScreenAd overloads need that ad before they attach a
 * FullScreenVideoAdInteractionCallback and show. Java calls go through runOnUiThread, and each C#
 * event goes through UnityDispatcher.PostTask rather than running on the Java thread that called
 * the proxy.
 */
using LitJson;
using FenvaDex.Union;
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// Android 全屏视频广告
    /// </summary>
    public class LGAndroidFullScreenVideoAd : LGAbsFullScreenVideoAd
    {
        // 加载回调
        private FullScreenVideoAdLoadCallback adLoadListener;
        /// <summary>
        /// Replaced by a new proxy on every show call, so Dispose detaches only the latest one.
        /// </summary>
        private FullScreenVideoAdInteractionCallback adInteractionListener;
        /// <summary>
        /// Set by the load proxy when the ad loads and again when it is cached, and cleared by
        /// Dispose; null means nothing is ready to show.
        /// </summary>
        private AndroidJavaObject androidFullScreenAd;

        /// <summary>
        /// 释放广告监听回调
        /// </summary>
        public override void Dispose()
        {
            // Detaching a proxy nulls its back-reference, so events that Java delivers after
            // Dispose are ignored by the proxy's null checks.
            if (adLoadListener != null) {
                adLoadListener.Dispose();
                adLoadListener = null;
            }
            if (adInteractionListener != null) {
                adInteractionListener.Dispose();
                adInteractionListener = null;
            }
            if (androidFullScreenAd != null) {
                androidFullScreenAd.Call("destroy");
                androidFullScreenAd = null;
            }
        }

        /// <summary>
        /// 加载全屏广告
        /// </summary>
        public override void LoadFullScreenAd(LGFullScreenVideoAdRequestParams fullScreenVideoAdRequestParams)
        {
            AndroidJavaRunnable runnable = delegate ()
            {
                // The request DTO is built on the UI thread inside the runnable, together with a
                // fresh load proxy that replaces any earlier one.
                adLoadListener = new FullScreenVideoAdLoadCallback(this);
                LGAndroidAdObjectFactory.GetMediationAdService().Call("loadFullScreenVideoAd", LGAndroidCoreObjectFactory.GetActivity(), CSharpParamsToAndroidJavaObjectHelper.MediationFullScreenVideoAdDTO(fullScreenVideoAdRequestParams), adLoadListener);
            };

            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        /// <summary>
        /// 展示全屏广告
        /// </summary>
        public override void ShowFullScreenAd()
        {
            // Showing needs an ad from an earlier load, and without one the call only logs and
            // raises no event.
            if (androidFullScreenAd != null)
            {
                AndroidJavaRunnable runnable = delegate ()
                {
                    // The interaction proxy is attached before the show call, so the show, click,
                    // close, complete, error and skip events reach this instance.
                    adInteractionListener = new FullScreenVideoAdInteractionCallback(this);
                    androidFullScreenAd.Call("setInteractionCallback", adInteractionListener);
                    androidFullScreenAd.Call("showFullScreenVideoAd", LGAndroidCoreObjectFactory.GetActivity());
                };

                LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
            }
            else 
            {
                Log.E("androidFullScreenAd is null...");
            }
            
        }


        /// <summary>
        /// 展示全屏广告
        /// </summary>
        /// <param name="adShowParam"></param>
        public override void ShowFullScreenAd(LGShowAdParams adShowParam)
        {
            if (androidFullScreenAd != null)
            {
                AndroidJavaRunnable runnable = delegate ()
                {
                    adInteractionListener = new FullScreenVideoAdInteractionCallback(this);
                    androidFullScreenAd.Call("setInteractionCallback", adInteractionListener);
                    // The C# scene type becomes the Java enum constant of the same name, which is
                    // passed with CustomRitScenes to the three-argument Java show method.
                    var ritScenesTypeObj = CSharpParamsToAndroidJavaObjectHelper.RitScenesTypeEnumObj(adShowParam);
                    androidFullScreenAd.Call("showFullScreenVideoAd", LGAndroidCoreObjectFactory.GetActivity(), ritScenesTypeObj, adShowParam.CustomRitScenes);
                };

                LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
            }
            else
            {
                Log.E("androidFullScreenAd is null...");
            }            
        }

        /// <summary>
        /// Receives the Java load results and holds the owning ad until Dispose clears it.
        /// </summary>
        private class FullScreenVideoAdLoadCallback : AndroidJavaProxy, IDisposable
        {
            private LGAndroidFullScreenVideoAd fullScreenVideoAd;
            public FullScreenVideoAdLoadCallback(LGAndroidFullScreenVideoAd ad) : base("com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationFullScreenVideoAdListener")
            { 
                this.fullScreenVideoAd = ad;
            }

            /// <summary>
            /// Load errors pass the Java code and message through unchanged.
            /// </summary>
            public void onError(int code, string message)
            {
                if (fullScreenVideoAd != null && fullScreenVideoAd.OnLoadError != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        fullScreenVideoAd.OnLoadError(code, message);
                    });
                }
            }

            public void onFullVideoAdLoad(AndroidJavaObject ad)
            {
                 // 全屏广告 素材加载完成的回调。
                if (fullScreenVideoAd == null) return;
                // The previous Java ad is destroyed before the new one is stored, so a repeated
                // load keeps only the latest ad.
                if (fullScreenVideoAd.androidFullScreenAd != null) fullScreenVideoAd.androidFullScreenAd.Call("destroy");
                fullScreenVideoAd.androidFullScreenAd = ad;
                if (fullScreenVideoAd != null && fullScreenVideoAd.OnFullScreenVideoAdLoaded != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        fullScreenVideoAd.OnFullScreenVideoAdLoaded();
                    });
                }
            }

            public void onFullVideoCached(AndroidJavaObject ad)
            {
                // 全屏广告  视频资源缓存到本地的回调 在 onFullVideoAdLoad 之后。
                if (fullScreenVideoAd == null) return;
                // The ad passed with the cached callback overwrites the stored reference, so the
                // show calls use the object that Java delivered last.
                fullScreenVideoAd.androidFullScreenAd = ad;
                if (fullScreenVideoAd != null && fullScreenVideoAd.OnFullScreenVideoAdCached != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        fullScreenVideoAd.OnFullScreenVideoAdCached();
                    });
                }
            }

            public void Dispose()
            {
                this.fullScreenVideoAd = null;
            }
        }

        /// <summary>
        /// Maps each Java interaction callback to one C# event of the owning ad. Each event is
        /// queued through UnityDispatcher.PostTask only if a handler is assigned at the moment Java
        /// calls in.
        /// </summary>
        private class FullScreenVideoAdInteractionCallback : AndroidJavaProxy, IDisposable
        {
            private LGAndroidFullScreenVideoAd fullScreenVideoAd;
            public FullScreenVideoAdInteractionCallback(LGAndroidFullScreenVideoAd ad) : base("com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdFullScreenVideoAd$InteractionCallback")
            {
                this.fullScreenVideoAd = ad;
            }

            public void onFullVideoAdShow()
            {
                // 全屏广告视频显示回调。
                if (fullScreenVideoAd != null && fullScreenVideoAd.OnAdShow_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        fullScreenVideoAd.OnAdShow_Interaction();
                    });
                }
            }

            public void onFullVideoAdClick()
            {
                // 全屏广告视频点击回调
                if (fullScreenVideoAd != null && fullScreenVideoAd.OnVideoAdClick_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        fullScreenVideoAd.OnVideoAdClick_Interaction();
                    });
                }
            }

            public void onFullVideoAdClosed()
            {
                // 全屏广告关闭回调
                if (fullScreenVideoAd != null && fullScreenVideoAd.OnAdClose_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        fullScreenVideoAd.OnAdClose_Interaction();
                    });
                }
            }

            public void onVideoComplete()
            {
                // 全屏广告视频播放完成。
                if (fullScreenVideoAd != null && fullScreenVideoAd.OnVideoComplete_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        fullScreenVideoAd.OnVideoComplete_Interaction();
                    });
                }
            }

            /// <summary>
            /// A playback failure carries no code or message from Java, so OnVideoError_Interaction
            /// takes no arguments.
            /// </summary>
            public void onVideoError()
            {
                // 全屏广告视频播放失败
                if (fullScreenVideoAd != null && fullScreenVideoAd.OnVideoError_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        fullScreenVideoAd.OnVideoError_Interaction();
                    });
                }
            }

            public void onSkippedVideo()
            {
                // 全屏广告 点击跳过回调
                if (fullScreenVideoAd != null && fullScreenVideoAd.OnSkippedVideo_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        fullScreenVideoAd.OnSkippedVideo_Interaction();
                    });
                }
            }
            /// <summary>
            /// Clearing the owner turns every later callback from Java into a no-op.
            /// </summary>
            public void Dispose()
            {
                this.fullScreenVideoAd = null;
            }
        }
    }
}
