// Stand-in for the game engine (Unity): waiting some seconds of game time in a coroutine.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        /// <summary>
        /// Counted in game time, so a time scale of 0 holds it.
        /// </summary>
        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }
}
