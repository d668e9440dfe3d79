// Stands in for the publisher SDK's Java side: the core class, whose init reports success to each
// init callback as it is added, and the SDK class that hands out the account and real-name
// services and starts the developer kit.
using UnityEngine;

namespace PublisherSdk
{
    public static class SdkCore
    {
        public static void addSdkInitCallback(AndroidJavaProxy callback)
        {
            callback.Invoke("onInitSuccess");
        }
    }

    public static class Sdk
    {
        public static AccountService getAccountService()
        {
            return AccountService.Instance;
        }

        public static RealNameService getRealNameService()
        {
            return RealNameService.Instance;
        }

        // The developer kit's tools (crash reports, float ball) have nothing to start here.
        public static void initDevKit(Activity activity)
        {
        }
    }
}
