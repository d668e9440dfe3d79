using System;

namespace FenvaDex.Union {
	public abstract class LGAbsSplashAd : LGBaseAd
	{
		/// <summary>
		/// 开屏广告加载完成回调
		/// </summary>
		public Action OnSplashAdLoaded;
		
		
		/// <summary>
		/// 开屏广告超时未返回
		/// </summary>
		public Action AndroidOnTimeout;

		/// <summary>
		/// 开屏广告展示的时候回调
		/// </summary>
		public Action OnWillVisible_Interaction;

		/// <summary>
		/// 开屏广告点击的时候回调
		/// </summary>
		public Action OnDidClick_Interaction;

		/// <summary>
		/// 开屏广告关闭的时候回调
		/// </summary>
		public Action OnDidClose_Interaction;

		/// <summary>
		/// 开屏广告关闭的时候回调(Android)
		/// </summary>
		public Action Android_OnSkipClick_Interaction;

		public abstract void LoadSplashAd(LGSplashAdRequestParams requestParams);

		public abstract void ShowSplashAd();
	}
}
