/*
 * Defines the contract that a platform real-name backend implements, plus the record that carries
 * anti-addiction data. The result callbacks are static fields, so every backend instance shares
 * them, and each new assignment replaces the previous listener. An LGAntiAddictionResult holds the
 * remaining play time for minors in seconds and whether the SDK shows its own popup.
 */
namespace FenvaDex.Union
{
    using System;
    using UnityEngine;
    

    /// <summary>
    /// 第三方接入者需实现的接口，用于封装平台特有的实名认证能力
    /// </summary>
    public abstract class LGAbsRealName : IDisposable
    {
        /// <summary>
        /// 防沉迷使用回调
        /// </summary>
        public static Action<LGAntiAddictionResult> GlobalAntiAddictionCallback;

        /// <summary>
        /// 实名认证成功回调
        /// </summary>
        public static Action<bool> GlobalRealNameSuccessCallback;

        /// <summary>
        /// 实名认证失败回调
        /// </summary>
        public static Action<int, string> GlobalRealNameFailCallback;

        /// <summary>
        /// 查询实名认证结果
        /// </summary>
        /// <param name="onSuccess">
        /// value1 为是否通过实名认证
        /// value2 为是否已满18岁
        /// </param>
        /// <param name="onFail">查询失败</param>
        public abstract void CheckDeviceRealName(Action<bool, bool> onSuccess = null, Action<int, string> onFail = null);

        /// <summary>
        /// 触发实名认证
        /// </summary>
        public abstract void RealNameAuth();

        /// <summary>
        /// LGRealNameService.Init forwards here, and LGSDKDevKit.Init reaches that only after
        /// initializing the base service.
        /// </summary>
        public abstract void Init();
        public abstract void Dispose();
    }

    /// <summary>
    /// 防沉迷信息
    /// </summary>
    public class LGAntiAddictionResult
    {
        /// <summary>
        /// 未成年可登录游戏的剩余时间，单位为秒
        /// </summary>
        public int CanPlayTime;
        /// <summary>
        /// 是否由SDK自动弹窗
        /// </summary>
        public bool AutoPopup;
    }
}
