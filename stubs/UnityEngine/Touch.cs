// Stand-in for the game engine (Unity): one finger on the screen.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;

        /// <summary>
        /// Whether the host sent it over a UI element.
        /// </summary>
        internal bool m_overUI;
    }
}
