// Stand-in for the game engine (Unity): the touches of the current frame, queued by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static List<Touch> s_current = new List<Touch>();
        private static List<Touch> s_queued = new List<Touch>();

        public static int touchCount => s_current.Count;

        public static Touch GetTouch(int index)
        {
            return s_current[index];
        }

        internal static IEnumerable<Touch> touches => s_current;

        internal static void Queue(Touch touch)
        {
            s_queued.Add(touch);
        }

        internal static void BeginFrame()
        {
            // A touch lasts one frame here; Unity keeps reporting a finger that is held down.
            s_current = s_queued;
            s_queued = new List<Touch>();
        }

        internal static void Reset()
        {
            s_current.Clear();
            s_queued.Clear();
        }
    }
}
