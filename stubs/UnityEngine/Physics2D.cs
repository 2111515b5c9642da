// Stand-in for the Unity engine's 2D physics (not Unity): a plain step that moves bodies under
// their forces and gravity, and sends the trigger and collision messages of axis-aligned boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        internal Vector2 force;
        public void AddForce(Vector2 added) => force += added;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>An axis-aligned box of that size, centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> triggering = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() => triggering.Clear();

        internal static void Step()
        {
            List<GameObject> active = Engine.Objects;
            foreach (Rigidbody2D body in active.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity = body.velocity + (body.force / body.mass + new Vector2(0, -9.81f) * body.gravityScale) * Engine.Step;
                body.force = Vector2.zero;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * Engine.Step);
            }

            List<BoxCollider2D> boxes = active.SelectMany(g => g.components).OfType<BoxCollider2D>().ToList();
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
                    if (bodyA == null && bodyB == null || !Touch(a, b)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        overlapping.Add((a, b));
                        string message = triggering.Add((a, b)) ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        Engine.SendAll(a.gameObject, message, b);
                        Engine.SendAll(b.gameObject, message, a);
                        continue;
                    }
                    if (bodyB == null) Land(bodyA, a, b);
                    if (bodyA == null) Land(bodyB, b, a);
                    Engine.SendAll(a.gameObject, "OnCollisionStay2D", new Collision2D { gameObject = b.gameObject });
                    Engine.SendAll(b.gameObject, "OnCollisionStay2D", new Collision2D { gameObject = a.gameObject });
                }

            foreach (var (a, b) in triggering.Where(pair => !overlapping.Contains(pair)).ToList())
            {
                triggering.Remove((a, b));
                if (!a.destroyed) Engine.SendAll(a.gameObject, "OnTriggerExit2D", b);
                if (!b.destroyed) Engine.SendAll(b.gameObject, "OnTriggerExit2D", a);
            }
        }

        static bool Touch(BoxCollider2D a, BoxCollider2D b) =>
            Mathf.Abs(a.transform.position.x - b.transform.position.x) <= (a.size.x + b.size.x) / 2 &&
            Mathf.Abs(a.transform.position.y - b.transform.position.y) <= (a.size.y + b.size.y) / 2;

        /// <summary>A body coming down onto a collider without a body is set on its top with no downward speed.</summary>
        static void Land(Rigidbody2D body, BoxCollider2D box, BoxCollider2D under)
        {
            float top = under.transform.position.y + under.size.y / 2;
            if (body.velocity.y > 0 || box.transform.position.y < top) return;
            body.transform.position = new Vector3(box.transform.position.x, top + box.size.y / 2, box.transform.position.z);
            body.velocity = new Vector2(body.velocity.x, 0);
        }
    }
}
