/*
 * Account backend contract: login, account switch and guest binding open the login pages, and the
 * result of any of them reaches the two static handlers, with the call that started it. The
 * handlers are read when a result arrives, so they may be set after the backend's Init.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class LGAbsAccount : IDisposable
    {
        /// <summary>
        /// 登录成功回调
        /// </summary>
        public static Action<LGUser, LGLoginInvokeMode> GlobalLoginSuccessCallback;

        /// <summary>
        /// 登录失败回调
        /// </summary>
        public static Action<int, string, LGLoginInvokeMode> GlobalLoginFailCallback;

        public abstract void NormalLogin();

        public abstract void SwitchAccount();

        public abstract void VisitorBindAccount();

        public abstract bool IsVisitor();

        public abstract void Dispose();
    }
}
