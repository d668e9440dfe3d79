/*
 * Shared service, reached through Singeton, that creates ad objects. Each Create call returns a
 * new, unloaded Android implementation that the caller holds and disposes. BlockPersonalizedAds
 * creates a new tools object on every call.
 */
using UnityEngine;

namespace FenvaDex.Union {
	public class LGMediationAdService : Singeton<LGMediationAdService> {

		public void BlockPersonalizedAds(bool block) {
			new LGAndroidAdTools().BlockPersonalizedAds(block);
		}

		public LGAbsRewardVideoAd CreateRewardVideoAd() {
			return new LGAndroidRewardVideoAd();
		}

		public LGAbsFullScreenVideoAd CreateFullScreenVideoAd() {
			Log.D("CreateFullScreenVideoAd---");
			return new LGAndroidFullScreenVideoAd();
		}

		public LGAbsBannerAd CreateBannerAd() {
			Log.D("CreateBannerAd---");
			return new LGAndroidBannerAd();
		}

		public LGAbsSplashAd CreateSplashAd() {
			Log.D("CreateSplashAd---");
			return new LGAndroidSplashAd();
		}
	}
}
