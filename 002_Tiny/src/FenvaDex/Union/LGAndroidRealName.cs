/*
 * Android real-name backend. Init fetches the Java real-name service and gives it two global
 * proxies: one for the results of real-name verification (adult or not, or an error) and one for
 * anti-addiction triggers, whose Java result is read as an LGAntiAddictionGlobalResult. Results are
 * posted through UnityDispatcher to LGAbsRealName's static handlers, read when the task runs; an
 * anti-addiction trigger that exits the app reports AutoPopup. CheckDeviceRealName answers through
 * the callbacks it is given.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidRealName : LGAbsRealName
    {
        private const string Interface_RealName_Callback = "com.ss.union.game.sdk.core.realName.callback.LGRealNameCallback";
        private const string Interface_AntiAddiction_Callback = "com.ss.union.game.sdk.core.realName.callback.LGAntiAddictionGlobalCallback";
        private const string Interface_DeviceRealName_Callback = "com.ss.union.game.sdk.core.realName.callback.LGDeviceRealNameVerifiedInfoCallback";

        private AndroidJavaObject realNameService;

        /// <summary>
        /// Must run before any other method, because realNameService stays null until then. The two
        /// global proxies are registered here once and stay with the Java service.
        /// </summary>
        public override void Init()
        {
            realNameService = AndroidObjectFactory.LGSDK.CallStatic<AndroidJavaObject>("getRealNameService");
            realNameService.Call("setRealNameCallback", new RealNameCallback());
            realNameService.Call("setAntiAddictionGlobalCallback", new AntiAddictionGlobalCallback());
        }

        /// <summary>
        /// Answers only through the callbacks passed in, never through the global handlers. If both
        /// are null, the Java check still runs but nothing is posted back.
        /// </summary>
        public override void CheckDeviceRealName(Action<bool, bool> onSuccess = null, Action<int, string> onFail = null)
        {
            realNameService.Call("checkDeviceRealName", new DeviceRealNameCallback(onSuccess, onFail));
        }

        /// <summary>
        /// Opens the verification page on the UI thread. Its outcome comes back through
        /// RealNameCallback, registered in Init.
        /// </summary>
        public override void RealNameAuth()
        {
            var runnable = new AndroidJavaRunnable(() =>
            {
                realNameService.Call("realNameAuth", LGAndroidCoreObjectFactory.GetActivity());
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// The global verification results: onSuccess posts the adult flag to
        /// GlobalRealNameSuccessCallback, and onFail posts the code and message to
        /// GlobalRealNameFailCallback.
        /// </summary>
        private sealed class RealNameCallback : AndroidJavaProxy
        {
            public RealNameCallback() : base(Interface_RealName_Callback)
            {
            }

            public void onSuccess(bool isAdult)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (GlobalRealNameSuccessCallback != null)
                    {
                        GlobalRealNameSuccessCallback(isAdult);
                    }
                });
            }

            public void onFail(int code, string msg)
            {
                UnityDispatcher.PostTask(() =>
                {
                    if (GlobalRealNameFailCallback != null)
                    {
                        GlobalRealNameFailCallback(code, msg);
                    }
                });
            }
        }

        private sealed class AntiAddictionGlobalCallback : AndroidJavaProxy
        {
            public AntiAddictionGlobalCallback() : base(Interface_AntiAddiction_Callback)
            {
            }

            /// <summary>
            /// The Java result is parsed at once on the calling thread, and the posted task
            /// captures only the C# copy. Just CanPlayTime and ExitApp carry over, with ExitApp
            /// stored as AutoPopup.
            /// </summary>
            public void onTriggerAntiAddiction(AndroidJavaObject result)
            {
                var globalResult = new LGAntiAddictionGlobalResult();
                globalResult.ParseAndroidObj(result);
                var antiAddictionResult = new LGAntiAddictionResult();
                antiAddictionResult.CanPlayTime = globalResult.CanPlayTime;
                antiAddictionResult.AutoPopup = globalResult.ExitApp;
                UnityDispatcher.PostTask(() =>
                {
                    if (GlobalAntiAddictionCallback != null)
                    {
                        GlobalAntiAddictionCallback(antiAddictionResult);
                    }
                });
            }
        }

        /// <summary>
        /// A new proxy is made for each check, so overlapping checks keep their own callbacks
        /// apart.
        /// </summary>
        private sealed class DeviceRealNameCallback : AndroidJavaProxy
        {
            private Action<bool, bool> _onSuccess;
            private Action<int, string> _onFail;

            public DeviceRealNameCallback(Action<bool, bool> onSuccess, Action<int, string> onFail) : base(Interface_DeviceRealName_Callback)
            {
                _onSuccess = onSuccess;
                _onFail = onFail;
            }

            /// <summary>
            /// The null check comes before posting, so with no success callback nothing is queued
            /// at all.
            /// </summary>
            public void onSuc(bool isRealNameVerified, bool isAdult)
            {
                if (_onSuccess != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        _onSuccess(isRealNameVerified, isAdult);
                    });
                }
            }

            /// <summary>
            /// Failure arrives as a Java result object, which is parsed into LGSDKBaseResult for
            /// its Errno and ErrMsg before posting. Parsing is skipped when no fail callback was
            /// given.
            /// </summary>
            public void onFail(AndroidJavaObject result)
            {
                if (_onFail != null)
                {
                    var baseResult = new LGSDKBaseResult();
                    baseResult.ParseAndroidObj(result);
                    UnityDispatcher.PostTask(() =>
                    {
                        _onFail(baseResult.Errno, baseResult.ErrMsg);
                    });
                }
            }
        }
    }
}
