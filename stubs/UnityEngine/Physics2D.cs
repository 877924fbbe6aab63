// Stand-in for Unity's UnityEngine.Physics2D (no Unity here): circle overlap test against enabled 2D colliders on
// active scene objects (circle and box shapes, world pose and lossy scale), filtered by layer mask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => OverlapCircleAll(point, radius, DefaultRaycastLayers);

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            var hits = new List<Collider2D>();
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                    if (c.enabled && Overlaps(c, point, radius)) hits.Add(c);
            }
            return hits.ToArray();
        }

        static bool Overlaps(Collider2D c, Vector2 point, float radius)
        {
            Transform t = c.transform;
            Vector3 s = t.lossyScale;
            if (c is CircleCollider2D circle)
            {
                Vector2 center = t.TransformPoint(circle.offset);
                float r = circle.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return (point - center).magnitude <= r + radius;
            }
            if (c is BoxCollider2D box)
            {
                // Point into the box's frame (unscaled), then distance to the scaled half extents.
                Vector3 local = Quaternion.Inverse(t.rotation) * ((Vector3)point - t.position);
                float hx = box.size.x * 0.5f * Math.Abs(s.x), hy = box.size.y * 0.5f * Math.Abs(s.y);
                float dx = Math.Max(Math.Abs(local.x - box.offset.x * s.x) - hx, 0f);
                float dy = Math.Max(Math.Abs(local.y - box.offset.y * s.y) - hy, 0f);
                return dx * dx + dy * dy <= radius * radius;
            }
            return false;
        }
    }
}
