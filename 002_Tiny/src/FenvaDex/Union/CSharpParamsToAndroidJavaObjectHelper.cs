/*
 * Builds the Java request objects that the mediation ad service expects, using the C# ad request
 * parameters. Each public builder starts from CreateAndSetBaseAndroidJavaObject, which constructs
 * the named Java class and copies the fields shared by every ad type. The builder then sets the
 * fields of its own ad type by Java field name. RitScenesTypeEnumObj is separate: it turns the C#
 * scene type into the matching Java enum constant for the show calls.
 */
using LitJson;
using FenvaDex.Union;
using UnityEngine;

namespace FenvaDex.Union
{
    public static class CSharpParamsToAndroidJavaObjectHelper
    {
        public static UnityEngine.AndroidJavaObject RitScenesTypeEnumObj(LGShowAdParams showAdParams)
        {
            // The C# enum member name is used as the Java static field name, so both enums must be
            // spelt the same; a member named A reads the static field A.
            string realType = showAdParams.RitScenesType.ToString();
            AndroidJavaClass enumClazz = new AndroidJavaClass(LGAndroidAdObjectFactory.Object_MediationGroMoreRitScenes);
            return enumClazz.GetStatic<AndroidJavaObject>(realType);
        }

        public static UnityEngine.AndroidJavaObject MediationFullScreenVideoAdDTO(LGFullScreenVideoAdRequestParams cSharpFullScreenVideoAdDto)
        {
            UnityEngine.AndroidJavaObject javaObject = CreateAndSetBaseAndroidJavaObject(LGAndroidAdObjectFactory.Object_MediationAd_FullScreenVideoDTO, cSharpFullScreenVideoAdDto);
            return javaObject;
        }

        public static UnityEngine.AndroidJavaObject MediationRewardVideoAdDTO(LGRewardVideoAdRequestParams cSharpRewardVideoAdDto)
        {
            UnityEngine.AndroidJavaObject javaObject = CreateAndSetBaseAndroidJavaObject(LGAndroidAdObjectFactory.Object_MediationAd_RewardVideoAdDTO, cSharpRewardVideoAdDto);
            // These strings are Java field names on the reward DTO, and a misspelt name is not
            // caught at compile time.
            javaObject.Set("userID", cSharpRewardVideoAdDto.userID);
            javaObject.Set("rewardName", cSharpRewardVideoAdDto.rewardName);
            javaObject.Set("rewardAmount", cSharpRewardVideoAdDto.rewardAmount);
            javaObject.Set("mediaExtra", cSharpRewardVideoAdDto.mediaExtra);
            return javaObject;
        }

        public static UnityEngine.AndroidJavaObject MediaionBannerAdDTO(LGBannerAdRequestParams bannerAdRequestParams)
        {
            UnityEngine.AndroidJavaObject javaObject = CreateAndSetBaseAndroidJavaObject(LGAndroidAdObjectFactory.Object_MediationAd_BannerAdDTO, bannerAdRequestParams);
            javaObject.Set("refreshTime", bannerAdRequestParams.refreshTime);
            javaObject.Set("allowShowCloseBtn", bannerAdRequestParams.allowShowCloseBtn);
            return javaObject;
        }

        public static UnityEngine.AndroidJavaObject MediationSplashAdDTO(LGSplashAdRequestParams splashAdRequestParams)
        {
            UnityEngine.AndroidJavaObject javaObject = CreateAndSetBaseAndroidJavaObject(LGAndroidAdObjectFactory.Object_MediationAd_SplashAdDTO, splashAdRequestParams);
            // 兜底广告代码位Id
            javaObject.Set("defaultAdRitId", splashAdRequestParams.defaultCodeId);
            // 开屏超时时间，单位毫秒
            javaObject.Set("timeOut", splashAdRequestParams.timeOut);
            return javaObject;
        }

        private static UnityEngine.AndroidJavaObject CreateAndSetBaseAndroidJavaObject(string className, LGBaseAdRequestParams baseConfigAdDto)
        {
            var javaObject = new AndroidJavaObject(className);
            javaObject.Set("context", LGAndroidCoreObjectFactory.GetActivity());
            javaObject.Set("codeID", baseConfigAdDto.codeId);
            // The expected image size is a separate Java object, built with width then height and
            // then stored in the DTO's expectedImageSize field.
            AndroidJavaObject imageSizeJavaObject = new AndroidJavaObject(LGAndroidAdObjectFactory.Object_MediationAd_ImageSizeDTO, baseConfigAdDto.expectedImageSize.Width, baseConfigAdDto.expectedImageSize.Height);
            javaObject.Set("expectedImageSize", imageSizeJavaObject);
            javaObject.Set("supDeepLink", baseConfigAdDto.supDeepLink);
            javaObject.Set("requestAdCount", baseConfigAdDto.requestAdCount);
            javaObject.Set("videoPlayOrientation", baseConfigAdDto.videoPlayOrientation);
            // The express flag is not a field: setCurrentIsExpressAd is called only when
            // isExpressAd is true, and nothing is called when it is false.
            if (baseConfigAdDto.isExpressAd) 
            {
                javaObject.Call("setCurrentIsExpressAd");
            }
            return javaObject;
        }
    }
}
