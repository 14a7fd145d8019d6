// Stand-in for DOTween (DG.Tweening), which no registry serves: the settings chained onto a tween, Kill and
// IsActive (which accept null), and the shortcuts on Unity objects. A shortcut's target is the object it
// was called on, so that DOKill, DOTween.TweensByTarget and DOTween.IsTweening find it.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.easeCurve = null;
            return t;
        }

        /// <summary>
        /// The curve maps the fraction of the time played (0 to 1) to the fraction of the change.
        /// </summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.easeCurve = animCurve;
            return t;
        }

        /// <summary>
        /// loops -1 repeats for ever.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>
        /// The end value is read as a change from the start value.
        /// </summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }

        /// <summary>
        /// The duration is read as units a second.
        /// </summary>
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            t.isSpeedBased = true;
            return t;
        }

        /// <summary>
        /// Called once, after the last loop.
        /// </summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>
        /// Called after every step the tween plays.
        /// </summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween where it is, or with complete first puts it at its end and calls OnComplete.
        /// A null tween is left alone.
        /// </summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            t?.KillTween(complete);
        }

        /// <summary>
        /// Whether the tween exists and was neither killed nor completed.
        /// </summary>
        public static bool IsActive(this Tween t)
        {
            return t != null && t.alive;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfVector3(target, () => target.localScale, v => target.localScale = v, endValue, duration));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.localScale.x,
                x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.localScale.y,
                y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration));
        }

        /// <summary>
        /// Tweens the world position's y.
        /// </summary>
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.position.y,
                y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.localPosition.y,
                y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration));
        }

        /// <summary>
        /// Tweens the world Euler angles.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tween = ValueTweener.OfVector3(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration);
            if (mode == RotateMode.Fast)
            {
                tween.fixEnd = (start, end) =>
                {
                    var shortest = new float[end.Length];
                    for (int i = 0; i < end.Length; i++)
                    {
                        shortest[i] = start[i] + ((end[i] - start[i]) % 360f + 540f) % 360f - 180f;
                    }
                    return shortest;
                };
            }
            return DOTween.Add(tween);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfColor(target, () => target.color, c => target.color = c, endValue, duration));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.alpha, a => target.alpha = a, endValue, duration));
        }

        /// <summary>
        /// Tweens the alpha of the material's color.
        /// </summary>
        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.color.a,
                a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration));
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration));
        }

        /// <summary>
        /// Shakes the camera's position by up to strength, then puts it back where it was.
        /// </summary>
        public static Tweener DOShakePosition(this Camera target, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            return DOTween.Add(new ShakeTweener(target, target.transform, duration, strength, vibrato, randomness, fadeOut));
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return DOTween.Add(ValueTweener.OfFloat(target, () => target.orthographicSize, x => target.orthographicSize = x, endValue, duration));
        }

        /// <summary>
        /// Kills the tweens whose target is this component.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            DOTween.KillByTarget(target, complete);
        }

        /// <summary>
        /// Kills the tweens whose target is this material.
        /// </summary>
        public static void DOKill(this Material target, bool complete = false)
        {
            DOTween.KillByTarget(target, complete);
        }
    }
}
