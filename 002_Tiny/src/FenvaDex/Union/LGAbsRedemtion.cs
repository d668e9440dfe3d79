/*
 * Declares the redeem-code contract as an inquiry and then a confirmation of a code. The static
 * success actions carry a string, the fail actions carry a code and a message, and all are shared
 * by every instance of every subclass.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// 兑换码
    /// </summary>
    public abstract class LGAbsRedemtion : IDisposable
    {
        public static Action<string> OnInquireSuccess;
        public static Action<int, string> OnInquireFail;
        public static Action<string> OnConfirmRedeemSuccess;
        public static Action<int, string> OnConfirmRedeemFail;

        /// <summary>
        /// 查询兑换码礼包
        /// </summary>
        /// <param name="code"></param>
        public abstract void InquireRedeemCode(string code);

        /// <summary>
        /// 确认兑换码已被使用。在@InquireRedeemCode后调用
        /// </summary>
        /// <param name="code">兑换码</param>
        public abstract void ConfirmRedeemCode(string code);

        public abstract void Dispose();
    }
}
