/*
 * Common error code and message for SDK results. These are read through Java getter methods,
 * whereas the subclasses read their extra properties as Java fields.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGSDKBaseResult
    {
        public int Errno { get; set; }

        public string ErrMsg { get; set; }

        /// <summary>
        /// This method is non-virtual, so subclasses hide it and must call base.ParseAndroidObj
        /// themselves.
        /// </summary>
        internal void ParseAndroidObj(AndroidJavaObject androidJavaObject)
        {
            if (androidJavaObject == null)
            {
                return;
            }

            Errno = androidJavaObject.Call<int>("getErrNo");
            ErrMsg = androidJavaObject.Call<string>("getErrMsg");
        }
    }
}
