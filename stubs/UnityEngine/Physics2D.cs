// Stand-in for the game engine (Unity): a plain 2D physics step. Bodies fall and move by their
// velocity; a body overlapping a solid box is pushed out along the shallower axis (its vertical
// velocity becomes zero when pushed up or down); collision and trigger messages are sent by name.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Physics2D, this class is internal, gravity is a fixed constant rather than a
    /// settable vector, and only pairs of enabled BoxCollider2D components are tested against each
    /// other.
    /// </summary>
    internal static class Physics2D
    {
        public const float Gravity = -9.81f;
        private const float Touching = 1e-3f;

        private static HashSet<(int, int)> s_contacts = new HashSet<(int, int)>();
        private static HashSet<(int, int)> s_triggers = new HashSet<(int, int)>();

        internal static void Step(float deltaTime)
        {
            if (deltaTime <= 0f)
            {
                return;
            }
            foreach (Rigidbody2D body in Engine.FindAll<Rigidbody2D>())
            {
                body.velocity.y += Gravity * body.gravityScale * deltaTime;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * deltaTime);
            }

            List<BoxCollider2D> boxes = Engine.FindAll<BoxCollider2D>().FindAll(b => b.enabled);
            HashSet<(int, int)> contacts = new HashSet<(int, int)>();
            HashSet<(int, int)> triggers = new HashSet<(int, int)>();
            List<(BoxCollider2D, BoxCollider2D, string, Vector2)> messages = new List<(BoxCollider2D, BoxCollider2D, string, Vector2)>();

            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i];
                    BoxCollider2D b = boxes[j];
                    Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>();
                    Rigidbody2D bodyB = b.GetComponent<Rigidbody2D>();
                    if (a.gameObject == b.gameObject || (bodyA == null && bodyB == null) || !MayTouch(a, b) || !MayTouch(b, a))
                    {
                        continue;
                    }
                    Vector2 overlap = Overlap(a, b);
                    (int, int) key = (a.GetInstanceID(), b.GetInstanceID());
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (overlap.x > 0f && overlap.y > 0f)
                        {
                            triggers.Add(key);
                            if (!s_triggers.Contains(key))
                            {
                                messages.Add((a, b, "OnTriggerEnter2D", Vector2.zero));
                            }
                        }
                        continue;
                    }
                    if (overlap.x > -Touching && overlap.y > -Touching)
                    {
                        Vector2 point = ContactPoint(a, b);
                        if (overlap.x > 0f && overlap.y > 0f)
                        {
                            Separate(a, bodyA, b, bodyB, overlap);
                        }
                        contacts.Add(key);
                        messages.Add((a, b, s_contacts.Contains(key) ? "OnCollisionStay2D" : "OnCollisionEnter2D", point));
                    }
                }
            }
            // The sets from the last step are replaced without comparing them to the new ones. A
            // pair that stops touching therefore gets no message, and a lasting trigger overlap
            // gets nothing after its first step. Unity sends OnCollisionExit2D, OnTriggerExit2D
            // and OnTriggerStay2D in these cases.
            s_contacts = contacts;
            s_triggers = triggers;

            foreach ((BoxCollider2D a, BoxCollider2D b, string message, Vector2 point) in messages)
            {
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Deliver(a, b, message, point);
                    Deliver(b, a, message, point);
                }
            }
        }

        /// <summary>
        /// Objects on the Ghost layer touch only colliders tagged Floor.
        /// </summary>
        private static bool MayTouch(BoxCollider2D a, BoxCollider2D b)
        {
            // Unity decides which layers collide from the layer collision matrix in its physics
            // settings; here a single rule is built in.
            return a.gameObject.layer != LayerMask.NameToLayer("Ghost") || b.tag == "Floor";
        }

        private static Vector2 Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 distance = a.Center - b.Center;
            Vector2 halfA = a.HalfSize;
            Vector2 halfB = b.HalfSize;
            if (halfA.x * halfA.y <= 0f || halfB.x * halfB.y <= 0f)
            {
                return new Vector2(-1f, -1f);
            }
            return new Vector2(halfA.x + halfB.x - Mathf.Abs(distance.x), halfA.y + halfB.y - Mathf.Abs(distance.y));
        }

        private static Vector2 ContactPoint(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 ca = a.Center, cb = b.Center, ha = a.HalfSize, hb = b.HalfSize;
            float left = Mathf.Max(ca.x - ha.x, cb.x - hb.x);
            float right = Mathf.Min(ca.x + ha.x, cb.x + hb.x);
            float bottom = Mathf.Max(ca.y - ha.y, cb.y - hb.y);
            float top = Mathf.Min(ca.y + ha.y, cb.y + hb.y);
            return new Vector2((left + right) / 2f, (bottom + top) / 2f);
        }

        /// <summary>
        /// Pushes the bodies apart along the shallower axis: a lone body moves all the way;
        /// between two bodies the upper one is pushed up, or each moves half sideways.
        /// </summary>
        private static void Separate(BoxCollider2D a, Rigidbody2D bodyA, BoxCollider2D b, Rigidbody2D bodyB, Vector2 overlap)
        {
            Vector2 distance = a.Center - b.Center;
            if (overlap.y <= overlap.x)
            {
                bool moveA = bodyB == null || (bodyA != null && distance.y >= 0f);
                Rigidbody2D moved = moveA ? bodyA : bodyB;
                float direction = moveA ? (distance.y >= 0f ? 1f : -1f) : (distance.y >= 0f ? -1f : 1f);
                moved.transform.position = moved.transform.position + new Vector3(0f, direction * overlap.y, 0f);
                moved.velocity.y = 0f;
            }
            else
            {
                float direction = distance.x >= 0f ? 1f : -1f;
                float shareA = bodyA == null ? 0f : bodyB == null ? 1f : 0.5f;
                if (bodyA != null)
                {
                    bodyA.transform.position = bodyA.transform.position + new Vector3(direction * overlap.x * shareA, 0f, 0f);
                }
                if (bodyB != null)
                {
                    bodyB.transform.position = bodyB.transform.position - new Vector3(direction * overlap.x * (1f - shareA), 0f, 0f);
                }
            }
        }

        private static void Deliver(BoxCollider2D receiver, BoxCollider2D other, string message, Vector2 point)
        {
            object argument = other;
            if (message != "OnTriggerEnter2D")
            {
                argument = new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { point = point } } };
            }
            foreach (MonoBehaviour behaviour in receiver.gameObject.GetComponents<MonoBehaviour>())
            {
                Engine.Send(behaviour, message, argument);
            }
        }

        internal static void Reset()
        {
            s_contacts.Clear();
            s_triggers.Clear();
        }
    }
}
