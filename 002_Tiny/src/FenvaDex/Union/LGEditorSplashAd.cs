/*
 * Splash implementation whose load and show do nothing and raise no callback.
 */
namespace FenvaDex.Union {
	public class LGEditorSplashAd : LGAbsSplashAd {

		public override void Dispose() {}

		public override void LoadSplashAd(LGSplashAdRequestParams requestParams) {}

		public override void ShowSplashAd() {}
	}
}
