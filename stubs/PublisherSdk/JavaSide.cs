// Stands in for the publisher SDK's Java side and the Unity activity it runs in. Register() binds
// each Java class name the SDK's C# layer reaches through the Android bridge to the C# class here
// that answers for it; the host calls it at start, before any SDK class is touched.
using UnityEngine;

namespace PublisherSdk
{
    public static class JavaSide
    {
        public static void Register()
        {
            AndroidJavaClass.Register("com.unity3d.player.UnityPlayer", typeof(UnityPlayer));
            AndroidJavaClass.Register("com.ss.union.game.sdk.core.LGSDKCore", typeof(SdkCore));
            AndroidJavaClass.Register("com.ss.union.game.sdk.LGSDK", typeof(Sdk));
            AndroidJavaClass.Register("com.fenvadex.applog.AppLog", typeof(AppLog));
            AndroidJavaClass.Register("com.ss.union.game.sdk.core.applog.AppLogManager", typeof(AppLogManager));
            AndroidJavaClass.Register("com.ss.union.game.sdk.ad.LGAdManager", typeof(AdManager));
            AndroidJavaClass.Register("com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdRewardVideoAdDTO", typeof(RewardVideoAdDto));
            AndroidJavaClass.Register("com.ss.union.game.sdk.ad.ad_mediation.dto.LGMediationAdBaseConfigAdDTO$ExpectedImageSize", typeof(ExpectedImageSize));
            AndroidJavaClass.Register("com.ss.union.game.sdk.pay.LGPayManager", typeof(PayManager));
        }
    }
}
