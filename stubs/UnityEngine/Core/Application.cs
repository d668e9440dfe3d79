// Stands in for Unity's Application: folders set by the host, a desktop (not mobile) player.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-persistent");
        public static string streamingAssetsPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-streaming");
        public static string dataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-data");
        public static string temporaryCachePath { get; set; } = System.IO.Path.GetTempPath();
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Fixed values here, while Unity reports the actual editor and play state.
        /// </summary>
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string version { get; set; } = "1.0.0";
        public static string identifier { get; set; } = "com.tiny.game";
        public static int targetFrameRate { get; set; } = 30;
        public static event LogCallback logMessageReceived;
        public static event Action quitting;
        public static bool QuitRequested { get; private set; }

        internal static void RaiseLog(string text, string stack, LogType type)
        {
            logMessageReceived?.Invoke(text, stack, type);
        }

        /// <summary>
        /// Does not end the process as Unity does. It only sets QuitRequested and raises quitting,
        /// and the exit code is ignored.
        /// </summary>
        public static void Quit() { QuitRequested = true; quitting?.Invoke(); }
        public static void Quit(int exitCode) => Quit();
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }
}
