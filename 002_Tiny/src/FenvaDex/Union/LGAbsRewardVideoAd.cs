/*
 * Abstract reward video ad. Callers load it with reward request parameters and then show it, plain
 * or with scene parameters. Implementations raise the public Actions. For verification, the flag,
 * amount and reward name reported by the platform are passed into OnRewardAdVerify_Interaction.
 */
using System;

namespace FenvaDex.Union {
	public abstract class LGAbsRewardVideoAd : LGBaseAd {
		
		/** 此回调为 SDK 加载成功的回调，广告素材和数据不一定加载完成，建议调用SDK load成功后，需要保存 LGMediationTTRewardVideoAd 对象， 然后尽早调用 setInteractionCallback(LGTTFullScreenVideoAd.InteractionCallback),需要在需要展示视频的时间点，调用 showRewardVideoAd(Activity activity) **/
		public Action OnRewardAdLoaded;
		
		/** 激励视频广告素材加载成功的回调，此回调发生的情况 **/
		public Action OnRewardAdCached;
		
		/** 激励视频广告展示 **/
		public Action OnAdShow_Interaction;
		
		/** 激励视频广告关闭回调 **/
		public Action OnAdClose_Interaction;
		
		/** 激励视频广告激励校验回调 **/
		public Action<bool, float, string> OnRewardAdVerify_Interaction;
		
		/** 激励视频广告素材播放出错 **/
		public Action OnVideoError_Interaction;
		
		/** 激励视频广告被点击 **/
		public Action OnAdClick_Interaction;
		
		/** 激励视频广告素材播放完成（Android） **/
		public Action Android_OnVideoComplete_Interaction;
		
		/** 激励视频广告的视频播放自动跳过回调（Android） **/
		public Action Android_OnSkippedVideo_Interaction;

		public abstract void LoadRewardAd(LGRewardVideoAdRequestParams rewardVideoAdRequestParams);

		public abstract void ShowRewardAd();
		
		/// <summary>
		/// The scene-aware show. On Android, the scene type is converted to a Java enum and
		/// CustomRitScenes is passed along with it.
		/// </summary>
		public abstract void ShowRewardAd(LGShowAdParams adShowParams);
	}
}
