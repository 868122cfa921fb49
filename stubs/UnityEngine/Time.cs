// Stand-in for UnityEngine.Time: simulated clocks, advanced by the engine stand-in frame by frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float time { get; private set; }

        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            // Unity caps each frame's time at Time.maximumDeltaTime; this stub has no cap.
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void Restart()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
        }
    }
}
