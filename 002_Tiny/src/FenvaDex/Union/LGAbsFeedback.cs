/*
 * Declares the feedback screen contract, with static OnOpenSuccess, OnOpenFail and OnClose actions
 * shared by every instance of every subclass.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// 意见反馈
    /// </summary>
    public abstract class LGAbsFeedback : IDisposable
    {
        public static Action OnOpenSuccess;
        public static Action<int, string> OnOpenFail;
        public static Action<bool> OnClose;

        /// <summary>
        /// 打开反馈界面
        /// </summary>
        public abstract void OpenUserFeedback();

        public abstract void Dispose();
    }
}
