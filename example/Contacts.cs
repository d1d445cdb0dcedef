// The host's part of the physics that the stand-in leaves out (it has no contact solver): after each fixed step it
// raises OnCollisionEnter when two bodies' spheres begin to touch, and OnParticleCollision when the particles of a
// playing emitter reach a collider in front of it, as Unity's physics would report them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Two checks run after each fixed step once Install has made Step the engine's physics
    /// callback: sphere overlap between bodies, and range-and-cone hits for particle emitters. Each
    /// check keeps state across steps so that it reports a contact only when the contact begins.
    /// </summary>
    public static class Contacts
    {
        /// <summary>
        /// Pairs of collider instance ids that overlapped in the last step, in the order Bodies met
        /// them. A pair in here gets no second OnCollisionEnter until it has been apart for a step.
        /// </summary>
        static readonly HashSet<(int, int)> itsTouching = new HashSet<(int, int)>();
        /// <summary>
        /// Colliders that each emitter has already hit in its current burst. An entry is dropped
        /// once the emitter stops or runs out of particles, so the next burst can hit the same
        /// colliders again.
        /// </summary>
        static readonly Dictionary<ParticleSystem, HashSet<Collider>> itsHits = new Dictionary<ParticleSystem, HashSet<Collider>>();
        /// <summary>
        /// Whether a component type declares OnParticleCollision, found by reflection once per type
        /// and then cached.
        /// </summary>
        static readonly Dictionary<System.Type, bool> itsHandlers = new Dictionary<System.Type, bool>();

        public static void Install()
        {
            // Clearing first keeps contacts left from an earlier scene from holding back enter
            // events in the new one.
            itsTouching.Clear();
            itsHits.Clear();
            Engine.PhysicsStepped = Step;
        }

        static void Step()
        {
            Collider[] colliders = Object.FindObjectsOfType<Collider>(false);
            Bodies(colliders);
            Particles();
        }

        /// <summary>
        /// Climbs from the collider toward the scene root and returns the first rigidbody that sits
        /// beside a LifeManager, or else the outermost rigidbody it met. An enemy's body child has
        /// its own rigidbody but no LifeManager, so the result is the enemy object's rigidbody.
        /// </summary>
        static Rigidbody Root(Collider c)
        {
            Rigidbody found = null;
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                Rigidbody r = t.GetComponent<Rigidbody>();
                if (r != null) found = r;
                if (t.GetComponent<LifeManager>() != null && r != null) return r;
            }
            return found;
        }

        static void Bodies(Collider[] colliders)
        {
            var now = new HashSet<(int, int)>();
            var bodies = new List<(Collider c, Rigidbody root)>();
            foreach (Collider c in colliders)
            {
                // Host.Setup names layers only from 8 up, so lower layers take no part in
                // contacts.
                if (!c.enabled || c.gameObject.layer < 8) continue;
                Rigidbody root = Root(c);
                if (root != null) bodies.Add((c, root));
            }
            for (int i = 0; i < bodies.Count; i++)
            {
                for (int j = i + 1; j < bodies.Count; j++)
                {
                    var (a, ra) = bodies[i];
                    var (b, rb) = bodies[j];
                    // Skips two colliders of one body, two kinematic bodies, and pairs that the
                    // physics settings ignore.
                    if (ra == rb || (ra.isKinematic && rb.isKinematic) || Physics.GetIgnoreCollision(a, b)) continue;
                    // A docked part sits under its host, so a host and its parts never report
                    // touching.
                    if (a.transform.IsChildOf(rb.transform) || b.transform.IsChildOf(ra.transform)) continue;
                    // Each collider counts as a sphere of its radius around its position. Two
                    // radius-2 bodies touch at 4 units apart or less, tested on squares.
                    float reach = a.radius + b.radius;
                    if ((a.transform.position - b.transform.position).sqrMagnitude > reach * reach) continue;
                    var key = (a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    // A pair still touching is kept in now, so it stays held back without a new
                    // event.
                    if (itsTouching.Contains(key)) continue;
                    // Each side gets the other collider and the velocity relative to itself, so
                    // the two events carry opposite velocities and share one point on a's surface.
                    Vector3 relative = ra.linearVelocity - rb.linearVelocity;
                    Vector3 point = a.ClosestPoint(b.transform.position);
                    a.gameObject.SendMessage("OnCollisionEnter", new Collision(b, relative, point), SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnCollisionEnter", new Collision(a, -relative, point), SendMessageOptions.DontRequireReceiver);
                }
            }
            itsTouching.Clear();
            itsTouching.UnionWith(now);
        }

        static bool HandlesHits(ParticleSystem p)
        {
            foreach (MonoBehaviour m in p.GetComponents<MonoBehaviour>())
            {
                System.Type t = m.GetType();
                if (!itsHandlers.TryGetValue(t, out bool handles))
                {
                    handles = t.GetMethod("OnParticleCollision", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
                    itsHandlers[t] = handles;
                }
                if (handles) return true;
            }
            return false;
        }

        static void Particles()
        {
            foreach (ParticleSystem p in Object.FindObjectsOfType<ParticleSystem>(false))
            {
                // A stopped or empty emitter loses its hit set here.
                if (!p.isPlaying || p.particleCount == 0)
                {
                    itsHits.Remove(p);
                    continue;
                }
                if (!p.collision.enabled || !HandlesHits(p)) continue;
                float range = 15f, angle = 180f;
                ArmamentAction armament = p.GetComponentInParent<ArmamentAction>();
                // An emitter under an armament, but not under a warhead, takes range x and
                // half-angle y, floored at 5 and 15: (3, 10) becomes 5 units within 15 degrees.
                if (armament != null && p.GetComponentInParent<WarheadAction>() == null)
                {
                    Vector4 reach = armament.GetActionRange();
                    range = Mathf.Max(reach.x, 5f);
                    angle = Mathf.Max(reach.y, 15f);
                }
                if (!itsHits.TryGetValue(p, out HashSet<Collider> hit)) itsHits[p] = hit = new HashSet<Collider>();
                Vector3 origin = p.transform.position;
                foreach (Collider c in Physics.OverlapSphere(origin, range, p.collision.collidesWith))
                {
                    if (c.gameObject.layer < 8 || hit.Contains(c)) continue;
                    Vector3 to = c.transform.position - origin;
                    // Skips colliders whose centre lies within radius plus 0.5 of the emitter, or
                    // outside the cone around its up axis.
                    if (to.magnitude < c.radius + 0.5f || Vector3.Angle(p.transform.up, to) > angle) continue;
                    hit.Add(c);
                    // The normal points from the collider back toward the emitter.
                    p.RaiseCollision(c.gameObject, c.ClosestPoint(origin), -to.normalized);
                }
            }
        }
    }
}
