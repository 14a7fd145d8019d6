using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

namespace Assets.Scripts.Utils.ExtensionMethods
{
    public static class Extensions
    {
        #region TRANSFORM

        /// <summary>
        /// Sets the world position; z is kept.
        /// </summary>
        public static void MoveTo(this Transform transform, Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }

        public static void MoveTo(this Transform transform, Vector3 position)
        {
            transform.position = position;
        }

        public static void MoveBy(this Transform transform, Vector2 delta)
        {
            transform.position += (Vector3)delta;
        }

        public static void LocalMoveTo(this Transform transform, Vector3 localPosition)
        {
            transform.localPosition = localPosition;
        }

        public static void ScaleTo(this Transform transform, float scale)
        {
            transform.localScale = Vector3.one * scale;
        }

        public static void ScaleTo(this Transform transform, Vector3 scale)
        {
            transform.localScale = scale;
        }

        public static void ScaleXTo(this Transform transform, float x)
        {
            var scale = transform.localScale;
            transform.localScale = new Vector3(x, scale.y, scale.z);
        }

        public static void ScaleYTo(this Transform transform, float y)
        {
            var scale = transform.localScale;
            transform.localScale = new Vector3(scale.x, y, scale.z);
        }

        /// <summary>
        /// Sets the z Euler angle, in degrees counter-clockwise.
        /// </summary>
        public static void RotateZ(this Transform transform, float angle)
        {
            var euler = transform.eulerAngles;
            transform.eulerAngles = new Vector3(euler.x, euler.y, angle);
        }

        /// <summary>
        /// The children of the given type, in sibling order; with recursive each child is followed
        /// by its own children. Inactive children, and with them their children, are left out
        /// unless includeInactive.
        /// </summary>
        public static List<T> Childs<T>(this T transform, bool includeInactive = true, bool recursive = false) where T : Transform
        {
            var childs = new List<T>();
            for (var i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i);
                if (!includeInactive && !child.gameObject.activeSelf)
                {
                    continue;
                }

                if (child is T typedChild)
                {
                    childs.Add(typedChild);
                }

                if (recursive)
                {
                    childs.AddRange(child.Childs(includeInactive, true).FindAll(c => c is T).ConvertAll(c => (T)c));
                }
            }

            return childs;
        }

        /// <summary>
        /// Destroys every child object.
        /// </summary>
        public static void ClearChilds(this Transform transform)
        {
            foreach (var child in transform.Childs())
            {
                Object.Destroy(child.gameObject);
            }
        }

        #endregion TRANSFORM

        #region VECTORS&COLORS

        public static Vector3 WithZ(this Vector3 vector, float z)
        {
            return new Vector3(vector.x, vector.y, z);
        }

        public static Vector2 ToV2FromXY(this Vector3 vector)
        {
            return new Vector2(vector.x, vector.y);
        }

        /// <summary>
        /// Degrees counter-clockwise from the reference to the vector, from 0 up to 360.
        /// </summary>
        public static float ToAngle360(this Vector2 vector, Vector2 reference)
        {
            var angle = SignedAngle(reference, vector);
            return angle < 0 ? angle + 360f : angle;
        }

        public static float ToAngle360(this Vector3 vector, Vector2 reference)
        {
            return new Vector2(vector.x, vector.y).ToAngle360(reference);
        }

        /// <summary>
        /// Degrees counter-clockwise from the reference to the vector, from -180 to 180; negative
        /// angles are clockwise.
        /// </summary>
        public static float ToAngleNegative180(this Vector3 vector, Vector2 reference)
        {
            return SignedAngle(reference, new Vector2(vector.x, vector.y));
        }

        /// <summary>
        /// The reference turned counter-clockwise by the angle in degrees: the inverse of
        /// ToAngleNegative180 for vectors of the reference's length.
        /// </summary>
        public static Vector2 ToDirection(this float angle, Vector2 reference)
        {
            var radians = angle * Mathf.Deg2Rad;
            var cos = Mathf.Cos(radians);
            var sin = Mathf.Sin(radians);
            return new Vector2(reference.x * cos - reference.y * sin, reference.x * sin + reference.y * cos);
        }

        private static float SignedAngle(Vector2 from, Vector2 to)
        {
            var cross = from.x * to.y - from.y * to.x;
            var dot = from.x * to.x + from.y * to.y;
            return Mathf.Atan2(cross, dot) * Mathf.Rad2Deg;
        }

        #endregion VECTORS&COLORS

        #region RANDOM

        /// <summary>
        /// A random int from 0 to value - 1.
        /// </summary>
        public static int RandomTo(this int value)
        {
            return Random.Range(0, value);
        }

        /// <summary>
        /// A random float from 0 to value.
        /// </summary>
        public static float RandomTo(this float value)
        {
            return Random.Range(0f, value);
        }

        /// <summary>
        /// A uniformly random point inside the bounds. The name only labels the draw for the
        /// reader.
        /// </summary>
        public static Vector3 RandomPoint(this Bounds bounds, string name)
        {
            var min = bounds.min;
            var max = bounds.max;
            return new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
        }

        #endregion RANDOM

        #region OTHER

        public static bool IsEmpty<T>(this List<T> list)
        {
            return list.Count == 0;
        }

        /// <summary>
        /// Puts the animation on track 0 at the given share of its duration.
        /// </summary>
        public static void SetProgress(this SkeletonGraphic skeletonGraphic, float progress)
        {
            var entry = skeletonGraphic.AnimationState.GetCurrent(0);
            if (entry != null)
            {
                entry.TrackTime = progress * entry.Animation.duration;
            }
        }

        #endregion OTHER
    }
}
