// Stand-in for Unity's 2D physics: Rigidbody2D, axis-aligned box colliders, contact messages,
// Physics2D overlap queries and LayerMask. Plain physics, stepped once per fixed step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public float drag;

        // Mass is 1: a force changes velocity by force × 0.02.
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
        public void AddTorque(float torque) { angularVelocity += torque * Time.fixedDeltaTime * Mathf.Rad2Deg; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 LocalSize => Vector2.zero;
        internal virtual Vector2 LocalCenter => offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        /// <summary>World box: its lower-left and upper-right corners.</summary>
        internal (Vector2 min, Vector2 max) Box()
        {
            // The box stays aligned to the world axes whatever the object's rotation, unlike
            // Unity's colliders, which turn with their object.
            Vector3 s = transform.lossyScale;
            Vector2 c = transform.TransformPoint(LocalCenter);
            Vector2 half = new Vector2(Math.Abs(LocalSize.x * s.x) / 2, Math.Abs(LocalSize.y * s.y) / 2);
            return (c - half, c + half);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize => size;
    }

    /// <summary>
    /// Collides as the square that bounds the circle, not as a true circle as in Unity.
    /// </summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 LocalSize => new Vector2(radius * 2, radius * 2);
    }

    /// <summary>
    /// Only the bounds of the points are used, so the polygon collides as that rectangle rather
    /// than as its real outline.
    /// </summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, 0.5f) };
        internal override Vector2 LocalSize => new Vector2(points.Max(p => p.x) - points.Min(p => p.x), points.Max(p => p.y) - points.Min(p => p.y));
        internal override Vector2 LocalCenter => offset + new Vector2((points.Max(p => p.x) + points.Min(p => p.x)) / 2, (points.Max(p => p.y) + points.Min(p => p.y)) / 2);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct LayerMask
    {
        internal static readonly string[] names = new string[32];
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        /// <summary>
        /// The names array is empty until the host fills it, so even "Default" gives -1 here, while
        /// Unity has built-in layers such as Default at 0.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | 1 << l);
    }

    public static class Physics2D
    {
        const float Touch = 0.001f;
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() => contacts.Clear();

        static bool Overlap(Collider2D a, Collider2D b, float slack)
        {
            var (amin, amax) = a.Box();
            var (bmin, bmax) = b.Box();
            return amin.x <= bmax.x + slack && bmin.x <= amax.x + slack && amin.y <= bmax.y + slack && bmin.y <= amax.y + slack;
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider2D> colliders = Engine.Live<Collider2D>().ToList();
            Dictionary<Collider2D, Rigidbody2D> bodyOf = colliders.ToDictionary<Collider2D, Collider2D, Rigidbody2D>(c => c, c => c.attachedRigidbody, ReferenceEqualityComparer.Instance);
            List<Collider2D> solid = colliders.Where(c => !c.isTrigger && bodyOf[c] == null).ToList();
            ILookup<Rigidbody2D, Collider2D> ownOf = colliders.Where(c => !c.isTrigger && bodyOf[c] != null).ToLookup<Collider2D, Rigidbody2D>(c => bodyOf[c], ReferenceEqualityComparer.Instance);
            foreach (Rigidbody2D rb in Engine.SceneObjects().Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
            {
                rb.velocity += new Vector2(0, -9.81f * rb.gravityScale * dt);
                rb.velocity *= 1f / (1f + rb.drag * dt);
                rb.transform.position += (Vector3)(rb.velocity * dt);
                if (rb.angularVelocity != 0)
                {
                    rb.transform.rotation = rb.transform.rotation * Quaternion.AngleAxis(rb.angularVelocity * dt, Vector3.forward);
                }
                // Bodies are pushed out only from colliders that have no Rigidbody2D, so two
                // bodies pass through each other and only get contact messages, unlike Unity,
                // which resolves body-to-body collisions.
                foreach (Collider2D own in ownOf[rb])
                {
                    foreach (Collider2D wall in solid) PushOut(rb, own, wall);
                }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
                    if ((ra == null && rb == null) || ReferenceEquals(ra, rb) || !Overlap(a, b, Touch)) continue;
                    now.Add((a, b));
                    if (!contacts.Contains((a, b))) entered.Add((a, b));
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
            // Only Enter messages are sent; Unity also sends Stay and Exit messages for triggers
            // and collisions, which this stub never does.
            foreach (var (a, b) in entered)
            {
                if (!a.Alive || !b.Alive) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.SendMessage(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.SendMessage(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Engine.SendMessage(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }

        /// <summary>Moves a body out of a wall along the shallower axis and stops that motion.</summary>
        static void PushOut(Rigidbody2D rb, Collider2D own, Collider2D wall)
        {
            var (amin, amax) = own.Box();
            var (bmin, bmax) = wall.Box();
            float left = amax.x - bmin.x, right = bmax.x - amin.x, down = amax.y - bmin.y, up = bmax.y - amin.y;
            if (left <= 0 || right <= 0 || down <= 0 || up <= 0) return;
            float dx = left < right ? -left : right, dy = down < up ? -down : up;
            if (Math.Abs(dx) < Math.Abs(dy))
            {
                rb.transform.position += new Vector3(dx, 0, 0);
                rb.velocity = new Vector2(0, rb.velocity.y);
            }
            else
            {
                rb.transform.position += new Vector3(0, dy, 0);
                rb.velocity = new Vector2(rb.velocity.x, 0);
            }
        }

        static IEnumerable<Collider2D> InCircle(Vector2 point, float radius, int layerMask) =>
            Engine.Live<Collider2D>().Where(c =>
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) return false;
                var (min, max) = c.Box();
                float x = Mathf.Clamp(point.x, min.x, max.x) - point.x, y = Mathf.Clamp(point.y, min.y, max.y) - point.y;
                return x * x + y * y <= radius * radius;
            });

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => InCircle(point, radius, layerMask).FirstOrDefault();
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => InCircle(point, radius, layerMask).ToArray();
    }
}
