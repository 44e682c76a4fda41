// Stand-in for Unity: Collider2D, BoxCollider2D and Physics2D.OverlapPointAll — axis-aligned box bounds
// (world position, size times lossy scale); no physics engine. OnTriggerEnter2D: see Scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual bool GetBounds(out Vector2 min, out Vector2 max)
        {
            min = max = Vector2.zero;
            return false;
        }

        internal bool OverlapPoint(Vector2 point) =>
            GetBounds(out Vector2 min, out Vector2 max) &&
            point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;

        internal bool Overlaps(Collider2D other) =>
            GetBounds(out Vector2 a0, out Vector2 a1) && other.GetBounds(out Vector2 b0, out Vector2 b1) &&
            a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);

        internal override bool GetBounds(out Vector2 min, out Vector2 max)
        {
            // Rotation and offset are ignored here, so the box stays axis-aligned and centred on
            // the transform's position. In Unity, a BoxCollider2D turns with its transform and is
            // shifted by its offset.
            Vector3 scale = transform.lossyScale;
            Vector3 p = transform.position;
            var center = new Vector2(p.x, p.y);
            var half = new Vector2(Math.Abs(size.x * scale.x) / 2f, Math.Abs(size.y * scale.y) / 2f);
            min = center - half;
            max = center + half;
            return true;
        }
    }

    public static class Physics2D
    {
        // Colliders of active objects whose box holds the point, by increasing z.
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            var hits = new List<Collider2D>();
            foreach (BoxCollider2D c in Scene.LiveColliders())
                if (c.OverlapPoint(point)) hits.Add(c);
            return hits.OrderBy(c => c.transform.position.z).ToArray();
        }
    }
}
