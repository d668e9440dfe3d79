/*
 * Share result carrying the base error fields plus the stayInDouYin flag read from the Java result
 * object.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public sealed class LGDouYinShareResult : LGSDKBaseResult
    {
        /// <summary>
        /// 是否留在抖音，true：停留在抖音分享界面
        /// </summary>
        public bool StayInDouYin { get; set; }

        internal void ParseAndroidObj(AndroidJavaObject androidJavaObject)
        {
            // The base call already returns on null, so placing it before this check changes
            // nothing; a null object leaves StayInDouYin false.
            base.ParseAndroidObj(androidJavaObject);
            if (androidJavaObject == null)
            {
                return;
            }

            StayInDouYin = androidJavaObject.Get<bool>("stayInDouYin");
        }
    }
}
