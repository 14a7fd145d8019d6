// Stand-in for spine-unity's SkeletonGraphic (namespace Spine.Unity), which is not among the sources: a UI
// Graphic with a skeleton and an AnimationState, advanced each frame; nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : Graphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;

        [NonSerialized] private Skeleton skeleton;
        [NonSerialized] private AnimationState state;

        public Skeleton Skeleton => skeleton;
        public AnimationState AnimationState => state;

        /// <summary>
        /// Builds the skeleton and the state and plays startingAnimation on track 0.
        /// </summary>
        private void Awake()
        {
            if (skeletonDataAsset == null)
            {
                return;
            }

            SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
            skeleton = new Skeleton(data);
            state = new AnimationState(data);
            if (!string.IsNullOrEmpty(startingAnimation))
            {
                state.SetAnimation(0, startingAnimation, startingLoop);
            }
        }

        private void Update()
        {
            state?.Update(Time.deltaTime * timeScale);
        }
    }
}
