// Stands in for the publisher SDK's Java side: the Unity player class and its activity. The
// activity runs what is handed to its UI thread at once.
using UnityEngine;

namespace PublisherSdk
{
    public static class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();
    }

    public sealed class Activity
    {
        public void runOnUiThread(AndroidJavaRunnable runnable)
        {
            runnable();
        }
    }
}
