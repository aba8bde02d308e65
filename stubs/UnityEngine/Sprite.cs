// Stand-in for the game engine (Unity): a picture; there is no renderer, so it is only a name.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
