// Stand-in for UnityEngine.Time: fixed frame time (1/60 s) scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        private static float _unscaledDelta;
        internal static bool InFixedStep;

        public static float timeScale = 1f;
        public static float fixedDeltaTime = 1f / 60f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float fixedTime => time;
        public static float timeSinceLevelLoad => time - LevelLoadTime;
        internal static float LevelLoadTime;
        public static int frameCount { get; private set; }
        public static float deltaTime => InFixedStep ? fixedDeltaTime * timeScale : _unscaledDelta * timeScale;
        public static float unscaledDeltaTime => _unscaledDelta;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        /// <summary>
        /// Unlike Unity, which smooths this value over recent frames, this stub returns the current
        /// deltaTime unchanged.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;

        internal static void BeginFrame(float delta)
        {
            _unscaledDelta = delta;
            frameCount++;
            unscaledTime += delta;
            time += delta * timeScale;
        }
    }
}
