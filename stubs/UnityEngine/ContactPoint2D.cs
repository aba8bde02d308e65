// Stand-in for the game engine (Unity): a point where two colliders touch.
namespace UnityEngine
{
    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }
}
