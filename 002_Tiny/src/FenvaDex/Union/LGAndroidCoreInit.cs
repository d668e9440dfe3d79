/*
 * Starts the native SDK by registering a Java callback proxy with the core class. When Java
 * reports success, the proxy reads the device, install, session and user IDs from the app-log
 * service and hands them to the game's callback through UnityDispatcher.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidCoreInit : LGAbsCoreInit
    {
        public override void Init(Action<LGInitSuccessInfo> initCallback)
        {
            LGAndroidCoreObjectFactory.LGSDKCore.CallStatic(
                "addSdkInitCallback",
                new SDKInitCallback(initCallback));
        }

        /// <summary>
        /// Implements the Java interface named by Interface_Init_Callback. Unity matches Java calls
        /// to methods by name, so onInitSuccess keeps its Java casing.
        /// </summary>
        private sealed class SDKInitCallback : AndroidJavaProxy
        {
            private Action<LGInitSuccessInfo> _initCallback;

            public SDKInitCallback(Action<LGInitSuccessInfo> initCallback) : base(
                LGAndroidCoreObjectFactory.Interface_Init_Callback)
            {
                _initCallback = initCallback;
            }

            public void onInitSuccess()
            {
                // A null callback turns success into a no-op and skips the four ID lookups.
                if (_initCallback != null)
                {
                    var successInfo = new LGInitSuccessInfo();
                    successInfo.DeviceID = Singeton<LGAppLogService>.Instance.GetDid();
                    successInfo.InstallID = Singeton<LGAppLogService>.Instance.GetIid();
                    successInfo.SsID = Singeton<LGAppLogService>.Instance.GetSsid();
                    successInfo.UserUniqueID = Singeton<LGAppLogService>.Instance.GetUserUniqueID();
                    UnityDispatcher.PostTask(() => { _initCallback(successInfo); });
                }
            }
        }
    }
}
