// Stands in for the publisher SDK's Java side: the real-name service. The signed-in player is a
// verified adult, so no anti-addiction limit is ever triggered; the service keeps the callbacks
// the game sets.
using UnityEngine;

namespace PublisherSdk
{
    public sealed class RealNameService
    {
        internal static readonly RealNameService Instance = new RealNameService();

        private AndroidJavaProxy realNameCallback;
        private AndroidJavaProxy antiAddictionCallback;

        public void setRealNameCallback(AndroidJavaProxy callback)
        {
            realNameCallback = callback;
        }

        public void setAntiAddictionGlobalCallback(AndroidJavaProxy callback)
        {
            antiAddictionCallback = callback;
        }
    }
}
