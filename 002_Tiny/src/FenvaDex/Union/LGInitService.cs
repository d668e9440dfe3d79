/*
 * Singleton wrapper that binds the Android init bridge in its constructor and forwards Init to it
 * unchanged. The readonly field keeps that bridge for the singleton's lifetime.
 */
using System;

namespace FenvaDex.Union
{
    public class LGInitService : Singeton<LGInitService>
    {
        private readonly LGAbsCoreInit lgAbsCoreInit;

        public LGInitService()
        {
            lgAbsCoreInit = new LGAndroidCoreInit();
        }

        public void Init(Action<LGInitSuccessInfo> initCallback)
        {
            lgAbsCoreInit.Init(initCallback);
        }
    }
}
