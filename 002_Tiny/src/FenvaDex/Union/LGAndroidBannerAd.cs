/*
 * Loads, shows and removes a banner ad through the Java mediation service, and raises the C#
 * events of LGAbsBannerAd for its load and interaction callbacks. LoadBannerAd passes a
 * BannerAdLoadCallback proxy to the service, and the proxy's onBannerAdLoad stores the Java banner
 * in androidBannerAd. ShowBannerAd and RemoveBannerAd need that banner and only log without it.
 * Java calls are posted to the UI thread with runOnUiThread, and each C# event goes through
 * UnityDispatcher.PostTask instead of running on the Java thread that called the proxy.
 */
using LitJson;
using FenvaDex.Union;
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// Android Banner广告
    /// </summary>
    public class LGAndroidBannerAd : LGAbsBannerAd
    {
        static string TAG_BANNER = "LG_AD_Banner";

        // 加载回调
        private BannerAdLoadCallback adLoadListener;
        /// <summary>
        /// Set only by BannerAdLoadCallback.onBannerAdLoad and cleared by Dispose; null means no
        /// banner is loaded.
        /// </summary>
        private AndroidJavaObject androidBannerAd;
        // 交互回调
        private BannerAdInteractionCallback adInteractionListener;

        /// <summary>
        /// 释放横幅广告监听回调
        /// </summary>
        public override void Dispose()
        {
            // Disposing a proxy nulls its back-reference, so Java callbacks that arrive after this
            // point fail their null checks and raise nothing.
            if (adLoadListener != null) {
                adLoadListener.Dispose();
                adLoadListener = null;
            }
            if (adInteractionListener != null) {
                adInteractionListener.Dispose();
                adInteractionListener = null;
            }
            if (androidBannerAd != null)
            {
                androidBannerAd.Call("destroy");
                androidBannerAd= null;
            }
        }

        public override void LoadBannerAd(LGBannerAdRequestParams bannerAdRequestParams)
        {
            AndroidJavaRunnable runnable = delegate ()
            {
                try
                {
                    // A new load proxy is made for each load and replaces the field, so Dispose
                    // detaches only the latest one.
                    adLoadListener = new BannerAdLoadCallback(this);
                    LGAndroidAdObjectFactory.GetMediationAdService().Call("loadBannerAd", LGAndroidCoreObjectFactory.GetActivity(), CSharpParamsToAndroidJavaObjectHelper.MediaionBannerAdDTO(bannerAdRequestParams), adLoadListener);
                }
                catch (Exception e)
                {
                    // A failure while building the request or calling the service is reported as
                    // load error code -1 with the exception message.
                    Log.E(TAG_BANNER + "_LoadBannerAd exception " + e);
                    if (OnLoadError != null)
                    {
                        UnityDispatcher.PostTask(() =>
                        {
                            OnLoadError(-1, e.Message);
                        });
                    }
                }
            };
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override void ShowBannerAd(int x, int y)
        {
            // Showing needs a banner from an earlier successful load, and this check runs on the
            // calling thread before anything is posted.
            if (androidBannerAd == null) {
                Log.E(TAG_BANNER + "ShowBannerAd -- androidBannerAd is null... ");
                return;
            }
            AndroidJavaRunnable runnable = delegate ()
            {
                try
                {
                    // The interaction proxy is attached right before show, so the opened, shown,
                    // clicked and closed events reach this instance.
                    adInteractionListener = new BannerAdInteractionCallback(this);
                    androidBannerAd.Call("setInteractionCallback", adInteractionListener);
                    androidBannerAd.Call("show", LGAndroidCoreObjectFactory.GetActivity(), x, y);
                }
                catch (Exception e)
                {
                    Log.E(TAG_BANNER + "_ShowBannerAd exception " + e);
                }
            };
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override void RemoveBannerAd()
        {
            if (androidBannerAd == null) 
            {
                Log.E(TAG_BANNER + "RemoveBannerAd -- androidBannerAd is null... ");
                return;
            }

            AndroidJavaRunnable runnable = delegate ()
            {
                try
                {
                    // RemoveBannerAd leaves androidBannerAd set, so the Java banner is destroyed
                    // only by Dispose or by a later load.
                    androidBannerAd.Call("remove");
                }
                catch (Exception e)
                {
                    Log.E(TAG_BANNER + "_RemoveBannerAd exception " + e);
                }
            };
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        private class BannerAdInteractionCallback : AndroidJavaProxy, IDisposable
        {
            private LGAndroidBannerAd lgAndroidBannerAd;
            public BannerAdInteractionCallback(LGAndroidBannerAd lgAndroidBannerAd) : base("com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdBannerAd$InteractionCallback")
            { 
                this.lgAndroidBannerAd = lgAndroidBannerAd;
            }

            public void onAdOpened()
            {
                if (this.lgAndroidBannerAd != null && lgAndroidBannerAd.OnAdOpened_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        lgAndroidBannerAd.OnAdOpened_Interaction();
                    });
                }
            }

            public void onAdClosed()
            {
                if (this.lgAndroidBannerAd != null && lgAndroidBannerAd.OnAdClosed_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        // The closed event takes two strings, and this Java callback supplies
                        // none, so both are empty.
                        lgAndroidBannerAd.OnAdClosed_Interaction(string.Empty, string.Empty);
                    });
                }
            }

            public void onAdClicked()
            {
                if (this.lgAndroidBannerAd != null && lgAndroidBannerAd.OnAdClicked_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        lgAndroidBannerAd.OnAdClicked_Interaction();
                    });
                }
            }

            public void onAdShow()
            {
                if (this.lgAndroidBannerAd != null && lgAndroidBannerAd.OnAdShow_Interaction != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        lgAndroidBannerAd.OnAdShow_Interaction();
                    });
                }
            }

            /// <summary>
            /// No C# event exists for leaving the application, so this callback does nothing.
            /// </summary>
            public void onAdLeftApplication()
            {
            }

            public void Dispose()
            {
                this.lgAndroidBannerAd = null;
            }
        }

        private class BannerAdLoadCallback : AndroidJavaProxy, IDisposable
        {
            private LGAndroidBannerAd lgAndroidBannerAd;
            public BannerAdLoadCallback(LGAndroidBannerAd lgAndroidBannerAd) : base("com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationBannerAdListener")
            { 
                this.lgAndroidBannerAd = lgAndroidBannerAd;
            }

            public void onError(int code, string message)
            {
                if (lgAndroidBannerAd != null && lgAndroidBannerAd.OnLoadError != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        lgAndroidBannerAd.OnLoadError(code, message);
                    });
                }
            }

            public void onBannerAdLoad(AndroidJavaObject ad)
            {
                // After Dispose the back-reference is null, and a load result that arrives late is
                // dropped.
                if (lgAndroidBannerAd != null) 
                {
                    if (lgAndroidBannerAd.androidBannerAd != null)
                    {
                        // The previously loaded banner is destroyed before it is replaced, so each
                        // instance holds at most one Java banner.
                        lgAndroidBannerAd.androidBannerAd.Call("destroy");
                    }
                    lgAndroidBannerAd.androidBannerAd = ad;
                    if (lgAndroidBannerAd.OnBannerAdLoaded != null)
                    {
                        UnityDispatcher.PostTask(() =>
                        {
                            lgAndroidBannerAd.OnBannerAdLoaded();
                        });
                    }
                }
            }

            public void Dispose()
            {
                this.lgAndroidBannerAd = null;
            }
        }
    }
}
