// Stand-in for UnityEngine's 2D physics, plain: colliders are axis-aligned boxes (edges are
// segments), bodies fall and stop on solid colliders without a body, and pairs where one side has
// a body get OnTriggerEnter2D/OnTriggerStay2D/OnCollisionEnter2D. No joints, no box rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
        public Bounds bounds
        {
            get
            {
                Box(out Vector2 min, out Vector2 max);
                return new Bounds((min + max) / 2, max - min);
            }
        }

        internal Vector2 Centre
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + Vector2.Scale(offset, new Vector2(s.x, s.y));
            }
        }

        internal abstract void Box(out Vector2 min, out Vector2 max);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override void Box(out Vector2 min, out Vector2 max)
        {
            Vector3 s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2;
            min = Centre - half;
            max = Centre + half;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
        internal override void Box(out Vector2 min, out Vector2 max)
        {
            Vector2 half = new Vector2(WorldRadius, WorldRadius);
            min = Centre - half;
            max = Centre + half;
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };

        internal Vector2 Point(int i)
        {
            Vector3 s = transform.lossyScale;
            return (Vector2)transform.position + Vector2.Scale(points[i] + offset, new Vector2(s.x, s.y));
        }

        internal override void Box(out Vector2 min, out Vector2 max)
        {
            min = max = Point(0);
            for (int i = 1; i < points.Length; i++)
            {
                Vector2 p = Point(i);
                min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType;
        internal Vector2 force;
        internal float torque;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }

        public void AddTorque(float t) => torque += t;
    }

    /// <summary>
    /// Empty class: none of Unity's 3D Rigidbody members exist here.
    /// </summary>
    public class Rigidbody : Component { }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Collider2D otherCollider;
        public ContactPoint2D[] contacts;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public Rigidbody2D rigidbody => collider.attachedRigidbody;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public float fraction;
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Skin = 0.02f;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            touching.Clear();
            gravity = new Vector2(0, -9.81f);
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Host.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled && !col.destroyed) list.Add(col);
            }
            return list;
        }

        /// <summary>
        /// The default mask here covers every layer. Unity's default raycast layers leave out layer
        /// 2 (Ignore Raycast). An edge collider is tested against the box around its points, not
        /// against its segments as Unity does.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = ~0)
        {
            RaycastHit2D best = default;
            float bestT = float.MaxValue;
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Box(out Vector2 min, out Vector2 max);
                if (SegmentBox(start, end, min, max, out float t) && t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { collider = c, fraction = t, point = start + (end - start) * t, distance = (end - start).magnitude * t };
                }
            }
            return best;
        }

        /// <summary>
        /// The first hit in scene order is returned. Unity returns the overlapping collider with
        /// the lowest z. Edge colliders count their whole bounding box as inside.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = ~0)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                c.Box(out Vector2 min, out Vector2 max);
                if (point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y) return c;
            }
            return null;
        }

        /// <summary>Slab test: where along start..end (0 to 1) the segment first meets the box.</summary>
        static bool SegmentBox(Vector2 a, Vector2 b, Vector2 min, Vector2 max, out float tHit)
        {
            float t0 = 0, t1 = 1;
            tHit = 0;
            float[] p = { a.x, a.y }, d = { b.x - a.x, b.y - a.y }, lo = { min.x, min.y }, hi = { max.x, max.y };
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (p[i] < lo[i] || p[i] > hi[i]) return false;
                    continue;
                }
                float ta = (lo[i] - p[i]) / d[i], tb = (hi[i] - p[i]) / d[i];
                if (ta > tb) (ta, tb) = (tb, ta);
                t0 = Math.Max(t0, ta);
                t1 = Math.Min(t1, tb);
                if (t0 > t1) return false;
            }
            tHit = t0;
            return true;
        }

        static bool Overlap(Collider2D a, Collider2D b, float skin)
        {
            if (a is EdgeCollider2D ea) return EdgeOverlap(ea, b);
            if (b is EdgeCollider2D eb) return EdgeOverlap(eb, a);
            a.Box(out Vector2 amin, out Vector2 amax);
            b.Box(out Vector2 bmin, out Vector2 bmax);
            return amin.x < bmax.x + skin && amax.x > bmin.x - skin && amin.y < bmax.y + skin && amax.y > bmin.y - skin;
        }

        static bool EdgeOverlap(EdgeCollider2D edge, Collider2D other)
        {
            if (other is EdgeCollider2D) return false;
            other.Box(out Vector2 min, out Vector2 max);
            for (int i = 0; i + 1 < edge.points.Length; i++)
                if (SegmentBox(edge.Point(i), edge.Point(i + 1), min, max, out _)) return true;
            return false;
        }

        /// <summary>One fixed step: bodies integrate and stop on solid static colliders, then
        /// pairs that touch get their messages.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            List<Collider2D> solids = colliders.FindAll(c => !c.isTrigger && c.attachedRigidbody == null);
            foreach (GameObject go in new List<GameObject>(Host.SceneObjects))
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                if (rb == null || rb.bodyType == RigidbodyType2D.Static) continue;
                Move(rb, dt, solids);
            }
            SendContacts(colliders);
        }

        static void Move(Rigidbody2D rb, float dt, List<Collider2D> solids)
        {
            Collider2D own = null;
            // Only the first enabled, solid, non-edge collider on the body's own object is used
            // for blocking and for the moment of inertia. Unity uses every collider attached to
            // the body, including those on child objects.
            foreach (Component c in rb.gameObject.components)
                if (c is Collider2D col && col.enabled && !col.isTrigger && !(col is EdgeCollider2D)) { own = col; break; }
            if (rb.bodyType == RigidbodyType2D.Dynamic)
            {
                rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
                rb.velocity *= 1f / (1f + rb.drag * dt);
                // Inertia is 0.5·m·r² for a circle but a fixed 0.25·m for any other shape. Unity
                // computes inertia from the attached colliders' real shapes and sizes, so a box
                // spins differently here than in Unity.
                float inertia = rb.mass * 0.5f * (own is CircleCollider2D cc ? cc.WorldRadius * cc.WorldRadius : 0.5f);
                rb.angularVelocity += rb.torque / inertia * dt * 180f / (float)Math.PI;
                rb.angularVelocity *= 1f / (1f + rb.angularDrag * dt);
            }
            rb.force = Vector2.zero;
            rb.torque = 0;
            rb.transform.Rotate(0, 0, rb.angularVelocity * dt);
            if (own == null || rb.bodyType != RigidbodyType2D.Dynamic)
            {
                rb.transform.position += (Vector3)(rb.velocity * dt);
                return;
            }
            bool grounded = false;
            Vector2 v = rb.velocity;
            v.x = MoveAxis(rb, own, solids, 0, v.x * dt, ref grounded) / dt;
            v.y = MoveAxis(rb, own, solids, 1, v.y * dt, ref grounded) / dt;
            // A rolling circle on the ground travels its turn: x speed is the spin times radius.
            if (grounded && own is CircleCollider2D circle && rb.angularVelocity != 0)
                v.x = -rb.angularVelocity * (float)Math.PI / 180f * circle.WorldRadius;
            // A box on the ground slows by friction, as with Unity's default material (0.4).
            else if (grounded && !(own is CircleCollider2D))
                v.x = Math.Sign(v.x) * Math.Max(0, Math.Abs(v.x) - 0.4f * Math.Abs(gravity.y * rb.gravityScale) * dt);
            rb.velocity = v;
        }

        /// <summary>Moves along one axis, stopping at the first solid in the way; returns the
        /// distance actually moved.</summary>
        static float MoveAxis(Rigidbody2D rb, Collider2D own, List<Collider2D> solids, int axis, float delta, ref bool grounded)
        {
            if (delta == 0) return 0;
            own.Box(out Vector2 min, out Vector2 max);
            float moved = delta;
            foreach (Collider2D s in solids)
            {
                if (s.gameObject == rb.gameObject) continue;
                s.Box(out Vector2 smin, out Vector2 smax);
                int other = 1 - axis;
                if (!(Get(min, other) < Get(smax, other) - 1e-4f && Get(max, other) > Get(smin, other) + 1e-4f)) continue;
                if (Get(min, axis) < Get(smax, axis) - 1e-4f && Get(max, axis) > Get(smin, axis) + 1e-4f) continue; // already inside
                if (moved > 0 && Get(max, axis) <= Get(smin, axis) + 1e-4f && Get(max, axis) + moved > Get(smin, axis))
                    moved = Math.Max(0, Get(smin, axis) - Get(max, axis));
                else if (moved < 0 && Get(min, axis) >= Get(smax, axis) - 1e-4f && Get(min, axis) + moved < Get(smax, axis))
                {
                    moved = Math.Min(0, Get(smax, axis) - Get(min, axis));
                    if (axis == 1) grounded = true;
                }
            }
            Vector3 p = rb.transform.position;
            if (axis == 0) p.x += moved; else p.y += moved;
            rb.transform.position = p;
            return moved == delta ? delta : 0;
        }

        static float Get(Vector2 v, int axis) => axis == 0 ? v.x : v.y;

        static void SendContacts(List<Collider2D> colliders)
        {
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    // A kinematic body touching a solid collider without a body still gets
                    // OnCollisionEnter2D here. Unity gives kinematic bodies no contacts with
                    // static colliders unless full kinematic contacts are turned on.
                    if ((ra == null && rbb == null) || (ra != null && ra == rbb)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!Overlap(a, b, trigger ? 0 : Skin)) continue;
                    now.Add((a, b));
                    bool enter = !touching.Contains((a, b));
                    if (trigger)
                    {
                        string message = enter ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        Host.SendToObject(a.gameObject, message, b);
                        Host.SendToObject(b.gameObject, message, a);
                    }
                    else if (enter)
                    {
                        Vector2 point = ContactPoint(a, b);
                        Host.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b, otherCollider = a, contacts = new[] { new ContactPoint2D { point = point } } });
                        Host.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a, otherCollider = b, contacts = new[] { new ContactPoint2D { point = point } } });
                    }
                }
            }
            // Pairs that stop touching just drop out of the set. No OnTriggerExit2D,
            // OnCollisionStay2D or OnCollisionExit2D is ever sent, though Unity sends all three.
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>The middle of where the two boxes meet.</summary>
        static Vector2 ContactPoint(Collider2D a, Collider2D b)
        {
            a.Box(out Vector2 amin, out Vector2 amax);
            b.Box(out Vector2 bmin, out Vector2 bmax);
            float x0 = Math.Max(amin.x, bmin.x), x1 = Math.Min(amax.x, bmax.x);
            float y0 = Math.Max(amin.y, bmin.y), y1 = Math.Min(amax.y, bmax.y);
            return new Vector2((x0 + x1) / 2, (y0 + y1) / 2);
        }
    }
}
