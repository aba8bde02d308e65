// Stand-in for the game engine (Unity): what a collision message tells of the other object.
namespace UnityEngine
{
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }

        public GameObject gameObject => collider.gameObject;

        public Transform transform => collider.transform;

        public ContactPoint2D[] contacts { get; internal set; }
    }
}
