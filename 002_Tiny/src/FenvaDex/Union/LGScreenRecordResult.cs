/*
 * Screen-record result: the base error fields plus the recorded file path read from the Java
 * result's recordFilePath field.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public sealed class LGScreenRecordResult : LGSDKBaseResult
    {
        /// <summary>
        /// 录屏文件路径，非必现
        /// </summary>
        public string RecordFilePath { get; set; }

        internal void ParseAndroidObj(AndroidJavaObject androidJavaObject)
        {
            base.ParseAndroidObj(androidJavaObject);
            if (androidJavaObject == null)
            {
                return;
            }

            // RecordFilePath stays null when the input object is null.
            RecordFilePath = androidJavaObject.Get<string>("recordFilePath");
        }
    }
}
