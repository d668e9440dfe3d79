/*
 * Declares the single init entry point that LGInitService calls and LGAndroidCoreInit implements.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class LGAbsCoreInit
    {
        public abstract void Init(Action<LGInitSuccessInfo> initCallback);
    }
}
