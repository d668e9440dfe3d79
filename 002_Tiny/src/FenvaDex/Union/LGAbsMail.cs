/*
 * Declares the mail contract of fetching mail and acknowledging it by id. Each step has static
 * success and fail actions, shared by every instance of every subclass, and the fail actions carry
 * a code and a message.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// 邮件
    /// </summary>
    public abstract class LGAbsMail : IDisposable
    {
        public static Action<string> OnFetchSuccess;
        public static Action<int, string> OnFetchFail;
        public static Action OnAckSuccess;
        public static Action<int, string> OnAckFail;

        /// <summary>
        /// 拉取邮件
        /// </summary>
        public abstract void FetchMail();
        /// <summary>
        /// 确认收到邮件
        /// </summary>
        /// <param name="mailIds"></param>
        public abstract void AckMail(int[] mailIds);
        public abstract void Dispose();
    }
}
