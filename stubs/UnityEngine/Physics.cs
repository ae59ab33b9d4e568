// Stand-in for the engine's physics: colliders, layers, 2D queries by plain geometry and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed table, not from the project's settings as in Unity. A
        /// name that is not in the table gives -1.
        /// </summary>
        private static readonly string[] Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "Ball", "Wall", "Enemy", "Weapon", "ObscureBall", "EntireHole", "Bar", "Pickup"
        };

        public int value;

        public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName);
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>
    /// These values are only stored. Nothing here moves objects by velocity or gravity, as Unity's
    /// physics does.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; set; }
        public Transform transform => collider?.transform;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        internal Vector2 WorldCenter => transform.TransformPoint(offset);

        /// <summary>The unit axes of the collider in the world (rotation about z only).</summary>
        internal Vector2 AxisX => ((Vector2)transform.right).normalized;
        internal Vector2 AxisY => new Vector2(-AxisX.y, AxisX.x);

        internal abstract bool Contains(Vector2 point);

        /// <summary>Distance along the (unit) direction to the collider grown by the radius, or null on a miss.</summary>
        internal abstract float? Cast(Vector2 origin, Vector2 direction, float radius);

        /// <summary>The point of this collider nearest to the given one.</summary>
        internal abstract Vector2 Closest(Vector2 point);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal Vector2 HalfExtents
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * scale.x) / 2f, Math.Abs(size.y * scale.y) / 2f);
            }
        }

        internal Vector2 Local(Vector2 point)
        {
            Vector2 d = point - WorldCenter;
            return new Vector2(Vector2.Dot(d, AxisX), Vector2.Dot(d, AxisY));
        }

        internal override bool Contains(Vector2 point)
        {
            Vector2 local = Local(point);
            Vector2 half = HalfExtents;
            return Math.Abs(local.x) <= half.x && Math.Abs(local.y) <= half.y;
        }

        internal override Vector2 Closest(Vector2 point)
        {
            Vector2 local = Local(point);
            Vector2 half = HalfExtents;
            return WorldCenter + AxisX * Mathf.Clamp(local.x, -half.x, half.x) + AxisY * Mathf.Clamp(local.y, -half.y, half.y);
        }

        internal override float? Cast(Vector2 origin, Vector2 direction, float radius)
        {
            Vector2 o = Local(origin);
            Vector2 d = new Vector2(Vector2.Dot(direction, AxisX), Vector2.Dot(direction, AxisY));
            Vector2 half = HalfExtents + new Vector2(radius, radius);
            float enter = 0f, exit = float.PositiveInfinity;
            if (!Slab(o.x, d.x, half.x, ref enter, ref exit) || !Slab(o.y, d.y, half.y, ref enter, ref exit))
                return null;
            return enter;
        }

        private static bool Slab(float origin, float direction, float half, ref float enter, ref float exit)
        {
            if (Math.Abs(direction) < 1e-8f)
                return Math.Abs(origin) <= half;
            float t1 = (-half - origin) / direction, t2 = (half - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        internal IEnumerable<Vector2> Corners()
        {
            Vector2 half = HalfExtents;
            foreach (var (sx, sy) in new[] { (-1, -1), (1, -1), (1, 1), (-1, 1) })
                yield return WorldCenter + AxisX * (half.x * sx) + AxisY * (half.y * sy);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
        }

        internal override bool Contains(Vector2 point) => Vector2.Distance(point, WorldCenter) <= WorldRadius;

        internal override Vector2 Closest(Vector2 point)
        {
            Vector2 d = point - WorldCenter;
            return d.magnitude <= WorldRadius ? point : WorldCenter + d.normalized * WorldRadius;
        }

        internal override float? Cast(Vector2 origin, Vector2 direction, float radius)
        {
            float r = WorldRadius + radius;
            Vector2 m = origin - WorldCenter;
            float c = Vector2.Dot(m, m) - r * r;
            if (c <= 0f)
                return 0f;
            float b = Vector2.Dot(m, direction);
            float discriminant = b * b - c;
            if (b > 0f || discriminant < 0f)
                return null;
            return -b - (float)Math.Sqrt(discriminant);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public bool enabled { get; set; } = true;
    }

    /// <summary>A 3D box volume; the trigger messages treat it as an axis-aligned box.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.TransformPoint(center), b = other.transform.TransformPoint(other.center);
            Vector3 ha = Vector3.Scale(size, transform.lossyScale) / 2f, hb = Vector3.Scale(other.size, other.transform.lossyScale) / 2f;
            return Math.Abs(a.x - b.x) <= Math.Abs(ha.x) + Math.Abs(hb.x)
                && Math.Abs(a.y - b.y) <= Math.Abs(ha.y) + Math.Abs(hb.y)
                && Math.Abs(a.z - b.z) <= Math.Abs(ha.z) + Math.Abs(hb.z);
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        private static readonly HashSet<(Component, Component)> Touching = new HashSet<(Component, Component)>();

        static Physics2D() => EngineLoop.Resetting += Touching.Clear;

        private static IEnumerable<Collider2D> Colliders(int layerMask) =>
            GameObject.all.ToList().Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) =>
            Colliders(layerMask).FirstOrDefault(c => c.Contains(point));

        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask = DefaultRaycastLayers)
        {
            int count = 0;
            foreach (Collider2D collider in Colliders(layerMask).Where(c => c.Contains(point)).Take(results.Length))
                results[count++] = collider;
            return count;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            CircleCast(origin, 0f, direction, distance, layerMask);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) =>
            Raycast(start, end - start, (end - start).magnitude, layerMask);

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 unit = direction.normalized;
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            foreach (Collider2D collider in Colliders(layerMask))
            {
                float? hit = collider.Cast(origin, unit, radius);
                if (hit.HasValue && hit.Value >= 0f && hit.Value <= distance && hit.Value < best.distance)
                    best = new RaycastHit2D { collider = collider, distance = hit.Value, point = origin + unit * hit.Value };
            }
            if (best.collider == null)
                best.distance = 0f;
            return best;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is BoxCollider2D boxA && b is BoxCollider2D boxB)
                return !Separated(boxA, boxB) && !Separated(boxB, boxA);
            if (a is CircleCollider2D circle)
                return Vector2.Distance(b.Closest(circle.WorldCenter), circle.WorldCenter) <= circle.WorldRadius;
            return Overlap(b, a);
        }

        /// <summary>Whether one of the first box's axes separates the two boxes.</summary>
        private static bool Separated(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 half = a.HalfExtents;
            List<Vector2> corners = b.Corners().Select(a.Local).ToList();
            return corners.All(c => c.x > half.x) || corners.All(c => c.x < -half.x)
                || corners.All(c => c.y > half.y) || corners.All(c => c.y < -half.y);
        }

        /// <summary>Sends the trigger messages for the frame: enter, stay and exit, 2D and 3D.</summary>
        internal static void SendTriggers()
        {
            List<GameObject> live = GameObject.all.Where(g => g.activeInHierarchy).ToList();
            var now = new HashSet<(Component, Component)>();
            List<Collider2D> colliders = live.SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            // A pair counts as soon as either collider is a trigger. Unity sends trigger messages
            // only when at least one side also has a Rigidbody2D, or a Rigidbody for the 3D boxes
            // below.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            List<BoxCollider> boxes = live.SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
                        now.Add((boxes[i], boxes[j]));

            foreach (var pair in now)
            {
                bool entering = !Touching.Contains(pair);
                if (entering)
                    Send(pair, "Enter");
                // 3D volumes report a stay from their first frame on; 2D ones from the frame after they enter.
                if (!entering || pair.Item1 is Collider)
                    Send(pair, "Stay");
            }
            foreach (var pair in Touching.Where(p => !now.Contains(p)).ToList())
                Send(pair, "Exit");
            Touching.Clear();
            Touching.UnionWith(now.Where(p => !p.Item1.destroyed && !p.Item2.destroyed));
        }

        private static void Send((Component a, Component b) pair, string phase)
        {
            string message = "OnTrigger" + phase + (pair.a is Collider2D ? "2D" : string.Empty);
            if (pair.a != null && pair.b != null)
            {
                pair.a.gameObject.SendMessage(message, pair.b);
                if (pair.a != null && pair.b != null)
                    pair.b.gameObject.SendMessage(message, pair.a);
            }
        }
    }
}
