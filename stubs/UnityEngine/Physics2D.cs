// Stand-in for the Unity engine's 2D physics: box colliders as axis-aligned boxes, rigidbodies that move by
// their velocity under gravity, trigger messages between overlapping colliders, raycasts and point queries.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                // Unity's bounds also take in the collider's offset, the rotation and the parents'
                // scale, but this stub centres the box on the position and uses only the local
                // scale.
                return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0f));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct LayerMask
    {
        internal static string[] names = new string[32];

        public static int NameToLayer(string name) { return System.Array.IndexOf(names, name); }
        public static string LayerToName(int layer) { return names[layer] ?? ""; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
        internal static HashSet<(int, int)> contacts = new HashSet<(int, int)>();

        private static List<Collider2D> colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Host.Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled) list.Add(col);
            }
            return list;
        }

        /// <summary>The nearest hit along the ray among enabled colliders in the layer mask.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D nearest = new RaycastHit2D();
            float best = distance;
            foreach (Collider2D c in colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                float near = 0f, far = distance;
                if (!slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far)
                    || !slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far) || near > best) continue;
                best = near;
                nearest = new RaycastHit2D { point = origin + direction * near, collider = c };
            }
            return nearest;
        }

        private static bool slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Mathf.Abs(dir) < 1e-6f) return origin >= min && origin <= max;
            float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            near = System.Math.Max(near, t1);
            far = System.Math.Min(far, t2);
            return near <= far;
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return colliders().FindAll(c => c.bounds.Contains(point)).ToArray();
        }

        /// <summary>Moves rigidbodies, then sends OnTriggerEnter2D to both sides of a new overlap and OnTriggerStay2D after.</summary>
        internal static void Step()
        {
            foreach (GameObject go in Host.Objects())
            {
                Rigidbody2D body = go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
                if (body == null) continue;
                body.velocity += gravity * (body.gravityScale * Time.deltaTime);
                // Unlike Unity, no collision response follows, so bodies pass through colliders.
                go.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }

            List<Collider2D> all = colliders();
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Unlike Unity, every overlapping pair of enabled colliders on different
                    // objects gets these messages, with no rigidbody or trigger flag needed, and
                    // no OnTriggerExit2D is sent when a pair parts.
                    if (a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    (int, int) key = (a.GetInstanceID(), b.GetInstanceID());
                    now.Add(key);
                    string message = contacts.Contains(key) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    Host.Send(a.gameObject, message, b);
                    Host.Send(b.gameObject, message, a);
                }
            }
            contacts = now;
        }
    }
}
