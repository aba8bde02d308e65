// Stand-in for the game engine (Unity): the running application.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string version => "1.0";

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// There is no browser here: the URL is written to the console.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }
}
