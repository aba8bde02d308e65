// Stand-in for the game engine (Unity): a 2D collider; a trigger reports overlaps and blocks
// nothing.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }
}
