// Stand-in for the engine's 2D physics: box and circle colliders in the x-y plane, rigidbodies moved
// by their velocity (and gravity) each fixed step, OnTriggerEnter2D / OnCollisionEnter2D (Stay, Exit)
// sent when two colliders start (go on, stop) overlapping, and the overlap and cast queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        [field: SerializeField] public Vector2 velocity { get; set; }
        [field: SerializeField] public float gravityScale { get; set; } = 1;
        [field: SerializeField] public float mass { get; set; } = 1;
        [field: SerializeField] public RigidbodyType2D bodyType { get; set; }
        [field: SerializeField] public bool simulated { get; set; } = true;

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            float m = mass <= 0 ? 1 : mass;
            velocity += mode == ForceMode2D.Impulse ? force / m : force * (Time.fixedDeltaTime / m);
        }
    }

    public class Collider2D : Behaviour
    {
        [field: SerializeField] public bool isTrigger { get; set; }
        [field: SerializeField] public Vector2 offset { get; set; }

        public Vector2 Center => (Vector2)transform.position + (Vector2)Vector3.Scale(offset, transform.lossyScale);

        public virtual Bounds bounds => new Bounds(Center, Vector3.zero);

        public virtual bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }

        internal bool Overlaps(Vector2 center, float radius)
        {
            Bounds b = bounds;
            float cx = Mathf.Clamp(center.x, b.min.x, b.max.x);
            float cy = Mathf.Clamp(center.y, b.min.y, b.max.y);
            return Vector2.Distance(new Vector2(cx, cy), center) <= radius;
        }

        internal virtual bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c)
            {
                return Overlaps(c.Center, c.WorldRadius);
            }
            Bounds a = bounds;
            Bounds b = other.bounds;
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [field: SerializeField] public Vector2 size { get; set; } = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                // Rotation is ignored, so the box stays axis-aligned, while Unity rotates a
                // BoxCollider2D with its transform.
                return new Bounds(Center, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [field: SerializeField] public float radius { get; set; } = 0.5f;

        internal float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));

        public override Bounds bounds => new Bounds(Center, new Vector3(WorldRadius * 2, WorldRadius * 2, 0));

        public override bool OverlapPoint(Vector2 point) => Vector2.Distance(point, Center) <= WorldRadius;

        /// <summary>
        /// Another circle is tested as its square bounds here, so two circles near those corners
        /// count as touching, where Unity uses the true distance between circles.
        /// </summary>
        internal override bool Overlaps(Collider2D other) => other.Overlaps(Center, WorldRadius);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        public const int DefaultRaycastLayers = -5;

        static Physics2D()
        {
            Engine.Cleared += touching.Clear;
        }

        private static List<Collider2D> Colliders(int layerMask) => Engine.AllObjects()
            .Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
            .SelectMany(g => g.GetComponents<Collider2D>())
            .Where(c => c.enabled)
            .ToList();

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
            {
                if (!body.simulated || body.bodyType == RigidbodyType2D.Static)
                {
                    continue;
                }
                if (body.bodyType == RigidbodyType2D.Dynamic)
                {
                    body.velocity += gravity * (body.gravityScale * dt);
                }
                // Bodies only move by velocity and are never pushed apart on contact, unlike
                // Unity, whose solver separates colliding dynamic bodies.
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            List<Collider2D> all = Colliders(-1);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i];
                    Collider2D b = all[j];
                    // Any two colliders on different objects get messages here, even when neither
                    // has a Rigidbody2D; Unity sends none for such a pair.
                    if (a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach (var pair in now)
            {
                Contact(pair.Item1, pair.Item2, touching.Contains(pair) ? "Stay" : "Enter");
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (pair.Item1 && pair.Item2)
                {
                    Contact(pair.Item1, pair.Item2, "Exit");
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Contact(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b, otherCollider = a });
                Engine.Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a, otherCollider = b });
            }
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Colliders(layerMask).Where(c => c.Overlaps(point, radius)).ToArray();
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask = DefaultRaycastLayers)
        {
            return Sweep(origin, direction, distance, layerMask, (p, c) => c.Overlaps(p, radius)).FirstOrDefault();
        }

        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask = DefaultRaycastLayers)
        {
            // The angle argument is ignored, so the box is always axis-aligned, unlike Unity.
            return Sweep(origin, direction, distance, layerMask, (p, c) =>
            {
                Bounds b = c.bounds;
                return p.x - size.x / 2 <= b.max.x && b.min.x <= p.x + size.x / 2 && p.y - size.y / 2 <= b.max.y && b.min.y <= p.y + size.y / 2;
            }).ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            // The distance is capped at 1000 here; Unity casts an infinite ray.
            return Sweep(origin, direction, Math.Min(distance, 1000), layerMask, (p, c) => c.OverlapPoint(p)).FirstOrDefault();
        }

        private static List<RaycastHit2D> Sweep(Vector2 origin, Vector2 direction, float distance, int layerMask, Func<Vector2, Collider2D, bool> hits)
        {
            List<RaycastHit2D> found = new List<RaycastHit2D>();
            List<Collider2D> candidates = Colliders(layerMask);
            Vector2 dir = direction.normalized;
            // The path is sampled every 0.05 units, so a collider thinner than a step can be
            // missed, and point and distance are the sample's, not the exact contact Unity
            // reports. For example, a 1-unit cast takes 20 steps.
            int steps = Math.Max(1, (int)Math.Ceiling(distance / 0.05f));
            for (int i = 0; i <= steps && candidates.Count > 0; i++)
            {
                float d = distance * i / steps;
                Vector2 p = origin + dir * d;
                foreach (Collider2D c in candidates.ToList())
                {
                    if (hits(p, c))
                    {
                        found.Add(new RaycastHit2D { collider = c, point = p, distance = d });
                        candidates.Remove(c);
                    }
                }
            }
            return found;
        }
    }
}
