// Stand-in for Unity's colliders (no Unity here): 2D shapes are used by Physics2D.OverlapCircleAll; a BoxCollider
// answers Collider.Raycast with a real ray/box test (world pose and lossy scale).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        /// <summary>
        /// Other shapes never hit here; in Unity each shape answers its own raycast.
        /// </summary>
        public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!enabled || !gameObject.activeInHierarchy) return false;
            // Slab test in the box's own frame: scale folded into the half extents.
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 s = transform.lossyScale;
            Vector3 o = inv * (ray.origin - transform.position), d = inv * ray.direction;
            float tMin = 0f, tMax = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float c = center[i] * s[i], h = Math.Abs(size[i] * s[i]) * 0.5f;
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (Math.Abs(o[i] - c) > h) return false;
                    continue;
                }
                float t1 = (c - h - o[i]) / d[i], t2 = (c + h - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            // A ray starting inside the box hits at distance 0 here; Unity reports no hit from
            // inside a collider.
            hitInfo = new RaycastHit { point = ray.GetPoint(tMin), distance = tMin, collider = this };
            return true;
        }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    /// <summary>
    /// Unity's RaycastHit also carries a normal and a transform, which are not kept here.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }
}
