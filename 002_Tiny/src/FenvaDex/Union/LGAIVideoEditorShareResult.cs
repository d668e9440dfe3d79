/*
 * Holds the result of the AI video editor share flow. It fills the base Errno and ErrMsg, then
 * reads two Java fields from the same object.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public sealed class LGAIVideoEditorShareResult : LGSDKBaseResult
    {
        /// <summary>
        /// ai剪辑后的视频地址，非必现
        /// </summary>
        public string AiEditedVideoPath { get; set; }

        /// <summary>
        /// 是否留在抖音，true：停留在抖音分享界面
        /// </summary>
        public bool StayInDouYin { get; set; }

        /// <summary>
        /// This method hides the base method rather than overriding it, so calling ParseAndroidObj
        /// through an LGSDKBaseResult reference fills only Errno and ErrMsg. Null input leaves
        /// every property at its default.
        /// </summary>
        internal void ParseAndroidObj(AndroidJavaObject androidJavaObject)
        {
            if (androidJavaObject == null)
            {
                return;
            }
            base.ParseAndroidObj(androidJavaObject);
            AiEditedVideoPath = androidJavaObject.Get<string>("aiEditedVideoPath");
            StayInDouYin = androidJavaObject.Get<bool>("stayInDouYin");
        }
    }
}
