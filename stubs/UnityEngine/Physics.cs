// Stand-in for Unity's physics: colliders as axis-aligned boxes, rigidbody motion, contact messages, wheel ground hits.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        /// <summary>The box's size, centred on the transform's position (set by the host).</summary>
        public Vector3 size = Vector3.one;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>
        /// Axis-aligned and unaffected by the transform's rotation and scale, whereas Unity's
        /// collider bounds follow the collider's shape in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public class MeshCollider : Collider { }

    public struct WheelHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class WheelCollider : Collider
    {
        /// <summary>True when a solid collider of another body lies under the wheel within 2 m; the highest one is hit.</summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = default(WheelHit);
            Vector3 p = transform.position;
            Rigidbody own = attachedRigidbody;
            foreach (Collider c in Physics.Colliders())
            {
                if (c.isTrigger || c is WheelCollider || (own != null && c.attachedRigidbody == own)) continue;
                Bounds b = c.bounds;
                if (p.x < b.min.x || p.x > b.max.x || p.z < b.min.z || p.z > b.max.z) continue;
                float top = b.max.y;
                if (top > p.y + 0.01f || top < p.y - 2f) continue;
                if (hit.collider == null || top > hit.point.y) hit = new WheelHit { collider = c, point = new Vector3(p.x, top, p.z) };
            }
            return hit.collider != null;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        [SerializeField] Vector3 m_Velocity;
        public RigidbodyConstraints constraints;
        public bool isKinematic;

        /// <summary>Frozen position axes keep no velocity.</summary>
        public Vector3 velocity
        {
            get { return m_Velocity; }
            set
            {
                if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) value.x = 0;
                if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) value.y = 0;
                if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) value.z = 0;
                m_Velocity = value;
            }
        }
    }

    static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Colliders()
        {
            return Engine.LiveObjects().OfType<Collider>().Where(c => c.enabled);
        }

        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = Engine.LiveObjects().OfType<Rigidbody>().ToList();
            foreach (Rigidbody rb in bodies)
                // Re-setting the velocity applies constraints set after it.
                if (!rb.isKinematic) { rb.velocity = rb.velocity; rb.transform.position = rb.transform.position + rb.velocity * dt; }

            List<Collider> all = Colliders().Where(c => !(c is WheelCollider)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in bodies)
                foreach (Collider a in all.Where(c => c.attachedRigidbody == rb))
                    foreach (Collider b in all)
                    {
                        if (b.attachedRigidbody == rb || !a.bounds.Intersects(b.bounds)) continue;
                        var key = Key(a, b);
                        if (!now.Add(key) || touching.Contains(key)) continue;
                        if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                        else { Tell(a, "OnCollisionEnter", new Collision { collider = b }); Tell(b, "OnCollisionEnter", new Collision { collider = a }); }
                    }
            // Only trigger pairs get an exit message here; no OnCollisionExit, OnCollisionStay or
            // OnTriggerStay is ever sent, unlike in Unity.
            foreach (var (a, b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a && b) { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); }
            touching.Clear();
            touching.UnionWith(now);
        }

        static (Collider, Collider) Key(Collider a, Collider b)
        {
            return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
        }

        /// <summary>The message goes to the scripts on the collider's object and on its body's object.</summary>
        static void Tell(Collider self, string message, object arg)
        {
            Engine.SendToObject(self.gameObject, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.SendToObject(rb.gameObject, message, arg);
        }
    }
}
