/*
 * Static login result handlers. LightLoginManager invokes them without null checks, so both must
 * be assigned before any login starts.
 */
using System;
using static FenvaDex.Union.LightLoginManager;

namespace FenvaDex.Union
{
    public abstract class LGAbsAccountService
    {
        public static Action<LGUser, LGApiLoginType> Login_Success_Callback;
        public static Action<LGSDKBaseResult, LGApiLoginType> Login_Fail_Callback;

        public abstract void InitListener();
    }
}
