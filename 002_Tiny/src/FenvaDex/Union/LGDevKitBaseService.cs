/*
 * The developer kit's base service: Init starts the dev kit on the Java side with the current
 * activity. LGSDKDevKit.Init calls it before the real-name service starts.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGDevKitBaseService : Singeton<LGDevKitBaseService>
    {
        public void Init()
        {
            AndroidObjectFactory.LGSDK.CallStatic("initDevKit", LGAndroidCoreObjectFactory.GetActivity());
        }
    }
}
