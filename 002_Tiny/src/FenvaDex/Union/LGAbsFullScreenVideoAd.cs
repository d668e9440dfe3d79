/*
 * Abstract full-screen video ad. Callers load it with request parameters and then show it, with or
 * without placement parameters. Implementations report progress by invoking the public Action
 * fields, and load failures by invoking the OnLoadError field inherited from LGBaseAd.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class LGAbsFullScreenVideoAd : LGBaseAd
    {
        
        /** 此回调为 SDK 加载成功的回调， 广告素材和数据不一定加载完成，建议调用SDK load成功后，需要保存 LGMediationTTFullScreenVideoAd 对象， 然后尽早调用 setInteractionCallback(LGTTFullScreenVideoAd.InteractionCallback),需要在需要展示视频的时间点，调用 showFullScreenVideoAd(Activity activity) **/
        public Action OnFullScreenVideoAdLoaded;
        
        /** 全屏视频广告素材加载成功 此回调发生的情况 **/
        public Action OnFullScreenVideoAdCached;
        
        /** 全屏视频广告展示 **/
        public Action OnAdShow_Interaction;
        
        /** 全屏视频广告素材播放出错 **/
        public Action OnVideoError_Interaction;
        
        /** 全屏视频广告被点击 **/
        public Action OnVideoAdClick_Interaction;
        
        /** 全屏视频广告关闭回调 **/
        public Action OnAdClose_Interaction;
        
        /** 全屏视频广告素材播放完成 **/
        public Action OnVideoComplete_Interaction;
        
        /** 全屏视频广告的视频播放自动跳过回调 **/
        public Action OnSkippedVideo_Interaction;

        public abstract void LoadFullScreenAd(
            LGFullScreenVideoAdRequestParams fullScreenVideoAdRequestParams);

        public abstract void ShowFullScreenAd();
        
        /// <summary>
        /// The overload carries an LGShowAdParams, which gives a scene type and a custom scene
        /// string for the placement.
        /// </summary>
        public abstract void ShowFullScreenAd(LGShowAdParams adShowParam);
    }
}
