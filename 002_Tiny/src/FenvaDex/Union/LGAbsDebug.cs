/*
 * Declares the debug helpers that LGDebugService forwards to and LGAndroidDebug maps onto native
 * debug service methods.
 */
namespace FenvaDex.Union
{
    public abstract class LGAbsDebug
    {
        public abstract void ShowSdkVersion();

        public abstract string GetSDKVersion();

        public abstract void PlayBackgroundMusic();

        public abstract void StopBackgroundMusic();
    }
}
