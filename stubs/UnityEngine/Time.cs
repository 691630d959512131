// Stand-in for the Unity engine (UnityEngine): Time, advanced by a fixed step of 0.02 s per frame.
namespace UnityEngine
{
    public static class Time
    {
        const float Step = 0.02f;
        internal static double now;          // scaled time in seconds

        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return Step * timeScale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static float time { get { return (float)now; } }
        public static float fixedTime { get { return (float)now; } }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            now += deltaTime;
        }

        internal static void Reset()
        {
            frameCount = 0;
            now = 0;
            timeScale = 1f;
        }
    }
}
