// Stand-in for Unity's UnityEngine.Collider, UnityEngine.BoxCollider and UnityEngine.Physics.Raycast (the
// engine is not among the sources): 3D boxes in their transform's space, hit by rays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        internal static readonly List<Collider> colliders = new List<Collider>();

        protected Collider()
        {
            colliders.Add(this);
        }

        /// <summary>
        /// The distance along the ray (direction of length 1) to where it enters this collider, or null.
        /// </summary>
        internal abstract float? Entry(Vector3 origin, Vector3 direction);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Slab test in the transform's local space (so rotation and scale count); a ray that starts inside
        /// the box does not hit it.
        /// </summary>
        internal override float? Entry(Vector3 origin, Vector3 direction)
        {
            Vector3 o = transform.InverseTransformPoint(origin) - center;
            Vector3 d = transform.InverseTransformPoint(origin + direction) - transform.InverseTransformPoint(origin);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
                float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
                float half = 0.5f * Math.Abs(axis == 0 ? size.x : axis == 1 ? size.y : size.z);
                if (Math.Abs(da) < 1e-9f)
                {
                    if (Math.Abs(oa) > half)
                    {
                        return null;
                    }
                    continue;
                }
                float t1 = (-half - oa) / da, t2 = (half - oa) / da;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0f && near <= far ? near : null;
        }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest collider on an active object, on a layer in layerMask, that the ray enters within
        /// maxDistance.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            float best = maxDistance;
            bool found = false;
            Collider.colliders.RemoveAll(c => c == null);
            foreach (var collider in Collider.colliders)
            {
                if (!collider.gameObject.activeInHierarchy || (layerMask & (1 << collider.gameObject.layer)) == 0)
                {
                    continue;
                }
                float? distance = collider.Entry(origin, direction);
                if (distance.HasValue && distance.Value <= best)
                {
                    best = distance.Value;
                    hitInfo.point = origin + direction * best;
                    found = true;
                }
            }
            return found;
        }
    }
}
