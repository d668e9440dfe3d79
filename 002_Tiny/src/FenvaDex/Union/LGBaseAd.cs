using System;

namespace FenvaDex.Union {

    public abstract class LGBaseAd : IDisposable {

        public const string AD_TAG = "LG_AD_";
        /// <summary>
        /// 广告加载出错时的回调
        ///
        /// 异常加载字段：
        /// 1001 参数错误
        /// 1002 不是可用android app (iOS平台错误码)
        /// 1003 包名错误
        /// 1004 签名问题
        ///
        /// 400	应用在本平台已经下线！ (Android 平台错误码)
        /// 401	应用和广告位不匹配 (Android 平台错误码)
        /// 501	城市限制 (Android 平台错误码)
        /// 502	此广告位一天请求次数已达上限 (Android 平台错误码)
        /// 503	没有配置此广告位 (Android 平台错误码)
        /// </summary>
        public Action<int, string> OnLoadError;

        public abstract void Dispose();
    }
}
