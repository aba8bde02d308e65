// Stand-in for the game engine (Unity): game time.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Game time in seconds since the start, scaled by timeScale.
        /// </summary>
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            timeScale = 1f;
        }
    }
}
