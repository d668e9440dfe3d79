// Stands in for Unity's Time: advanced by Engine.Tick.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => time;
        /// <summary>
        /// Unsmoothed here, unlike Unity, which smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        private static float levelLoadTime;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime is not capped at maximumDeltaTime in this stub, unlike Unity, which clamps
            // it to that value.
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            frameCount++;
        }
        internal static void LevelLoaded() => levelLoadTime = time;
        internal static void ResetClock()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = levelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
