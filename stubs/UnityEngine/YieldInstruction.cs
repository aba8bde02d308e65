// Stand-in for the game engine (Unity): what a coroutine can wait for.
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
