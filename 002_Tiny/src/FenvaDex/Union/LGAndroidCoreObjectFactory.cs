/*
 * Holds the shared JNI handles the Android bridges use: the core SDK class, the log header helper
 * class and the init callback interface name. It also gives cached access to the current Unity
 * activity.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public static class LGAndroidCoreObjectFactory
    {
        public const string Interface_Init_Callback = "com.ss.union.game.sdk.core.init.callback.LGSdkInitCallback";
        public static readonly AndroidJavaClass LGSDKCore =
            new AndroidJavaClass("com.ss.union.game.sdk.core.LGSDKCore");

        public static readonly AndroidJavaClass LGLogHeaderManager =
            new AndroidJavaClass("com.ss.union.game.sdk.core.applog.header.AppLogHeaderHelper");

        private static AndroidJavaObject activity;

        public static AndroidJavaObject GetDebugService()
        {
            return LGSDKCore.CallStatic<AndroidJavaObject>("getDebugService");
        }

        /// <summary>
        /// Reads UnityPlayer.currentActivity only while the cached field is null, then keeps it, so
        /// later calls return the same handle.
        /// </summary>
        public static AndroidJavaObject GetActivity()
        {
            if (activity == null)
            {
                var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                Debug.Log("unityPlayer:" + actClass);
                activity = actClass.GetStatic<AndroidJavaObject>("currentActivity");
                Debug.Log("unityPlayer activity:" + activity);
            }

            return activity;
        }
    }
}
