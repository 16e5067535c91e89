// Stand-in for the Unity engine's 2D physics: trigger colliders (circle, box, polygon) moved,
// turned and scaled by their transforms, trigger messages each frame, and a collider's sweep.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider == null ? null : collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        public Bounds bounds
        {
            get
            {
                Vector2[] p = Outline(Vector2.zero);
                Vector2 min = new Vector2(p.Min(v => v.x), p.Min(v => v.y)), max = new Vector2(p.Max(v => v.x), p.Max(v => v.y));
                return new Bounds((min + max) / 2f, max - min);
            }
        }

        // The shape in world space, as a polygon (a circle by 24 points), moved by a shift.
        internal abstract Vector2[] Outline(Vector2 shift);
        internal Vector2 World(Vector2 local, Vector2 shift) => (Vector2)transform.TransformPoint(local + offset) + shift;


        // Sweeps this collider along a direction and lists what it would touch, nearest first.
        public int Cast(Vector2 direction, RaycastHit2D[] results, float distance)
        {
            direction = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            const float step = 0.02f;
            foreach (Collider2D other in Physics2D.Colliders.ToArray())
            {
                if (other == this || !other.Live || other.attachedRigidbody == attachedRigidbody && attachedRigidbody != null) continue;
                Vector2[] theirs = other.Outline(Vector2.zero);
                Bounds mb = bounds, ob = other.bounds;
                if (Vector2.Distance(mb.center, ob.center) > distance + mb.extents.magnitude + ob.extents.magnitude) continue;
                // The sweep moves in steps of 0.02, so each hit distance is a multiple of 0.02,
                // and a shape thinner than a step can fall between two steps; Unity's cast
                // computes the exact contact distance instead.
                for (float d = 0f; d <= distance; d += step)
                {
                    Vector2[] mine = Outline(direction * d);
                    if (!Physics2D.Overlap(mine, theirs)) continue;
                    // The point is the spot on the other outline nearest this collider's centre,
                    // not the contact point that Unity reports.
                    Vector2 centre = World(Vector2.zero, direction * d), point = Physics2D.Nearest(theirs, centre);
                    hits.Add(new RaycastHit2D { collider = other, distance = d, point = point });
                    break;
                }
            }
            int n = 0;
            foreach (RaycastHit2D h in hits.OrderBy(h => h.distance))
            {
                if (n >= results.Length) break;
                results[n++] = h;
            }
            return n;
        }

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2[] Outline(Vector2 shift)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            Vector2 c = World(Vector2.zero, shift);
            Vector2[] p = new Vector2[24];
            for (int i = 0; i < p.Length; i++)
            {
                float a = i * Mathf.PI * 2f / p.Length;
                p[i] = c + new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * r;
            }
            return p;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2[] Outline(Vector2 shift)
        {
            Vector2 h = size / 2f;
            return new[] { World(new Vector2(-h.x, -h.y), shift), World(new Vector2(-h.x, h.y), shift), World(new Vector2(h.x, h.y), shift), World(new Vector2(h.x, -h.y), shift) };
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        internal override Vector2[] Outline(Vector2 shift) => points.Select(p => World(p, shift)).ToArray();
    }

    public static class Physics2D
    {
        internal static readonly List<Collider2D> Colliders = new List<Collider2D>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Forget(Collider2D c)
        {
            Colliders.Remove(c);
            touching.RemoveWhere(p => p.Item1 == c || p.Item2 == c);
        }

        // Each overlapping pair where one side has a rigidbody: enter on the first frame, stay on
        // every frame, exit when it ends.
        internal static void Step()
        {
            Collider2D[] live = Colliders.Where(c => c.Live).ToArray();
            Vector2[][] shapes = live.Select(c => c.Outline(Vector2.zero)).ToArray();
            Rigidbody2D[] bodies = live.Select(c => c.attachedRigidbody).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                {
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null || ra == rb) continue;
                    // isTrigger is never checked, so every overlapping pair gets trigger messages;
                    // Unity sends trigger messages only when at least one of the two colliders is
                    // a trigger, and otherwise treats the pair as a collision.
                    if (Overlap(shapes[i], shapes[j])) now.Add((live[i], live[j]));
                }
            foreach (var pair in now)
            {
                bool first = !touching.Contains(pair);
                Tell(pair.Item1, pair.Item2, first ? "OnTriggerEnter2D" : "OnTriggerStay2D");
                if (first) Tell(pair.Item1, pair.Item2, "OnTriggerStay2D");
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
                if (pair.Item1 && pair.Item2) Tell(pair.Item1, pair.Item2, "OnTriggerExit2D");
            touching = now;
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            Send(a, b, message);
            Send(b, a, message);
        }

        // To the collider's own object and to the object that holds its rigidbody.
        static void Send(Collider2D to, Collider2D other, string message)
        {
            if (!to || !other) return;
            Engine.Send(to.gameObject, message, other);
            Rigidbody2D r = to.attachedRigidbody;
            if (r != null && r.gameObject != to.gameObject && to) Engine.Send(r.gameObject, message, other);
        }

        // A shape with no area (such as one scaled to zero along an axis) touches nothing.
        internal static bool Overlap(Vector2[] a, Vector2[] b)
        {
            if (Area(a) < 1e-6f || Area(b) < 1e-6f) return false;
            for (int i = 0; i < a.Length; i++)
                for (int j = 0; j < b.Length; j++)
                    if (Cross(a[i], a[(i + 1) % a.Length], b[j], b[(j + 1) % b.Length])) return true;
            return Inside(a[0], b) || Inside(b[0], a);
        }

        static float Area(Vector2[] p)
        {
            float twice = 0f;
            for (int i = 0; i < p.Length; i++) twice += p[i].x * p[(i + 1) % p.Length].y - p[(i + 1) % p.Length].x * p[i].y;
            return Mathf.Abs(twice) / 2f;
        }

        static bool Cross(Vector2 p1, Vector2 p2, Vector2 q1, Vector2 q2)
        {
            float d1 = Side(q1, q2, p1), d2 = Side(q1, q2, p2), d3 = Side(p1, p2, q1), d4 = Side(p1, p2, q2);
            return d1 * d2 <= 0 && d3 * d4 <= 0 && !(d1 == 0 && d2 == 0 && d3 == 0 && d4 == 0);
        }
        static float Side(Vector2 a, Vector2 b, Vector2 p) => (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);

        internal static bool Inside(Vector2 p, Vector2[] poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }

        internal static Vector2 Nearest(Vector2[] poly, Vector2 p)
        {
            Vector2 best = poly[0];
            float bestD = float.MaxValue;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], b = poly[(i + 1) % poly.Length], ab = b - a;
                float t = ab.sqrMagnitude == 0 ? 0 : Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude);
                Vector2 q = a + ab * t;
                float d = (q - p).sqrMagnitude;
                if (d < bestD) { bestD = d; best = q; }
            }
            return best;
        }
    }
}
