// Stand-in for spine-unity's SkeletonDataAsset (namespace Spine.Unity), which is not among the sources: the
// art is absent, so the host makes each asset from its bone names and its animations with their durations.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        private SkeletonData skeletonData;

        public static SkeletonDataAsset Create(string name, string[] boneNames, params (string name, float duration)[] animations)
        {
            var asset = CreateInstance<SkeletonDataAsset>();
            asset.name = name;
            asset.skeletonData = new SkeletonData(boneNames, animations);
            return asset;
        }

        /// <summary>
        /// The data; there is nothing to load, so nothing to be quiet about.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet)
        {
            return skeletonData;
        }
    }
}
