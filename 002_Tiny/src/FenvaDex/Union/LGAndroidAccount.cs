/*
 * Android account backend. Init fetches the Java account service and gives it one global login
 * callback proxy. Login, switch and bind open the Java login pages on the UI thread; whatever the
 * user does there comes back through the proxy, which reads the Java user into an LGUser and posts
 * the result to LGAbsAccount's static handlers through UnityDispatcher.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidAccount : LGAbsAccount
    {
        private AndroidJavaObject accountService;

        public void Init()
        {
            accountService = AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>("getAccountService");
            accountService.Call("setGlobalLoginCallback", new GlobalLoginCallback());
        }

        public override void NormalLogin()
        {
            OpenLoginPage("normalLogin");
        }

        public override void SwitchAccount()
        {
            OpenLoginPage("switchAccount");
        }

        public override void VisitorBindAccount()
        {
            OpenLoginPage("visitorBindAccount");
        }

        public override bool IsVisitor()
        {
            return accountService.Call<bool>("isVisitor");
        }

        public override void Dispose()
        {
        }

        private void OpenLoginPage(string method)
        {
            var runnable = new AndroidJavaRunnable(() =>
            {
                accountService.Call(method, LGAndroidCoreObjectFactory.GetActivity());
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        /// <summary>
        /// Implements the Java global login callback; Java finds onSuccess and onFail by name.
        /// </summary>
        private sealed class GlobalLoginCallback : AndroidJavaProxy
        {
            public GlobalLoginCallback() : base(AndroidObjectFactory.Interface_LoginGlobalCallback)
            {
            }

            public void onSuccess(AndroidJavaObject user, int invokeMode)
            {
                var lgUser = new LGUser();
                lgUser.Token = user.Call<string>("getToken");
                lgUser.OpenID = user.Call<string>("getOpenId");
                lgUser.NickName = user.Call<string>("getNickName");
                lgUser.Avatar = user.Call<string>("getAvatar");
                lgUser.Mobile = user.Call<string>("getMobile");
                lgUser.LoginType = (LGLoginType)user.Call<int>("getLoginType");
                lgUser.isRealNameVerified = user.Call<bool>("isRealNameVerified");
                lgUser.isAdult = user.Call<bool>("isAdult");
                UnityDispatcher.PostTask(() =>
                {
                    if (GlobalLoginSuccessCallback != null)
                    {
                        GlobalLoginSuccessCallback(lgUser, (LGLoginInvokeMode)invokeMode);
                    }
                });
            }

            public void onFail(int code, string msg, int invokeMode)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (GlobalLoginFailCallback != null)
                    {
                        GlobalLoginFailCallback(code, msg, (LGLoginInvokeMode)invokeMode);
                    }
                });
            }
        }
    }
}
