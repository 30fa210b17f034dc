// Stand-in for Unity's 2D physics, not a physics engine: bodies fall and move by their velocities, and
// colliders that start to overlap get their enter messages once per contact. Shapes are circles and
// boxes that do not turn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float gravityScale = 1;
        public Vector2 velocity;
        public float angularVelocity;

        /// <summary>Unity's default force mode: the force acts for one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force)
        {
            velocity += force / mass * Time.FrameLength;
        }

        public void AddTorque(float torque)
        {
            // Divides by mass where Unity divides by the body's rotational inertia, so turns
            // differ from Unity's.
            angularVelocity += torque / mass * Time.FrameLength * 180 / (float)Math.PI;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Extents { get { return Vector2.zero; } }

        public Bounds bounds { get { return new Bounds(transform.position, Extents * 2); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float Radius { get { return radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y)); } }

        internal override Vector2 Extents { get { return new Vector2(Radius, Radius); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Extents
        {
            get { return new Vector2(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y)) / 2; }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity;
        private static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            gravity = new Vector2(0, -9.81f);
            ignored.Clear();
            contacts.Clear();
        }

        public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore = true)
        {
            if (ignore)
            {
                ignored.Add((a, b));
                ignored.Add((b, a));
            }
            else
            {
                ignored.Remove((a, b));
                ignored.Remove((b, a));
            }
        }

        internal static void Step(float dt, List<GameObject> active)
        {
            foreach (GameObject go in active)
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    body.velocity += gravity * body.gravityScale * dt;
                    go.transform.position += (Vector3)(body.velocity * dt);
                    go.transform.eulerAngles = new Vector3(0, 0, go.transform.eulerAngles.z + body.angularVelocity * dt);
                }
            }
            List<Collider2D> colliders = active.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; ++i)
            {
                for (int j = i + 1; j < colliders.Count; ++j)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
                    if ((bodyA == null && bodyB == null) || ignored.Contains((a, b)) || !Overlap(a, b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (contacts.Contains((a, b)))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        EngineHost.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                        EngineHost.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                        continue;
                    }
                    // Two bodies that both move are neither separated nor bounced and pass through
                    // each other; Unity resolves every contact that is not a trigger.
                    if (bodyA == null || bodyB == null)
                    {
                        PushOut(bodyA == null ? b : a, bodyA ?? bodyB, bodyA == null ? a : b);
                    }
                    EngineHost.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    EngineHost.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            contacts = now;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 pa = a.transform.position, pb = b.transform.position;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                return (pa - pb).magnitude < ca.Radius + cb.Radius;
            }
            if (a is CircleCollider2D circle || b is CircleCollider2D)
            {
                circle = a as CircleCollider2D ?? (CircleCollider2D)b;
                Collider2D box = circle == a ? b : a;
                Vector2 c = circle.transform.position, p = box.transform.position, e = box.Extents;
                Vector2 nearest = new Vector2(Math.Clamp(c.x, p.x - e.x, p.x + e.x), Math.Clamp(c.y, p.y - e.y, p.y + e.y));
                return (c - nearest).magnitude < circle.Radius;
            }
            return Math.Abs(pa.x - pb.x) < a.Extents.x + b.Extents.x && Math.Abs(pa.y - pb.y) < a.Extents.y + b.Extents.y;
        }

        /// <summary>Puts the body back outside the fixed collider and reverses its velocity along the contact.</summary>
        private static void PushOut(Collider2D moving, Rigidbody2D body, Collider2D fixedOne)
        {
            Vector2 d = moving.transform.position - fixedOne.transform.position;
            Vector2 reach = moving.Extents + fixedOne.Extents;
            float dx = reach.x - Math.Abs(d.x), dy = reach.y - Math.Abs(d.y);
            Vector2 velocity = body.velocity;
            if (dx < dy)
            {
                moving.transform.position += new Vector3(Math.Sign(d.x) * dx, 0, 0);
                // The speed along the contact is reversed in full, a perfect bounce; Unity's
                // default material has no bounciness.
                velocity.x = velocity.x * d.x < 0 ? -velocity.x : velocity.x;
            }
            else
            {
                moving.transform.position += new Vector3(0, Math.Sign(d.y) * dy, 0);
                velocity.y = velocity.y * d.y < 0 ? -velocity.y : velocity.y;
            }
            body.velocity = velocity;
        }
    }
}
