// Part of the Unity stand-in (see Engine.cs): colliders as spheres, rigidbodies, queries. No contact solver:
// OnCollisionEnter and OnParticleCollision are raised by whoever drives the run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Collider : Component
    {
        bool itsEnabled = true;
        public bool enabled { get => itsEnabled; set => itsEnabled = value; }
        /// <summary>Host side: the collider is taken as a sphere of this radius around its transform.</summary>
        public float radius = 0.5f;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        public Vector3 center => transform.position;
        public Bounds bounds => new Bounds(transform.position, Vector3.one * (radius * 2f));
        /// <summary>
        /// Treats the collider as a sphere, whereas Unity finds the closest point on the collider's
        /// actual shape.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return d.magnitude <= radius ? position : transform.position + d.normalized * radius;
        }
        public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
        internal bool Active => enabled && !itsDestroyed && gameObject.IsLive;
    }

    public class CapsuleCollider : Collider { }

    public class Collider2D : Behaviour
    {
        /// <summary>Host side: the collider is taken as a circle of this radius around its transform.</summary>
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        /// <summary>Host side: what the engine hands to OnCollisionEnter when a contact begins.</summary>
        public Collision(Collider other, Vector3 relativeVelocity, Vector3 point)
        {
            collider = other;
            this.relativeVelocity = relativeVelocity;
            Vector3 n = relativeVelocity.sqrMagnitude > 0f ? -relativeVelocity.normalized : Vector3.up;
            contacts = new[] { new ContactPoint { point = point, normal = n } };
        }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
    }

    public class Rigidbody : Component
    {
        public Vector3 linearVelocity;
        public Vector3 angularVelocity;
        public float linearDamping;
        public float angularDamping = 0.05f;
        public float mass = 1f;
        public bool isKinematic;
        public int solverIterations = 6;
        public RigidbodyConstraints constraints;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        /// <summary>
        /// Changes the velocity at once, whereas Unity gathers forces and applies them at the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            linearVelocity += Change(force, mode, mass);
        }
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
        /// <summary>
        /// Divides by mass instead of using an inertia tensor as Unity does.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            angularVelocity += Change(torque, mode, mass);
        }
        static Vector3 Change(Vector3 v, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Force: return v * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }
        public void Sleep() { linearVelocity = Vector3.zero; angularVelocity = Vector3.zero; }

        /// <summary>
        /// Applies no gravity, unlike Unity, and leaves a body with any joint that has a connected
        /// body entirely unmoved instead of solving the joint.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            foreach (Joint j in GetComponents<Joint>())
            {
                if (j.connectedBody) return;
            }
            linearVelocity *= Math.Max(0f, 1f - linearDamping * dt);
            angularVelocity *= Math.Max(0f, 1f - angularDamping * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) linearVelocity.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) linearVelocity.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) linearVelocity.z = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0f;
            transform.position += linearVelocity * dt;
            float w = angularVelocity.magnitude;
            if (w > 1E-6f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity / w) * transform.rotation;
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
        public bool enablePreprocessing = true;
        public Vector3 axis = Vector3.right;
    }
    public class FixedJoint : Joint { }
    public struct JointLimits { public float min; public float max; }
    public struct JointSpring { public float spring; public float damper; public float targetPosition; }
    public class HingeJoint : Joint
    {
        public bool useLimits;
        public bool useSpring;
        public JointLimits limits;
        public JointSpring spring;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;
        static readonly HashSet<(Collider, Collider)> itsIgnored = new HashSet<(Collider, Collider)>();

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody b in Engine.itsBodies.ToArray())
            {
                if (!b.itsDestroyed && b.gameObject.IsLive) b.Integrate(dt);
            }
        }

        static IEnumerable<Collider> Candidates(int layerMask)
        {
            foreach (Collider c in Engine.itsColliders.ToArray())
            {
                if (c.Active && (layerMask & (1 << c.gameObject.layer)) != 0) yield return c;
            }
        }

        // Distance along the (unit) ray to a sphere; false when it misses or starts inside.
        static bool RaySphere(Vector3 origin, Vector3 dir, Vector3 center, float r, out float t)
        {
            t = 0f;
            Vector3 l = center - origin;
            float tca = Vector3.Dot(l, dir);
            float d2 = Vector3.Dot(l, l) - tca * tca;
            if (l.sqrMagnitude <= r * r || d2 > r * r) return false;
            t = tca - Mathf.Sqrt(r * r - d2);
            return t >= 0f;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Raycast(origin, direction, out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => SphereCast(origin, 0f, direction, out hitInfo, maxDistance, layerMask);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            Vector3 dir = direction.normalized;
            foreach (Collider c in Candidates(layerMask))
            {
                Vector3 center = c.transform.position;
                if (RaySphere(origin, dir, center, c.radius + radius, out float t) && t <= maxDistance && t < best)
                {
                    best = t;
                    Vector3 normal = (origin + dir * t - center).normalized;
                    hitInfo = new RaycastHit { collider = c, distance = t, normal = normal, point = center + normal * c.radius };
                }
            }
            return hitInfo.collider != null;
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Collider c in Candidates(layerMask))
            {
                Vector3 center = c.transform.position;
                float r = c.radius + radius;
                if ((center - origin).sqrMagnitude <= r * r)
                {
                    hits.Add(new RaycastHit { collider = c, distance = 0f, normal = -dir, point = Vector3.zero });
                }
                else if (RaySphere(origin, dir, center, r, out float t) && t <= maxDistance)
                {
                    Vector3 normal = (origin + dir * t - center).normalized;
                    hits.Add(new RaycastHit { collider = c, distance = t, normal = normal, point = center + normal * c.radius });
                }
            }
            return hits.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => OverlapSphere(position, radius, AllLayers);
        /// <summary>
        /// The trigger interaction argument is ignored here, unlike Unity.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var list = new List<Collider>();
            foreach (Collider c in Candidates(layerMask))
            {
                float r = c.radius + radius;
                if ((c.transform.position - position).sqrMagnitude <= r * r) list.Add(c);
            }
            return list.ToArray();
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers)
        {
            Collider[] all = OverlapSphere(position, radius, layerMask);
            int n = Math.Min(all.Length, results.Length);
            Array.Copy(all, results, n);
            return n;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) return;
            if (ignore) { itsIgnored.Add((collider1, collider2)); itsIgnored.Add((collider2, collider1)); }
            else { itsIgnored.Remove((collider1, collider2)); itsIgnored.Remove((collider2, collider1)); }
        }
        /// <summary>Host side: whether a contact between the two is to be raised.</summary>
        public static bool GetIgnoreCollision(Collider collider1, Collider collider2) => itsIgnored.Contains((collider1, collider2));
        internal static void ClearIgnored() { itsIgnored.Clear(); }
    }

    public static class Physics2D
    {
        /// <summary>A point query: the 2D collider whose circle holds the origin (the direction is not used).</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // Unity casts along the direction and reports the first collider hit, whereas this
            // looks only at the origin.
            Collider2D best = null;
            float bestDistance = float.PositiveInfinity;
            foreach (Collider2D c in Engine.itsColliders2D.ToArray())
            {
                if (c.itsDestroyed || !c.enabled || !c.gameObject.IsLive) continue;
                float d = ((Vector2)c.transform.position - origin).magnitude;
                if (d <= c.radius && d < bestDistance) { best = c; bestDistance = d; }
            }
            return new RaycastHit2D { collider = best, point = origin };
        }
    }
}
