/*
 * Static entry point to the developer-kit services. Init initializes the base dev-kit service
 * first and then the real-name service. Crash triggering and APM tagging are forwarded to the
 * shared APM service instance.
 */
namespace FenvaDex.Union
{
    public static class LGSDKDevKit
    {

        public static void Init()
        {
            Singeton<LGDevKitBaseService>.Instance.Init();
            RealNameService.Init();
        }

        public static LGRealNameService RealNameService => Singeton<LGRealNameService>.Instance;

        public static LGDevKitBaseService DevKitBaseService => Singeton<LGDevKitBaseService>.Instance;
        
        
        public static LGFloatBallService FloatBallService => Singeton<LGFloatBallService>.Instance;

        //触发crash上传
        public static void TriggerCrash()
        {
            Singeton<LGApmService>.Instance.TriggerCrash();

        }
        
        //设置APM标签
        public static void AddApmTags(string key, string value)
        {
            // The key and value reach the APM service unchanged; this class neither checks nor
            // deduplicates them.
            Singeton<LGApmService>.Instance.AddApmTags(key, value);

        }
    }
}
