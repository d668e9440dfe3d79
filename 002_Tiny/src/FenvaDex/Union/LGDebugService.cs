/*
 * Singleton over one LGAbsDebug bridge, bound to the Android version in the constructor. Each
 * method forwards as is, throwing NotImplementedException only when the bridge is null.
 */
using System;

namespace FenvaDex.Union
{
    public class LGDebugService : Singeton<LGDebugService>
    {
        private LGAbsDebug _lgAbsDebug;

        public LGDebugService()
        {
            _lgAbsDebug = new LGAndroidDebug();
        }

        public void ShowSdkVersion()
        {
            if (_lgAbsDebug != null)
            {
                _lgAbsDebug.ShowSdkVersion();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public string GetSDKVersion()
        {
            if (_lgAbsDebug != null)
            {
                // Returns the native version string from Java unchanged, null included; it is
                // separate from the SDK_VERSION constant in LGSDKCore.
                return _lgAbsDebug.GetSDKVersion();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void PlayBackgroundMusic()
        {
            if (_lgAbsDebug != null)
            {
                // Music calls reach the native debug service synchronously, and each call fetches
                // that service anew.
                _lgAbsDebug.PlayBackgroundMusic();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void StopBackgroundMusic()
        {
            if (_lgAbsDebug != null)
            {
                _lgAbsDebug.StopBackgroundMusic();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
