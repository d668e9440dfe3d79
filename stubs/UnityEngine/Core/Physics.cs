// Stands in for Unity's 2D/3D physics queries: colliders are hit by their bounds; nothing moves by itself.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        private int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
        private static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        private static readonly List<string> names = new List<string>(builtin);
        /// <summary>
        /// Unlike Unity, which returns -1 for an unknown name, this adds it as a new layer: the
        /// first pads the six built-in names with empty slots to index 7 and lands at 8, the next
        /// at 9, up to 31.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            var i = names.IndexOf(layerName);
            if (i >= 0) return i;
            if (names.Count < 8) names.AddRange(new string[8 - names.Count]);
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Count ? names[layer] ?? "" : "";
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (m, l) => m | (1 << l));
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        /// <summary>
        /// Every 2D collider here is an axis-aligned box that ignores rotation; this base version,
        /// also used by PolygonCollider2D, takes the sprite's size or a unit square instead of the
        /// collider's real shape as Unity does.
        /// </summary>
        public virtual Bounds bounds
        {
            get
            {
                var sr = gameObject.FindComponent(typeof(SpriteRenderer)) as SpriteRenderer;
                var size = sr != null && sr.sprite != null ? (Vector2)sr.sprite.bounds.size : Vector2.one;
                return Box(size);
            }
        }
        protected Bounds Box(Vector2 size)
        {
            var s = transform.lossyScale;
            return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
        }
        public bool OverlapPoint(Vector2 point)
        {
            var b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public override Bounds bounds => Box(size);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// A circle is tested as its bounding square, so points in its corners count as hits,
        /// unlike Unity.
        /// </summary>
        public override Bounds bounds => Box(new Vector2(radius * 2f, radius * 2f));
    }

    public class PolygonCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody2D rigidbody => collider != null ? collider.GetComponent<Rigidbody2D>() : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1f;
        public Vector2 position { get => transform.position; set => transform.position = value; }
        /// <summary>
        /// Moves the transform at once, where Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 p) => position = p;
    }

    public static class Physics2D
    {
        private static IEnumerable<Collider2D> Colliders(int layerMask)
            => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = -1) => OverlapPointAll(point, layerMask).FirstOrDefault();
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = -1) => Colliders(layerMask).Where(c => c.OverlapPoint(point)).ToArray();
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            var hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default;
        }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            var list = new List<RaycastHit2D>();
            foreach (var c in Colliders(layerMask))
            {
                if (direction.sqrMagnitude < 1E-10f)
                {
                    if (c.OverlapPoint(origin)) list.Add(new RaycastHit2D { collider = c, point = origin });
                    continue;
                }
                var b = c.bounds;
                b.extents = new Vector3(b.extents.x, b.extents.y, 1f);
                b.center = new Vector3(b.center.x, b.center.y, 0f);
                if (b.IntersectRay(new Ray(origin, direction), out var d) && d <= distance)
                    list.Add(new RaycastHit2D { collider = c, point = origin + direction.normalized * d, distance = d });
            }
            return list.OrderBy(h => h.distance).ToArray();
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hitInfo = RaycastAll(ray, maxDistance, layerMask).FirstOrDefault();
            return hitInfo.collider != null;
        }
        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = -1) => Raycast(ray, out _, maxDistance, layerMask);
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            var list = new List<RaycastHit>();
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.IntersectRay(ray, out var d) && d <= maxDistance)
                    list.Add(new RaycastHit { collider = c, point = ray.GetPoint(d), distance = d });
            return list.OrderBy(h => h.distance).ToArray();
        }
    }
}
