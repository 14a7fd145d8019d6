// Stand-in for spine-unity's helpers (namespace Spine.Unity), which are not among the sources: the
// inspector attributes SpineBone and SpineAnimation, the bone extensions and MeshGenerator.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// Marks a string field as a bone name of the skeleton found in dataField (for the inspector).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineBone : Attribute
    {
        public readonly string dataField;

        public SpineBone(string dataField = "")
        {
            this.dataField = dataField;
        }
    }

    /// <summary>
    /// Marks a string field as an animation name of the skeleton found in dataField (for the inspector).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
        public readonly string dataField;

        public SpineAnimation(string dataField = "")
        {
            this.dataField = dataField;
        }
    }

    public static class SkeletonExtensions
    {
        /// <summary>
        /// The bone's position in the world: its X and Y through the skeleton's transform.
        /// </summary>
        public static Vector3 GetWorldPosition(this Bone bone, Transform spineGameObjectTransform)
        {
            return spineGameObjectTransform.TransformPoint(new Vector3(bone.X, bone.Y, 0f));
        }

        public static void SetPosition(this Bone bone, Vector2 position)
        {
            bone.X = position.x;
            bone.Y = position.y;
        }

        public static Vector2 GetLocalPosition(this Bone bone)
        {
            return new Vector2(bone.X, bone.Y);
        }
    }

    /// <summary>
    /// Builds a skeleton's mesh in spine-unity; nothing is drawn here, so it only exists as a type
    /// (MeshGeneratorBuffers in src/Spine/Unity/Interfaces.cs names it).
    /// </summary>
    public class MeshGenerator
    {
    }
}
