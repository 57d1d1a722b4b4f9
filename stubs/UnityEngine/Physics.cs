// Stand-in for Unity's physics, plain: box colliders, bodies moved one step a frame with drag and spin,
// trigger and collision messages for new overlaps, an elastic push between colliding bodies, and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // An axis-aligned box around its transform.
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool isTrigger;

        public Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public float maxAngularVelocity = 7;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        internal bool sleeping;

        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.FrameLength;
            sleeping = false;
        }

        // The body's inertia is that of a cube as wide as its collider.
        public void AddTorque(Vector3 torque)
        {
            float width = collider ? collider.bounds.size.x : 1;
            angularVelocity += torque / (mass * width * width / 6) * Time.FrameLength;
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            sleeping = false;
        }

        public void Sleep()
        {
            sleeping = true;
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }

        public bool IsSleeping() => sleeping;
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
    }

    public static class Physics
    {
        const float SleepSpeed = 0.1f;
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        internal static void Reset() => overlaps.Clear();

        static List<Collider> Colliders(List<GameObject> live) => live.SelectMany(g => g.components.OfType<Collider>()).ToList();

        internal static void Step(List<GameObject> live)
        {
            float dt = Time.FrameLength;
            // No gravity is applied to any body here, unlike Unity, where a rigidbody falls under
            // gravity by default.
            foreach (Rigidbody body in live.Select(g => g.rigidbody).Where(b => b != null && !b.isKinematic && !b.sleeping))
            {
                Collider box = body.collider;
                float halfWidth = box ? box.bounds.extents.x : 0;
                body.velocity += Vector3.Cross(body.angularVelocity, Vector3.up) * halfWidth * dt;
                body.transform.position += body.velocity * dt;
                body.velocity *= Math.Max(0, 1 - body.drag * dt);
                body.angularVelocity *= Math.Max(0, 1 - body.angularDrag * dt);
                if (body.velocity.magnitude < SleepSpeed) body.Sleep();
            }

            List<Collider> colliders = Colliders(live);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.rigidbody == null && b.rigidbody == null || a.gameObject == b.gameObject) continue;
                    if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (overlaps.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Host.SendPhysics(a, "OnTriggerEnter", b);
                        Host.SendPhysics(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Push(a, b);
                        Host.SendPhysics(a, "OnCollisionEnter", new Collision(b.gameObject));
                        Host.SendPhysics(b, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            // Only pairs that involve a trigger get an exit message. Unity also sends
            // OnCollisionExit and the Stay messages, which this stub never sends.
            foreach (var (a, b) in overlaps.Except(now).ToList())
                if ((a.isTrigger || b.isTrigger) && colliders.Contains(a) && colliders.Contains(b))
                {
                    Host.SendPhysics(a, "OnTriggerExit", b);
                    Host.SendPhysics(b, "OnTriggerExit", a);
                }
            overlaps = now;
        }

        // Elastic, along the line between the centres; a kinematic or body-less side doesn't move.
        static void Push(Collider a, Collider b)
        {
            Rigidbody ra = a.rigidbody, rb = b.rigidbody;
            float ia = ra == null || ra.isKinematic ? 0 : 1 / ra.mass;
            float ib = rb == null || rb.isKinematic ? 0 : 1 / rb.mass;
            Vector3 n = (b.bounds.center - a.bounds.center).normalized;
            Vector3 va = ra == null ? Vector3.zero : ra.velocity;
            Vector3 vb = rb == null ? Vector3.zero : rb.velocity;
            float approach = Vector3.Dot(va - vb, n);
            if (ia + ib == 0 || approach <= 0) return;
            // The whole approach speed is turned back, as for a perfectly bouncy material; with
            // Unity's default material, whose bounciness is zero, bodies don't bounce back.
            float impulse = 2 * approach / (ia + ib);
            if (ia > 0)
            {
                ra.velocity -= n * impulse * ia;
                ra.sleeping = false;
            }
            if (ib > 0)
            {
                rb.velocity += n * impulse * ib;
                rb.sleeping = false;
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Colliders(Host.LiveObjects()).Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Bounds b = c.bounds;
                // near starts at 0, so a ray that begins inside a box hits it at distance 0; Unity
                // doesn't report colliders that contain the ray's origin.
                float near = 0, far = distance;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis);
                    float lo = Axis(b.min, axis), hi = Axis(b.max, axis);
                    if (Math.Abs(d) < 1e-8f)
                    {
                        hit = o >= lo && o <= hi;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    hit = near <= far;
                }
                if (hit && near < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = near, point = ray.origin + ray.direction * near };
            }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }
}
