// Stand-in for the Unity engine (UnityEngine): 2D physics over unit boxes, casts and trigger
// contacts; no gravity and no collisions. A plain stand-in holding only the members that src/ and
// example/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;

        // The box: the world position, 1x1 times lossyScale.
        internal Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2);
            }
        }

        internal bool Overlaps(Vector2 center, Vector2 half)
        {
            Vector2 c = transform.position, h = Half;
            return Math.Abs(c.x - center.x) < h.x + half.x && Math.Abs(c.y - center.y) < h.y + half.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        // The mass is 1.
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public struct RaycastHit2D
    {
        public Transform transform;
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        static IEnumerable<Collider2D> Colliders(int layerMask) => Object.FindObjectsOfType<Collider2D>()
            .Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        static RaycastHit2D[] Hits(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                Vector2 center = c.transform.position, h = c.Half;
                float near = 0, far = distance;
                if (!Slab(origin.x, d.x, center.x - h.x, center.x + h.x, ref near, ref far)) continue;
                if (!Slab(origin.y, d.y, center.y - h.y, center.y + h.y, ref near, ref far)) continue;
                hits.Add(new RaycastHit2D { transform = c.transform, collider = c, point = origin + d * near, distance = near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        // The nearest hit within the distance; an origin inside a box hits it at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
            => Hits(origin, direction, distance, layerMask).FirstOrDefault();

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
            => Hits(origin, direction, distance, layerMask);

        // Only the overlap of the box at the origin is tested.
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            Collider2D c = Colliders(layerMask).FirstOrDefault(x => x.Overlaps(origin, size / 2));
            return c == null ? default : new RaycastHit2D { transform = c.transform, collider = c, point = origin };
        }

        // A pair of overlapping colliders, one a trigger and one with a Rigidbody2D on its object
        // or above, that did not overlap on the last step gets OnTriggerEnter2D on both objects.
        internal static void Contacts()
        {
            Collider2D[] all = Colliders(~0).ToArray();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider2D, Collider2D)>();
            foreach (Collider2D a in Object.FindObjectsOfType<Rigidbody2D>().SelectMany(r => r.GetComponentsInChildren<Collider2D>()).Where(c => c.enabled))
                foreach (Collider2D b in all)
                {
                    if (a == b || !(a.isTrigger || b.isTrigger) || !a.Overlaps(b.transform.position, b.Half)) continue;
                    var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    if (now.Add(key) && !touching.Contains(key)) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        static void Send(Collider2D to, Collider2D other)
        {
            foreach (Behaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                if (Engine.Live(b) && to.Live && other.Live) Engine.Call(b, "OnTriggerEnter2D", other);
        }
    }
}
