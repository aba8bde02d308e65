// Stand-in for the game engine (Unity): a body that falls and moves by its velocity.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }
}
