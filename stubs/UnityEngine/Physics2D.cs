// Stand-in for the Unity engine's 2D physics: colliders with bounds, a Rigidbody2D that the frame
// loop integrates (velocity, gravity when Dynamic), and Physics2D.Raycast against the enabled
// colliders of active objects. No overlap detection and no collision solving.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        protected virtual Vector2 LocalSize { get { return new Vector2(1, 1); } }
        protected virtual Vector2 LocalCenter { get { return offset; } }
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = LocalSize;
                Vector3 c = transform.TransformPoint(LocalCenter);
                float z = transform.eulerAngles.z * Mathf.Deg2Rad;
                float w = Math.Abs(size.x * s.x), h = Math.Abs(size.y * s.y);
                float cos = Math.Abs(Mathf.Cos(z)), sin = Math.Abs(Mathf.Sin(z));
                return new Bounds(c, new Vector3(w * cos + h * sin, w * sin + h * cos, 0));
            }
        }
        /// <summary>
        /// Every shape except a circle is tested against its axis-aligned bounds, so a rotated box
        /// is hit on the larger box that encloses it. Unity tests the collider's actual shape.
        /// </summary>
        internal virtual float? Hit(Vector2 origin, Vector2 dir, float distance)
        {
            Bounds b = bounds;
            float tmin = 0, tmax = distance;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                float lo = axis == 0 ? b.min.x : b.min.y, hi = axis == 0 ? b.max.x : b.max.y;
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return null; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return null;
            }
            return tmin;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        protected override Vector2 LocalSize { get { return size; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        protected override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
        internal override float? Hit(Vector2 origin, Vector2 dir, float distance)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            Vector2 m = origin - (Vector2)bounds.center;
            float b = Vector2.Dot(m, dir), c = Vector2.Dot(m, m) - r * r;
            if (c <= 0) return 0;
            float disc = b * b - c;
            if (b > 0 || disc < 0) return null;
            float t = -b - Mathf.Sqrt(disc);
            return t <= distance ? t : (float?)null;
        }
    }

    /// <summary>Hit by its bounds.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        protected override Vector2 LocalSize { get { return new Vector2(points.Max(p => p.x) - points.Min(p => p.x), points.Max(p => p.y) - points.Min(p => p.y)); } }
        protected override Vector2 LocalCenter { get { return offset + new Vector2((points.Max(p => p.x) + points.Min(p => p.x)) / 2, (points.Max(p => p.y) + points.Min(p => p.y)) / 2); } }
    }

    public class EdgeCollider2D : PolygonCollider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType;
        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }
        /// <summary>A force on a body of mass 1, over one fixed step.</summary>
        public void AddForce(Vector2 force)
        {
            // Mass is not modelled, and the velocity changes at once by force times the step. In
            // Unity, the force is divided by the body's mass and applied during the next physics
            // step.
            if (bodyType == RigidbodyType2D.Dynamic) velocity += force * Time.fixedDeltaTime;
        }
        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Static) return;
            if (bodyType == RigidbodyType2D.Dynamic) velocity += Physics2D.gravity * gravityScale * dt;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Layer names are fixed in this table rather than read from project settings. A name that
        /// is not in it gives -1 from NameToLayer, as in Unity.
        /// </summary>
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default";
            names[8] = "Platforms";
            names[11] = "OneWayPlatforms";
            names[17] = "MovingPlatforms";
            names[18] = "MovingOneWayPlatforms";
        }
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int i) { return new LayerMask { value = i }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public const int DefaultRaycastLayers = -5;

        /// <summary>The nearest enabled collider of an active object on the mask's layers.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 dir = direction.normalized;
            RaycastHit2D best = new RaycastHit2D();
            foreach (Collider2D c in Host.FindAll(typeof(Collider2D)).Cast<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float? t = c.Hit(origin, dir, distance);
                if (t.HasValue && (best.collider == null || t.Value < best.distance))
                    best = new RaycastHit2D { collider = c, distance = t.Value, point = origin + dir * t.Value };
            }
            return best;
        }
    }
}
