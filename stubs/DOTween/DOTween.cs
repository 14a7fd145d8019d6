// Stand-in for DOTween (DG.Tweening), which no registry serves: the static entry points, the enums and
// delegates the game names. The live tweens sit in one list, advanced once a frame by a hidden updater
// object (a MonoBehaviour on a DontDestroyOnLoad GameObject) made on first use; when the engine has been
// reset and that object is gone, the next call drops every tween and makes a new updater.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
        InBack,
        OutBack,
        OutExpo,
        OutQuart
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        /// <summary>
        /// Each angle takes the shortest way to its end.
        /// </summary>
        Fast,

        /// <summary>
        /// The angles go from start to end as written, so a change of 180 or more is a full turn.
        /// </summary>
        FastBeyond360
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenUpdater updater;

        /// <summary>
        /// A float tween from the getter's value (read when the tween starts) to endValue.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(ValueTweener.OfFloat(null, getter, setter, endValue, duration));
        }

        /// <summary>
        /// A float tween that only calls the setter, from startValue to endValue.
        /// </summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return To(() => startValue, setter, endValue, duration);
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>
        /// The live tweens whose target is the given object, or null where there are none. Nothing pauses
        /// a tween, so every live tween is playing and playingOnly changes nothing.
        /// </summary>
        public static List<Tween> TweensByTarget(object target, bool playingOnly)
        {
            EnsureUpdater();
            List<Tween> found = tweens.FindAll(t => t.alive && ReferenceEquals(t.target, target));
            return found.Count > 0 ? found : null;
        }

        public static bool IsTweening(object target, bool alsoCheckIfPlaying)
        {
            return TweensByTarget(target, alsoCheckIfPlaying) != null;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureUpdater();
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// A tween put into a sequence is played by the sequence from then on.
        /// </summary>
        internal static void Nest(Tween tween)
        {
            tweens.Remove(tween);
        }

        internal static void KillByTarget(object target, bool complete)
        {
            EnsureUpdater();
            foreach (Tween tween in tweens.ToArray())
            {
                if (ReferenceEquals(tween.target, target))
                {
                    tween.KillTween(complete);
                }
            }
        }

        /// <summary>
        /// One frame: each live tween advances; one whose target was destroyed is killed instead. Tweens
        /// made during the step wait for the next one.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.alive)
                {
                    continue;
                }

                if (tween.TargetDestroyed)
                {
                    tween.alive = false;
                }
                else
                {
                    tween.Step(deltaTime);
                }
            }
            tweens.RemoveAll(t => !t.alive);
        }

        private static void EnsureUpdater()
        {
            // Compares as a Unity object: null before the first call and after the engine was reset.
            if (updater == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenUpdater>();
            }
        }
    }

    /// <summary>
    /// Advances the tweens each frame by Time.deltaTime.
    /// </summary>
    internal class DOTweenUpdater : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}
