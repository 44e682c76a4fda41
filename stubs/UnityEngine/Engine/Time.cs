// Stand-in for Unity: UnityEngine.Time — a fixed frame step (EngineHost.FrameTime) scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;         // scaled, summed at the end of each frame
        internal static double s_RealTime;     // unscaled
        internal static int s_FrameCount;
        private static float s_TimeScale = 1f;

        public static float deltaTime => EngineHost.FrameTime * s_TimeScale;
        public static float unscaledDeltaTime => EngineHost.FrameTime;
        public static float time => (float)s_Time;
        public static float realtimeSinceStartup => (float)s_RealTime;

        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value < 0f ? 0f : value;
        }

        internal static void Advance()
        {
            s_Time += EngineHost.FrameTime * (double)s_TimeScale;
            s_RealTime += EngineHost.FrameTime;
        }

        internal static void Reset()
        {
            s_Time = 0; s_RealTime = 0; s_FrameCount = 0; s_TimeScale = 1f;
        }
    }
}
