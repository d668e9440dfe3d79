/*
 * Android splash ad that wraps a Java mediation splash ad through Unity JNI proxies. LoadSplashAd
 * runs on the Android UI thread and registers a load proxy. onSplashAdLoad stores the Java ad,
 * which ShowSplashAd then uses together with a new interaction proxy. Java callbacks are reposted
 * with UnityDispatcher.PostTask before the public Actions run. Dispose detaches the proxies and
 * destroys the Java ad.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union {
	public class LGAndroidSplashAd : LGAbsSplashAd {
		private SplashAdLoadCallback adLoadListener;
		private AndroidJavaObject androidSplashAd;
		private SplashAdInteractionCallback adInteractionListener;

		/// <summary>
		/// A log prefix built from LGBaseAd.AD_TAG. It is used only in exception logs.
		/// </summary>
		private static string TAG_BANNER = LGBaseAd.AD_TAG + "Splash";
		/// <summary>
		/// The method names match the Java listener interface named in the base call, because Unity
		/// dispatches proxy calls by name.
		/// </summary>
		class SplashAdLoadCallback : AndroidJavaProxy,IDisposable {
			private LGAndroidSplashAd lgAndroidSplashAd;

			public SplashAdLoadCallback(LGAndroidSplashAd lgAndroidSplashAd) : base(
				"com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationSplashAdListener") {
				this.lgAndroidSplashAd = lgAndroidSplashAd;
			}

			public void onError(int code, string message) {
				if (lgAndroidSplashAd != null && lgAndroidSplashAd.OnLoadError != null) {
					UnityDispatcher.PostTask(() => {
						lgAndroidSplashAd.OnLoadError(code, message);
					});
				}
			}

			/// <summary>
			/// A timeout is reported through AndroidOnTimeout, not through OnLoadError.
			/// </summary>
			public void onTimeout() {
				if (lgAndroidSplashAd != null &&  lgAndroidSplashAd.AndroidOnTimeout!=null) {
					UnityDispatcher.PostTask(() => {
						lgAndroidSplashAd.AndroidOnTimeout();
					});
				}
			}

			/// <summary>
			/// The Java ad is stored only while the proxy is still attached, so a load that
			/// finishes after Dispose is dropped.
			/// </summary>
			public void onSplashAdLoad(AndroidJavaObject androidJavaObject) {
				if (lgAndroidSplashAd != null) {
					lgAndroidSplashAd.androidSplashAd = androidJavaObject;
					if (lgAndroidSplashAd.OnSplashAdLoaded != null) {
						UnityDispatcher.PostTask(() => {
							lgAndroidSplashAd.OnSplashAdLoaded();
						});
					}
				}
			}

			public void Dispose() {
				lgAndroidSplashAd = null;
			}
		}

		/// <summary>
		/// Forwards show, click, skip and dismiss events. Skip goes to
		/// Android_OnSkipClick_Interaction and dismiss goes to OnDidClose_Interaction.
		/// </summary>
		class SplashAdInteractionCallback : AndroidJavaProxy, IDisposable {
			private LGAndroidSplashAd lgAndroidSplashAd;

			public SplashAdInteractionCallback(LGAndroidSplashAd lgAndroidSplashAd) : base(
				"com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdSplashAd$InteractionCallback") {
				this.lgAndroidSplashAd = lgAndroidSplashAd;
			}

			public void onAdShow() {
				if (lgAndroidSplashAd != null && lgAndroidSplashAd.OnWillVisible_Interaction != null) {
					UnityDispatcher.PostTask(() => {
						lgAndroidSplashAd.OnWillVisible_Interaction();
					});
				}
			}

			public void onAdClicked() {
				if (lgAndroidSplashAd != null && lgAndroidSplashAd.OnDidClick_Interaction != null) {
					UnityDispatcher.PostTask(() => {
						lgAndroidSplashAd.OnDidClick_Interaction();
					});
				}
			}

			public void onAdSkip() {
				if (lgAndroidSplashAd != null && lgAndroidSplashAd.Android_OnSkipClick_Interaction != null) {
					UnityDispatcher.PostTask(() => {
						lgAndroidSplashAd.Android_OnSkipClick_Interaction();
					});
				}
			}

			public void onAdDismiss() {
				if (lgAndroidSplashAd != null && lgAndroidSplashAd.OnDidClose_Interaction != null) {
					UnityDispatcher.PostTask(() => {
						lgAndroidSplashAd.OnDidClose_Interaction();
					});
				}
			}

			public void Dispose() {
				lgAndroidSplashAd = null;
			}
		}

		/// <summary>
		/// Clearing the proxies' back-references turns later Java callbacks into no-ops. The Java
		/// ad is then destroyed and released.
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

			if (androidSplashAd != null) {
				androidSplashAd.Call("destroy");
				androidSplashAd = null;
			}
		}

		public override void LoadSplashAd(LGSplashAdRequestParams requestParams) {
			AndroidJavaRunnable runnable = new AndroidJavaRunnable(() => {
				try {
					adLoadListener = new SplashAdLoadCallback(this);
					LGAndroidAdObjectFactory.GetMediationAdService().Call("loadSplashAd",
						LGAndroidCoreObjectFactory.GetActivity(), 
						CSharpParamsToAndroidJavaObjectHelper.MediationSplashAdDTO(requestParams), adLoadListener);
				} catch (Exception e) {
					Log.E(TAG_BANNER + "_LoadSplashAd exception " +e);
					if (OnLoadError != null) {
						// The message is copied out before posting, and OnLoadError is checked
						// again when the task runs, because it could be cleared in between.
						string message = e.Message;
						UnityDispatcher.PostTask(() => {
							if (OnLoadError != null) {
								OnLoadError(-1, message);
							}
						});
					}
				}
			});
			LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
		}

		/// <summary>
		/// Must follow a completed load, since it calls androidSplashAd directly. Any exception,
		/// including one caused by a missing ad, is only logged and raises no callback.
		/// </summary>
		public override void ShowSplashAd() {
			AndroidJavaRunnable runnable = new AndroidJavaRunnable(() => {
				try {
					adInteractionListener = new SplashAdInteractionCallback(this);
					androidSplashAd.Call("setInteractionCallback", adInteractionListener);
					androidSplashAd.Call("showAd", LGAndroidCoreObjectFactory.GetActivity());
				} catch (Exception e) {
					Log.E(TAG_BANNER + "_ShowSplashAd exception " +e);
				}
			});
			LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
		}
	}
}
