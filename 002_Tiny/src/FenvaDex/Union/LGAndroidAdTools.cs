/*
 * Implements the ad tools for Android. Blocking personalized ads is forwarded to the Java
 * mediation service on the UI thread, while the IDFA request and Dispose do nothing.
 */
using LitJson;
using FenvaDex.Union;
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    /// <summary>
    /// 工具箱
    /// </summary>
    public class LGAndroidAdTools : LGAbsAdTools
    {
        // 屏蔽个性化广告
        public override void BlockPersonalizedAds(bool block)
        {
            AndroidJavaRunnable runnable = delegate ()
            {
                try
                {
                    // Any exception from this Java call is swallowed, so the caller gets no error.
                    LGAndroidAdObjectFactory.GetMediationAdService().Call("blockPersonalizedAds", block);
                }
                catch { }
            };
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", runnable);
        }

        public override void iOS_RequireIDFA(Action<bool, string> requireCallback){
            // do nothing...
        }

        public override void Dispose()
        {

        }
    }
}
