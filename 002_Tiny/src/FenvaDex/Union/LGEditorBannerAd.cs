/*
 * Banner implementation in which every method does nothing, so no callback is ever raised.
 */
namespace FenvaDex.Union {
	public class LGEditorBannerAd : LGAbsBannerAd {

		public override void Dispose() {}

		public override void LoadBannerAd(LGBannerAdRequestParams bannerAdRequestParams) {}

		public override void ShowBannerAd(int x, int y) {}

		public override void RemoveBannerAd() {}
	}
}
