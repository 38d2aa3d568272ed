// Stand-in for Unity's physics, plain: box colliders as world-aligned bounds, trigger messages each fixed step, rays, rigidbodies that only move by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Contains(Vector3 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        public bool Intersects(Bounds b)
        {
            return min.x < b.max.x && max.x > b.min.x && min.y < b.max.y && max.y > b.min.y && min.z < b.max.z && max.z > b.min.z;
        }
    }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        PhysicMaterial physicMaterial;

        public PhysicMaterial material
        {
            get { return physicMaterial ?? (physicMaterial = new PhysicMaterial()); }
            set { physicMaterial = value; }
        }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        public Bounds bounds
        {
            get
            {
                var t = transform;
                Vector3 half = Vector3.Scale(t.lossyScale, LocalSize) * 0.5f;
                Quaternion r = t.rotation;
                Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
                var extents = new Vector3(
                    Mathf.Abs(ax.x * half.x) + Mathf.Abs(ay.x * half.y) + Mathf.Abs(az.x * half.z),
                    Mathf.Abs(ax.y * half.x) + Mathf.Abs(ay.y * half.y) + Mathf.Abs(az.y * half.z),
                    Mathf.Abs(ax.z * half.x) + Mathf.Abs(ay.z * half.y) + Mathf.Abs(az.z * half.z));
                return new Bounds(t.TransformPoint(LocalCenter), extents * 2f);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class WheelCollider : Collider
    {
        /// <summary>
        /// rpm is a writable field that nothing updates here, while Unity's is read-only and
        /// computed by the wheel simulation.
        /// </summary>
        public float motorTorque, brakeTorque, steerAngle, rpm;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, centerOfMass;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }

        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Active()
        {
            return Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
        }

        internal static void Step(float dt)
        {
            foreach (var body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
                if (body.velocity != Vector3.zero) body.transform.position += body.velocity * dt;

            var colliders = Active();
            var now = new HashSet<(Collider, Collider)>();
            // Any trigger that overlaps any other enabled collider on another object gets messages
            // here without a rigidbody, whereas Unity needs a rigidbody on one side.
            foreach (var trigger in colliders.Where(c => c.isTrigger))
            {
                Bounds b = trigger.bounds;
                foreach (var other in colliders)
                    if (other != trigger && other.gameObject != trigger.gameObject && b.Intersects(other.bounds) && !now.Contains((other, trigger)))
                        now.Add((trigger, other));
            }
            foreach (var pair in now) Send(pair, touching.Contains(pair) || touching.Contains((pair.Item2, pair.Item1)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching)
                if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1)) && colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2))
                    Send(pair, "OnTriggerExit");
            touching = now;
        }

        static void Send((Collider, Collider) pair, string message)
        {
            Engine.SendMessage(pair.Item1.gameObject, message, pair.Item2, SendMessageOptions.DontRequireReceiver);
            Engine.SendMessage(pair.Item2.gameObject, message, pair.Item1, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Reset() { touching.Clear(); }

        /// <summary>
        /// The default mask of -1 covers every layer, including the Ignore Raycast layer that
        /// Unity's default mask leaves out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 d = direction.normalized;
            foreach (var c in Active())
            {
                // Triggers are always skipped here, while Unity's raycasts hit triggers by
                // default.
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float near = 0f, far = maxDistance;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
                    float v = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                    float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
                    float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
                    if (Mathf.Abs(v) < 1e-6f)
                    {
                        hit = o >= lo && o <= hi;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                    hit = near <= far;
                }
                // A ray that starts inside a box hits it at distance 0 here, whereas Unity's
                // raycast ignores colliders that contain the origin.
                if (hit && near < hitInfo.distance)
                    hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
            }
            return hitInfo.collider != null;
        }
    }
}
