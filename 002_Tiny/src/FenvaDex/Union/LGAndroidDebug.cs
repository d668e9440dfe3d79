/*
 * Routes the debug helpers to the native debug service. Each call fetches that Java object anew
 * through LGAndroidCoreObjectFactory and invokes the matching instance method synchronously.
 */
namespace FenvaDex.Union
{
    public class LGAndroidDebug : LGAbsDebug
    {
        public override void ShowSdkVersion()
        {
            LGAndroidCoreObjectFactory.GetDebugService().Call("showSdkVersion");
        }

        public override string GetSDKVersion()
        {
            return LGAndroidCoreObjectFactory.GetDebugService().Call<string>("getSdkVersion");
        }

        public override void PlayBackgroundMusic()
        {
            LGAndroidCoreObjectFactory.GetDebugService().Call("playBackgroundMusic");
        }

        public override void StopBackgroundMusic()
        {
            LGAndroidCoreObjectFactory.GetDebugService().Call("stopBackgroundMusic");
        }
    }
}
