// Stand-in for the Unity engine: Time, advanced by the host one fixed step a frame.
namespace UnityEngine
{
    public static class Time
    {
        internal const float step = 0.02f;
        static float scale = 1f;
        static double scaled, unscaled;

        public static float time { get; private set; }
        /// <summary>
        /// Unlike Unity, which measures real elapsed time, each frame here lasts a fixed 0.02 s, so
        /// deltaTime is 0.02 times timeScale.
        /// </summary>
        public static float deltaTime { get { return step * scale; } }
        public static float unscaledDeltaTime { get { return step; } }
        public static float fixedDeltaTime { get; set; } = step;
                public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Advance()
        {
            frameCount++;
            scaled += (double)step * scale;
            unscaled += step;
            time = (float)scaled;
            realtimeSinceStartup = (float)unscaled;
        }

        internal static void Reset()
        {
            scaled = unscaled = 0;
            time = realtimeSinceStartup = 0;
            frameCount = 0;
            scale = 1f;
            fixedDeltaTime = step;
        }
    }
}
