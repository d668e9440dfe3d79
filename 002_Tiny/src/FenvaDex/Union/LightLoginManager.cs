/*
 * Drives login, account switching and guest binding through natively linked functions that all
 * share one static result callback. The native side reports a loginCode, an error code and the
 * user fields. LoginCallback turns these into an LGUser or an LGSDKBaseResult and posts the
 * outcome to LGAbsAccountService's static success or failure handler. IsVisitor and ClearToken
 * call straight through with no callback, and Dispose only marks the object disposed.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using AOT;
using System.Diagnostics;

namespace FenvaDex.Union
{
    public class LightLoginManager : IDisposable
    {
        #region 抖音登录
        /// <summary>
        /// __Internal binds to functions linked statically into the app binary rather than loaded
        /// from a separate library.
        /// </summary>
        [DllImport("__Internal")]
        private static extern void LGFenvadexLoginAccount(LGFenvaDexLoginCallback loginCallback);

        [DllImport("__Internal")]
        private static extern void LGFenvadexChangeAccount(LGFenvaDexLoginCallback loginCallback);

        [DllImport("__Internal")]
        private static extern void LGFenvadexBindAccount(LGFenvaDexLoginCallback loginCallback);

        [DllImport("__Internal")]
        private static extern bool LGFenvadexisUserGuest();

        [DllImport("__Internal")]
        private static extern void LGFenvadexClearToken();

        /// <summary>
        /// Strings cross as LPStr, which are null-terminated single-byte character pointers. For
        /// the two ints after mobile, the code treats only the value 1 as true.
        /// </summary>
        private delegate void LGFenvaDexLoginCallback(int loginCode, [MarshalAs(UnmanagedType.I4)]int errcode, [MarshalAs(UnmanagedType.LPStr)]string errMsg
            , [MarshalAs(UnmanagedType.LPStr)]string token, [MarshalAs(UnmanagedType.LPStr)]string openID, LGLoginType loginType, [MarshalAs(UnmanagedType.LPStr)]string nickName, [MarshalAs(UnmanagedType.LPStr)]string avatar, [MarshalAs(UnmanagedType.LPStr)]string mobile, int isRealNameVerified, int isAdult);


        /// <summary>
        /// The finalizer and Dispose both end in Dispose(bool), which here only sets the disposed
        /// flag.
        /// </summary>
        ~LightLoginManager()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        /// <summary>
        /// Repeated calls return at once; the class holds no native handle, so nothing is released.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;

        }

        public bool CheckSupDouYinShare()
        {
            return false;
        }


        /// <summary>
        /// MonoPInvokeCallback lets native code call this static method under ahead-of-time
        /// compilation, where instance methods and closures cannot serve as native callbacks.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(LGFenvaDexLoginCallback))]
        private static void LoginCallback(int loginCode, int errcode, string errMsg, string token, string openID, LGLoginType loginType, string nickName, string avatar, string mobile, int isRealNameVerified, int isAdult)
        {
            // The token is masked as *** in this log line.
            UnityEngine.Debug.LogFormat("devtest LoginCallback {0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}-{8}-{9}-{10}\n", loginCode, errcode, errMsg, "***", openID, loginType, nickName, avatar, mobile, isRealNameVerified, isAdult);

            // Both objects are created up front and captured by whichever lambda runs, though each
            // lambda fills only one of them.
            var loginResult = new LGSDKBaseResult();
            var loginUser = new LGUser();

            // Success requires errcode to equal loginCode. For example, loginCode 1 with errcode 1
            // succeeds, while loginCode 1 with errcode 0 goes to the failure handler with Errno 0.
            // Any loginCode other than 1, 2 or 3 posts nothing, so neither handler hears of that
            // result.
            if (loginCode == 1)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (errcode == 1)
                    {
                        loginUser.Token = token;
                        loginUser.OpenID = openID;
                        loginUser.LoginType = loginType;
                        loginUser.NickName = nickName;
                        loginUser.Avatar = avatar;
                        loginUser.Mobile = mobile;
                        loginUser.isRealNameVerified = false;
                        loginUser.isAdult = false;
                        // isAdult is set only when real-name verification is also 1, so
                        // isRealNameVerified 0 with isAdult 1 yields false for both.
                        if (isRealNameVerified == 1)
                        {
                            loginUser.isRealNameVerified = true;
                            if (isAdult == 1)
                            {
                                loginUser.isAdult = true;
                            }
                        }
                        // For loginCode 1, the reported LGApiLoginType is also 1.
                        LGAbsAccountService.Login_Success_Callback(loginUser, (LGApiLoginType)loginCode);
                    }
                    else
                    {
                        // On failure, only the raw errcode and errMsg are kept; the token and user
                        // fields are dropped.
                        loginResult.Errno = errcode;
                        loginResult.ErrMsg = errMsg;
                        LGAbsAccountService.Login_Fail_Callback(loginResult, (LGApiLoginType)loginCode);
                    }
                });
            }
            else if (loginCode == 2)
            {
                // Codes 2 and 3 are swapped before reporting: loginCode 2 is delivered as
                // LGApiLoginType 3, and loginCode 3 as 2. The success check still compares errcode
                // with the incoming loginCode.
                int iOSLoginCode = 3;
                UnityDispatcher.PostTask(() =>
                {
                    if (errcode == 2)
                    {
                        loginUser.Token = token;
                        loginUser.OpenID = openID;
                        loginUser.LoginType = loginType;
                        loginUser.NickName = nickName;
                        loginUser.Avatar = avatar;
                        loginUser.Mobile = mobile;
                        loginUser.isRealNameVerified = false;
                        loginUser.isAdult = false;
                        if (isRealNameVerified == 1)
                        {
                            loginUser.isRealNameVerified = true;
                            if (isAdult == 1)
                            {
                                loginUser.isAdult = true;
                            }
                        }
                        LGAbsAccountService.Login_Success_Callback(loginUser, (LGApiLoginType)iOSLoginCode);
                    }
                    else
                    {
                        loginResult.Errno = errcode;
                        loginResult.ErrMsg = errMsg;
                        LGAbsAccountService.Login_Fail_Callback(loginResult, (LGApiLoginType)iOSLoginCode);
                    }
                });
            }
            else if (loginCode == 3)
            {
                int iOSLoginCode = 2;
                UnityDispatcher.PostTask(() =>
                {
                    if (errcode == 3)
                    {
                        loginUser.Token = token;
                        loginUser.OpenID = openID;
                        loginUser.LoginType = loginType;
                        loginUser.NickName = nickName;
                        loginUser.Avatar = avatar;
                        loginUser.Mobile = mobile;
                        loginUser.isRealNameVerified = false;
                        loginUser.isAdult = false;
                        if (isRealNameVerified == 1)
                        {
                            loginUser.isRealNameVerified = true;
                            if (isAdult == 1)
                            {
                                loginUser.isAdult = true;
                            }
                        }
                        LGAbsAccountService.Login_Success_Callback(loginUser, (LGApiLoginType)iOSLoginCode);
                    }
                    else
                    {
                        loginResult.Errno = errcode;
                        loginResult.ErrMsg = errMsg;
                        LGAbsAccountService.Login_Fail_Callback(loginResult, (LGApiLoginType)iOSLoginCode);
                    }
                });
            }
        }

        /// <summary>
        /// Each call passes a new delegate wrapping LoginCallback. Results arrive later through
        /// LGAbsAccountService's handlers, not as a return value.
        /// </summary>
        public void NormalLogin()
        {
            LGFenvadexLoginAccount(new LGFenvaDexLoginCallback(LoginCallback));
        }

        public void SwitchAccount()
        {
            LGFenvadexChangeAccount(new LGFenvaDexLoginCallback(LoginCallback));
        }

        public void VisitorBindAccount()
        {
            LGFenvadexBindAccount(new LGFenvaDexLoginCallback(LoginCallback));
        }

        public bool IsVisitor()
        {
            // A synchronous native query; unlike the login calls, it needs no callback.
            return LGFenvadexisUserGuest();
        }

        /// <summary>
        /// Makes no callback, so callers learn nothing of the outcome.
        /// </summary>
        public void ClearToken()
        {
            LGFenvadexClearToken();
        }
        #endregion
    }
}
