// Stand-in for the Unity engine's 2D physics (not Unity): bodies and colliders that hold what the
// scripts set.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 force;
        public void AddForce(Vector2 added) => force += added;
    }

    public class Collider2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
