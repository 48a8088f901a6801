// Stand-in for the game engine (see README.md): rigidbodies, axis-aligned box colliders, contacts
// and raycasts, written here from what the scripts in src/ rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, detectCollisions = true;
        internal Vector3? target;
        /// <summary>
        /// The mode is ignored and the force is added to velocity as it is, which matches Unity
        /// only for VelocityChange, the one mode this enum has.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
        /// <summary>Applied at the next fixed step.</summary>
        public void MovePosition(Vector3 position) => target = position;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;

        internal Rigidbody body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody b) return b;
                return null;
            }
        }
    }

    /// <summary>An axis-aligned box: position plus center, size times scale; rotation left out.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1), center;

        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 scale = transform.lossyScale, s = Vector3.Scale(scale, size);
            Vector3 mid = transform.position + Vector3.Scale(scale, center), half = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2;
            return (mid - half, mid + half);
        }
    }

    public struct ContactPoint
    {
        public Collider thisCollider { get; internal set; }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        /// <summary>The Rigidbody's object if there is one.</summary>
        public Transform transform => (collider.body?.gameObject ?? collider.gameObject).transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float Touching = 0.01f, LongestMove = 0.25f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<BoxCollider> Colliders() => Engine.Components<BoxCollider>().Where(c => c.enabled).ToList();
        static bool Solid(Rigidbody b) => b == null || b.detectCollisions;

        /// <summary>Bodies move (gravity, velocity, MovePosition's target) in slices no longer than
        /// LongestMove; a body with gravity is pushed out of solid colliders; pairs that start to
        /// touch get OnTriggerEnter or OnCollisionEnter.</summary>
        internal static void Simulate(float dt)
        {
            var bodies = Engine.Components<Rigidbody>().ToList();
            var cols = Colliders();
            var owner = cols.ToDictionary(c => (Collider)c, c => c.body);
            var move = new Dictionary<Rigidbody, Vector3>();
            float longest = 0;
            foreach (Rigidbody b in bodies)
            {
                if (b.useGravity) b.velocity += gravity * dt;
                Vector3 from = b.transform.position;
                move[b] = (b.target ?? from) + b.velocity * dt - from;
                b.target = null;
                longest = Math.Max(longest, move[b].magnitude);
            }
            int slices = Math.Max(1, (int)Math.Ceiling(longest / LongestMove));
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < slices; i++)
            {
                foreach (Rigidbody b in bodies) b.transform.position += move[b] / slices;
                foreach (Rigidbody b in bodies)
                    if (b.useGravity && b.detectCollisions) PushOut(b, cols, owner);
                var bounds = cols.Select(c => c.Bounds()).ToList();
                var now = new HashSet<(Collider, Collider)>();
                for (int p = 0; p < cols.Count; p++)
                    for (int q = p + 1; q < cols.Count; q++)
                    {
                        Rigidbody a = owner[cols[p]], b = owner[cols[q]];
                        if (a == b || !Solid(a) || !Solid(b) || Depth(bounds[p], bounds[q], out _, out _) < -Touching) continue;
                        now.Add((cols[p], cols[q]));
                    }
                entered.AddRange(now.Where(pair => !touching.Contains(pair)));
                touching = now;
            }
            // Only OnTriggerEnter and OnCollisionEnter are ever sent; Unity also sends the Stay
            // and Exit messages, which never arrive here.
            foreach (var (a, b) in entered)
            {
                Message(a, b, owner[a], owner[b]);
                Message(b, a, owner[b], owner[a]);
            }
        }

        /// <summary>The least overlap of two boxes, its axis and the sign that moves a out of b.</summary>
        static float Depth((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b, out int axis, out float sign)
        {
            float least = float.MaxValue;
            axis = 0;
            sign = 1;
            for (int k = 0; k < 3; k++)
            {
                float depth = Math.Min(a.max[k], b.max[k]) - Math.Max(a.min[k], b.min[k]);
                if (depth < least)
                {
                    least = depth;
                    axis = k;
                    sign = a.min[k] + a.max[k] < b.min[k] + b.max[k] ? -1 : 1;
                }
            }
            return least;
        }

        static void PushOut(Rigidbody body, List<BoxCollider> cols, Dictionary<Collider, Rigidbody> owner)
        {
            foreach (BoxCollider own in cols.Where(c => owner[c] == body && !c.isTrigger))
                foreach (BoxCollider other in cols)
                {
                    if (other.isTrigger || owner[other] == body || !Solid(owner[other])) continue;
                    float depth = Depth(own.Bounds(), other.Bounds(), out int axis, out float sign);
                    if (depth <= 0) continue;
                    Transform t = body.transform;
                    t.position = t.position.With(axis, t.position[axis] + sign * depth);
                    if (body.velocity[axis] * sign < 0) body.velocity = body.velocity.With(axis, 0);
                }
        }

        static void Message(Collider self, Collider other, Rigidbody selfBody, Rigidbody otherBody)
        {
            GameObject target = selfBody?.gameObject ?? self.gameObject;
            if (self.isTrigger || other.isTrigger) Engine.SendAll(target, "OnTriggerEnter", other);
            else Engine.SendAll(target, "OnCollisionEnter", new Collision
            {
                gameObject = otherBody?.gameObject ?? other.gameObject,
                contacts = new[] { new ContactPoint { thisCollider = self } },
            });
        }

        /// <summary>Hits on enabled colliders of active objects, triggers included, nearest first. A box
        /// of half size half is swept; a ray leaves out a collider that holds its origin.</summary>
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, Vector3 half, float maxDistance, int layerMask, bool ray)
        {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (BoxCollider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Bounds();
                min -= half;
                max += half;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int k = 0; k < 3 && near <= far; k++)
                {
                    inside &= origin[k] >= min[k] && origin[k] <= max[k];
                    if (Math.Abs(d[k]) < 1e-8f)
                    {
                        if (origin[k] < min[k] || origin[k] > max[k]) near = float.MaxValue;
                        continue;
                    }
                    float t1 = (min[k] - origin[k]) / d[k], t2 = (max[k] - origin[k]) / d[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && !(inside && ray)) hits.Add(new RaycastHit { collider = c, distance = near });
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        /// <summary>
        /// The default layerMask of -1 also hits objects on the Ignore Raycast layer, which Unity's
        /// default mask leaves out.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            List<RaycastHit> hits = Cast(origin, direction, Vector3.zero, maxDistance, layerMask, true);
            hitInfo = hits.FirstOrDefault();
            return hits.Count > 0;
        }

        /// <summary>
        /// Hits come back sorted nearest first here, while Unity returns RaycastAll hits in no set
        /// order.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) =>
            Cast(origin, direction, Vector3.zero, maxDistance, -1, true).ToArray();

        /// <summary>Colliders that the box overlaps at its start are hit at distance 0.</summary>
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation, float maxDistance) =>
            Cast(center, direction, halfExtents, maxDistance, -1, false).ToArray();
    }
}
