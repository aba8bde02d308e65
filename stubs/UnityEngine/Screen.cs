// Stand-in for the game engine (Unity): the screen's size in pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1080;

        public static int height { get; internal set; } = 1920;
    }
}
