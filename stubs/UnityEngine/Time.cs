// Stand-in for the engine's UnityEngine.Time: simulated time advanced by Engine.Step.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This is simulated unscaled time, so it moves only when frames are stepped, unlike
        /// Unity's wall-clock value.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        /// <summary>Inside FixedUpdate the engine reports the fixed step as deltaTime.</summary>
        internal static float SwapDelta(float dt)
        {
            float old = deltaTime;
            deltaTime = dt;
            return old;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }
}
