// Stand-in for spine-unity's SkeletonRenderer and SkeletonAnimation (namespace Spine.Unity), which are not
// among the sources. Nothing is drawn: the renderer holds the skeleton built from its data asset, and the
// animation component holds the AnimationState and advances it each frame.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;

        [NonSerialized] private Skeleton built;

        /// <summary>
        /// Built on first read, so a component that wakes before this one can already use it.
        /// </summary>
        public Skeleton skeleton
        {
            get
            {
                Initialize(false);
                return built;
            }
        }

        public Skeleton Skeleton => skeleton;

        /// <summary>
        /// Builds the skeleton from the data asset and puts on initialSkinName; with overwrite false an
        /// existing skeleton is kept.
        /// </summary>
        public void Initialize(bool overwrite)
        {
            if (built != null && !overwrite)
            {
                return;
            }

            built = skeletonDataAsset != null ? new Skeleton(skeletonDataAsset.GetSkeletonData(false)) : null;
            if (built != null && !string.IsNullOrEmpty(initialSkinName))
            {
                built.SetSkin(initialSkinName);
            }
            OnRebuild();
        }

        protected virtual void OnRebuild()
        {
        }

        private void Awake()
        {
            Initialize(false);
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public float timeScale = 1f;

        [SerializeField] private string animationName;
        [NonSerialized] private AnimationState animationState;

        public AnimationState state
        {
            get
            {
                Initialize(false);
                return animationState;
            }
        }

        public AnimationState AnimationState => state;

        /// <summary>
        /// Loops that animation on track 0 (kept for Initialize when set before the state exists).
        /// </summary>
        public string AnimationName
        {
            get => animationName;
            set
            {
                animationName = value;
                if (animationState != null && !string.IsNullOrEmpty(value))
                {
                    animationState.SetAnimation(0, value, true);
                }
            }
        }

        protected override void OnRebuild()
        {
            animationState = skeleton != null ? new AnimationState(skeleton.data) : null;
            if (animationState != null && !string.IsNullOrEmpty(animationName))
            {
                animationState.SetAnimation(0, animationName, true);
            }
        }

        private void Update()
        {
            animationState?.Update(Time.deltaTime * timeScale);
        }
    }
}
