// Stand-in for Unity's UnityEngine.Transform, its hierarchy half (the engine is not among the
// sources): the parent and the ordered children. The spatial half is Transform.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);

        /// <summary>
        /// Moves this transform to the end of p's children (to the scene root for null); with
        /// worldPositionStays the world position, rotation and scale are kept. Joining an active
        /// parent wakes the object; joining an inactive one ends its coroutines.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform))
            {
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            var worldPosition = worldPositionStays ? position : default;
            var worldRotation = worldPositionStays ? rotation : default;
            var worldScale = worldPositionStays ? lossyScale : default;

            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                var parentScale = p is null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(
                    parentScale.x != 0 ? worldScale.x / parentScale.x : localScale.x,
                    parentScale.y != 0 ? worldScale.y / parentScale.y : localScale.y,
                    parentScale.z != 0 ? worldScale.z / parentScale.z : localScale.z);
            }
            Player.ActiveChanged(gameObject, wasActive);
        }

        public void SetAsLastSibling()
        {
            if (parentTransform is object)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Add(this);
            }
        }

        /// <summary>The children as they are now, so that the loop may reparent or destroy them.</summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
