// Stand-in for Unity's physics: rigidbodies moved by their velocity, box and sphere colliders that send
// trigger and collision messages as they start, keep or stop overlapping, and raycasts. No contact solving.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public enum RigidbodyConstraints
    {
        None
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1f;
        public float drag;
        public RigidbodyConstraints constraints;

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force * (1f / mass); break;
                default: velocity += force; break;
            }
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public abstract Bounds bounds { get; }
        internal Vector3 Center => transform.position + transform.rotation * Scaled(center);
        internal Vector3 Scaled(Vector3 v) => new Vector3(v.x * Math.Abs(transform.lossyScale.x), v.y * Math.Abs(transform.lossyScale.y), v.z * Math.Abs(transform.lossyScale.z));
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// Unity's bounds is the world box that encloses the rotated collider. This one takes the
        /// scaled size as it is and ignores rotation, so a turned box overlaps and is hit as if it
        /// were not rotated.
        /// </summary>
        public override Bounds bounds => new Bounds(Center, Scaled(size));
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal float Radius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Max(Math.Abs(transform.lossyScale.y), Math.Abs(transform.lossyScale.z)));
        public override Bounds bounds => new Bounds(Center, new Vector3(2, 2, 2) * Radius);
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            ignored.Clear();
            touching.Clear();
        }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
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

        static List<Collider> Colliders() => Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        // One fixed step: bodies move, then every pair that overlaps and has a body gets its messages
        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * dt;
                body.velocity = body.velocity * Math.Max(0f, 1f - body.drag * dt);
                body.transform.position += body.velocity * dt;
            }
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject != b.gameObject && !ignored.Contains((a, b)) && (Body(a) || Body(b)) && Overlap(a, b)) now.Add((a, b));
                }
            }
            foreach (var pair in now) Message(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && all.Contains(p.Item1) && all.Contains(p.Item2)).ToList()) Message(pair, "Exit");
            touching = now;
        }

        static bool Body(Collider c) => c.GetComponentInParent<Rigidbody>() != null;

        static void Message((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Send(pair.a, pair.b, trigger, phase);
            Send(pair.b, pair.a, trigger, phase);
        }

        static void Send(Collider self, Collider other, bool trigger, string phase)
        {
            object argument = trigger ? (object)other : new Collision { collider = other };
            // Only the collider's own object gets messages. Unity also sends them to the object of
            // the Rigidbody the collider belongs to, when that Rigidbody sits on a parent.
            foreach (Behaviour b in self.gameObject.components.OfType<Behaviour>().ToList())
            {
                // Disabled behaviours are skipped here, whereas Unity sends collision and trigger
                // messages to disabled MonoBehaviours as well.
                if (self && b.isEnabled && self.gameObject.activeInHierarchy) Engine.Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase, argument);
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb) return Vector3.Distance(sa.Center, sb.Center) <= sa.Radius + sb.Radius;
            if (a is SphereCollider s) return Vector3.Distance(Closest(b.bounds, s.Center), s.Center) <= s.Radius;
            if (b is SphereCollider t) return Vector3.Distance(Closest(a.bounds, t.Center), t.Center) <= t.Radius;
            Bounds x = a.bounds, y = b.bounds;
            return Math.Abs(x.center.x - y.center.x) * 2 <= x.size.x + y.size.x
                && Math.Abs(x.center.y - y.center.y) * 2 <= x.size.y + y.size.y
                && Math.Abs(x.center.z - y.center.z) * 2 <= x.size.z + y.size.z;
        }

        static Vector3 Closest(Bounds box, Vector3 p)
        {
            Vector3 min = box.center - box.size * 0.5f, max = box.center + box.size * 0.5f;
            return new Vector3(Math.Clamp(p.x, min.x, max.x), Math.Clamp(p.y, min.y, max.y), Math.Clamp(p.z, min.z, max.z));
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) => Raycast(new Ray(origin, direction), out hit, float.PositiveInfinity);

        // The nearest collider the ray enters from outside (slab test on its box), triggers included as by Unity's default
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            hit.distance = float.PositiveInfinity;
            foreach (Collider c in Colliders())
            {
                // Spheres are tested by their bounding box, so a ray that passes the corner region
                // beside a sphere counts as a hit, which Unity's exact sphere test would not
                // report.
                Bounds box = c.bounds;
                float near = 0f, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis);
                    float lo = Axis(box.center, axis) - Axis(box.size, axis) / 2, hi = lo + Axis(box.size, axis);
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (o < lo || o > hi) far = -1f;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near > 0f && near <= far && near < hit.distance)
                {
                    hit = new RaycastHit { collider = c, point = ray.GetPoint(near), distance = near };
                }
            }
            return hit.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }
}
