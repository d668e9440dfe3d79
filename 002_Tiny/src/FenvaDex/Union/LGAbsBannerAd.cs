/*
 * Abstract banner ad: load it with request parameters, show it at x and y, and remove it. The
 * public Actions are events that implementations raise.
 */
using System;
namespace FenvaDex.Union {

	public abstract class LGAbsBannerAd : LGBaseAd {

		public Action OnBannerAdLoaded;
		
		public Action OnAdShow_Interaction;
		
		public Action OnAdClicked_Interaction;
		
		public Action<string, string> OnAdClosed_Interaction;
		
		public Action OnAdOpened_Interaction;

		public abstract void LoadBannerAd(LGBannerAdRequestParams bannerAdRequestParams);

		public abstract void ShowBannerAd(int x, int y);

		public abstract void RemoveBannerAd();
	}
}
