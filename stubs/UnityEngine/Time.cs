// Stand-in for the Unity engine: Time, driven by the host's frame step (Runtime.Frame).
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            deltaTime = step;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset() { time = 0f; deltaTime = 0f; frameCount = 0; }
    }
}
