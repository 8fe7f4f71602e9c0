// Stand-in for the Unity engine's physics, plain: an axis-aligned box around each Collider. Each
// frame, overlapping pairs where one side has a Rigidbody (on its object or a parent) get
// OnTriggerEnter, Stay and Exit when one is a trigger, OnCollisionEnter when both are solid; the
// messages go to the scripts on the collider's object and on its Rigidbody's object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal (Vector3 min, Vector3 max) Bounds()
        {
            var r = transform.rotation;
            Vector3 c = transform.position + r * center, ax = r * new Vector3(size.x / 2, 0, 0), ay = r * new Vector3(0, size.y / 2, 0), az = r * new Vector3(0, 0, size.z / 2);
            var e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return (c - e, c + e);
        }

        internal bool Live => !destroyed && gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Carries only the other collider and its object and transform; Unity's Collision also gives
    /// contact points, relative velocity and the rigidbody.
    /// </summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    /// <summary>
    /// Only the collider and the distance are set here; Unity's RaycastHit also reports the hit
    /// point and the surface normal.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        internal static Dictionary<(Collider, Collider), bool> pairs = new Dictionary<(Collider, Collider), bool>();

        static List<Collider> Colliders() => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

        internal static void Step()
        {
            var all = Colliders().OrderBy(c => c.id).ToList();
            var bodies = all.Select(c => c.attachedRigidbody).ToList();
            var bounds = all.Select(c => c.Bounds()).ToList();
            var now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && Overlap(bounds[i], bounds[j]))
                        now[(all[i], all[j])] = all[i].isTrigger || all[j].isTrigger;
            var before = pairs;
            pairs = now;
            foreach (var p in now)
                if (!before.ContainsKey(p.Key)) Send(p.Key, p.Value ? "OnTriggerEnter" : "OnCollisionEnter", p.Value);
                else if (p.Value) Send(p.Key, "OnTriggerStay", true);
            foreach (var p in before)
                if (p.Value && !now.ContainsKey(p.Key) && p.Key.Item1.Live && p.Key.Item2.Live) Send(p.Key, "OnTriggerExit", true);
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        static void Send((Collider, Collider) pair, string message, bool trigger)
        {
            Deliver(pair.Item1, pair.Item2, message, trigger);
            Deliver(pair.Item2, pair.Item1, message, trigger);
        }

        static void Deliver(Collider self, Collider other, string message, bool trigger)
        {
            if (!self.Live || !other.Live) return;
            var receivers = self.gameObject.components.OfType<MonoBehaviour>().ToList();
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) receivers.AddRange(body.gameObject.components.OfType<MonoBehaviour>());
            object arg = trigger ? other : new Collision { collider = other };
            foreach (var m in receivers)
                if (!m.destroyed && m.gameObject.activeInHierarchy) m.Send(message, arg);
        }

        // The nearest box along the ray; a box that the ray starts inside is not hit, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            float best = maxDistance;
            // Every active collider is tested, with no layer mask, whereas Unity's default raycast
            // skips objects on the Ignore Raycast layer.
            foreach (var c in Colliders())
            {
                var (min, max) = c.Bounds();
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
                for (int k = 0; k < 3; k++)
                {
                    if (Math.Abs(v[k]) < 1e-8f)
                    {
                        if (o[k] < lo[k] || o[k] > hi[k]) { near = float.PositiveInfinity; break; }
                        continue;
                    }
                    float t1 = (lo[k] - o[k]) / v[k], t2 = (hi[k] - o[k]) / v[k];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0 && near <= far && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = c, distance = near };
                }
            }
            return hitInfo.collider != null;
        }
    }
}
