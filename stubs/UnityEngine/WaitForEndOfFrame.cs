// Stand-in for the game engine (Unity): waiting in a coroutine for the end of the frame.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
