// Stands in for Unity's Screen and Input: a 720x1280 portrait screen; taps come from EventSystems.PointerInput.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, LeftShift = 304, LeftControl = 306, Mouse0 = 323, Mouse1, Mouse2 }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static float dpi => 320f;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; }
        public static Rect safeArea => new Rect(0f, 0f, width, height);
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Input
    {
        private static readonly Queue<(Vector2, System.Action, System.Action)> taps = new Queue<(Vector2, System.Action, System.Action)>();
        private static Vector2 tapPos;
        private static System.Action release;
        private static int phase; // 0 none, 1 pressed this frame, 2 released this frame

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool touchSupported => false;
        public static bool mousePresent => true;
        public static Vector3 mousePosition => tapPos;
        public static bool anyKey => phase == 1;
        public static bool anyKeyDown => phase == 1;
        /// <summary>
        /// Reports one touch during a tap's press and release frames, even though touchSupported is
        /// fixed to false; Unity counts only real touches on the device.
        /// </summary>
        public static int touchCount => phase == 0 ? 0 : 1;
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };
        public static Touch GetTouch(int index) => new Touch
        {
            fingerId = 0, position = tapPos, rawPosition = tapPos, tapCount = 1, deltaTime = Time.deltaTime,
            phase = phase == 1 ? TouchPhase.Began : TouchPhase.Ended
        };
        public static bool GetMouseButtonDown(int button) => button == 0 && phase == 1;
        public static bool GetMouseButton(int button) => button == 0 && phase == 1;
        public static bool GetMouseButtonUp(int button) => button == 0 && phase == 2;
        /// <summary>
        /// Only KeyCode.Mouse0 can give true here, so keyboard keys always read as up, where Unity
        /// reports the real keyboard state.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 && phase == 1;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && phase == 2;
        public static bool GetKey(KeyCode key) => key == KeyCode.Mouse0 && phase == 1;

        // A tap at a screen point: pressed during the next free frame, released during the one after; press and
        // release run at the start of their frames, before the Updates.
        internal static void Tap(Vector2 screenPosition, System.Action press, System.Action release) => taps.Enqueue((screenPosition, press, release));

        internal static void BeginFrame()
        {
            if (phase == 1) { phase = 2; Engine.AtNextFrame(release); return; }
            if (taps.Count > 0)
            {
                System.Action press;
                (tapPos, press, release) = taps.Dequeue();
                phase = 1;
                Engine.AtNextFrame(press);
                return;
            }
            phase = 0;
        }
        internal static void ResetState() { taps.Clear(); phase = 0; release = null; }
    }
}
