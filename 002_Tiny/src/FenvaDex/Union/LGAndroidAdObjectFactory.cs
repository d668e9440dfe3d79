/*
 * Holds the fully qualified Java class and interface names that the ad code constructs or
 * implements as proxies, and gives access to the Java mediation ad service. The DTO names go to
 * the parameter helper, which constructs them. The banner, full-screen and tools classes call
 * GetMediationAdService for each load or setting.
 */
using LitJson;
using FenvaDex.Union;
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// Android 广告对象工厂
    /// </summary>
    public static class LGAndroidAdObjectFactory
    {
        /// <summary>
        /// Created during static initialization, before GetMediationAdService first uses it;
        /// reading only the const names does not need it, because constants are compiled into the
        /// code that reads them.
        /// </summary>
        private static readonly AndroidJavaClass LGAdManager = new AndroidJavaClass("com.ss.union.game.sdk.ad.LGAdManager");

        // Object: FullScreenVideoDTO 对象
        public const string Object_MediationAd_FullScreenVideoDTO = "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdFullScreenVideoAdDTO";
        // Object: RewardVideoAdDTO 对象
        public const string Object_MediationAd_RewardVideoAdDTO = "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdRewardVideoAdDTO";
        // Object：BannerAdDTO 对象
        public const string Object_MediationAd_BannerAdDTO = "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdNativeBannerAdDTO";
        // Object: SplashAdDTO 对象
        public const string Object_MediationAd_SplashAdDTO = "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdSplashAdDTO";
        // Object：Image Size
        public const string Object_MediationAd_ImageSizeDTO = "com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdBaseConfigAdDTO$ExpectedImageSize";

        //----------------接口--------------

        // Interface: LGMediation *AdListener 全屏广告、激励视频广告、Banner广告、开屏广告的加载监听回调接口
        public const string Interface_MediationFullScreenVideoAdLoadListener = "com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationFullScreenVideoAdListener";
        /// <summary>
        /// The banner and full-screen proxy classes repeat these listener and callback names as
        /// literals in their base calls, so a renamed Java interface must be changed in both
        /// places.
        /// </summary>
        public const string Interface_MediationRewardVideoAdLoadListener = "com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationRewardVideoAdListener";
        // Interface RewardVideoAd 和 FullScreenVideoAd 的互动回调接口
        public const string Interface_MediationRewardVideoAd_InteractionCallback = "com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdRewardVideoAd$InteractionCallback";
        public const string Interface_MediationFullScreenVideoAd_InteractionCallback = "com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdFullScreenVideoAd$InteractionCallback";
        public const string Interface_MediationBannerAdLoadListener = "com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationBannerAdListener";
        public const string Interface_MediationBanner_InteractionCallback = "com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdBannerAd$InteractionCallback";
        public const string Interface_MediationSplashAdLoadListener = "com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationSplashAdListener";
        public const string Interface_MediationSplash_InteractionCallback = "com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdSplashAd$InteractionCallback";

        // Enum: TTAdConstant.GroMoreRitScenes
        public const string Object_MediationGroMoreRitScenes = "com.fenvadex.msdk.api.TTAdConstant$GroMoreRitScenes";

        /// <summary>
        /// 三方聚合Service
        /// </summary>
        /// <returns></returns>
        public static AndroidJavaObject GetMediationAdService() 
        {
            // Looks up the service with a static Java call on every use, and nothing is cached on
            // the C# side.
            return LGAdManager.CallStatic<AndroidJavaObject>("getMediationAdService");
        }
    }
}
