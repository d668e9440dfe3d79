/*
 * Static shortcut that exposes the shared push service instance.
 */
namespace FenvaDex.Union
{
    public static class LGSDKPush 
    {
        public static LGPushService PushService => Singeton<LGPushService>.Instance;
    }
}
