/*
 * Carries an anti-addiction trigger: the base error fields, whether the app will exit, and the
 * remaining playable time, all read from a Java result object.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public sealed class LGAntiAddictionGlobalResult : LGSDKBaseResult
    {
        /// <summary>
        /// These are the codes listed on ILGAntiAddictionGlobalCallback.onTriggerAntiAddiction.
        /// They are static fields, not constants, so they cannot be used as switch case labels.
        /// </summary>
        public static int CODE_TEENAGER_ONLINE_TIME_LIMITED = -5001;
        public static int CODE_TEENAGER_22_TO_8_POINT_LIMITED = -5002;
        public static int CODE_GUEST_CREATE_FAIL = -5003;
        public static int CODE_GUEST_ONLINE_TIME_LIMITED = -5004;
        public static int CODE_ANTI_PRE_REMINDER = -5005;

        /// <summary>
        /// 当前是否将退出应用程序
        /// </summary>
        public bool ExitApp { get; set; }

        /// <summary>
        /// 当前可玩时长
        /// </summary>
        public int CanPlayTime { get; set; }

        /// <summary>
        /// Hides the base method. Null input returns after the base call, leaving ExitApp false and
        /// CanPlayTime 0.
        /// </summary>
        internal void ParseAndroidObj(AndroidJavaObject androidJavaObject)
        {
            base.ParseAndroidObj(androidJavaObject);
            if (androidJavaObject == null)
            {
                return;
            }

            ExitApp = androidJavaObject.Get<bool>("exitApp");
            CanPlayTime = androidJavaObject.Get<int>("canPlayTime");
        }
    }
}
