// Stand-in for DOTween (DG.Tweening), which no registry serves: Tween, Tweener and Sequence, the timeline
// that plays a tween (delay, loops, ease, callbacks) and the eases the game names.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        /// <summary>
        /// Multiplies the time the tween advances by each frame.
        /// </summary>
        public float timeScale = 1f;

        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal bool isRelative;
        internal bool isSpeedBased;
        internal TweenCallback onComplete;
        internal TweenCallback onUpdate;
        internal bool alive = true;

        private bool begun;
        private float waited;
        private float position;

        /// <summary>
        /// The length of all loops, without the delay.
        /// </summary>
        internal float Span => loops < 0 ? float.PositiveInfinity : duration * loops;

        internal virtual bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        /// <summary>
        /// Reads the start values; called once, when the tween first plays.
        /// </summary>
        internal abstract void Begin();

        /// <summary>
        /// Shows the tween at the eased fraction of the given loop.
        /// </summary>
        internal abstract void Render(float eased, int loop);

        /// <summary>
        /// One frame of a tween that is not inside a sequence: the delay, then the timeline; OnUpdate each
        /// step and, after the last loop, OnComplete once.
        /// </summary>
        internal void Step(float deltaTime)
        {
            deltaTime *= timeScale;
            if (waited < delay)
            {
                waited += deltaTime;
                if (waited < delay)
                {
                    return;
                }
                deltaTime = waited - delay;
            }

            EnsureBegun();
            position += deltaTime;
            bool done = position >= Span;
            GoTo(done ? Span : position);
            onUpdate?.Invoke();
            if (done && alive)
            {
                alive = false;
                onComplete?.Invoke();
            }
        }

        /// <summary>
        /// Shows the tween at a time of its timeline (after its delay).
        /// </summary>
        internal void GoTo(float time)
        {
            EnsureBegun();
            int loop = 0;
            float t = 1f;
            if (time >= Span)
            {
                loop = Math.Max(loops - 1, 0);
            }
            else if (duration > 0f)
            {
                loop = (int)(time / duration);
                t = time / duration - loop;
            }

            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1f - t;
            }
            Render(easeCurve != null ? easeCurve.Evaluate(t) : Easing.Evaluate(ease, t), loop);
        }

        internal void KillTween(bool complete)
        {
            if (!alive)
            {
                return;
            }

            alive = false;
            if (complete)
            {
                GoTo(loops < 0 ? duration : Span);
                onComplete?.Invoke();
            }
        }

        private void EnsureBegun()
        {
            if (!begun)
            {
                begun = true;
                Begin();
            }
        }
    }

    /// <summary>
    /// A tween of values from where they are when it starts to an end.
    /// </summary>
    public abstract class Tweener : Tween
    {
    }

    /// <summary>
    /// Tweens a value held as floats (one for a float, three for a Vector3, four for a Color).
    /// </summary>
    internal sealed class ValueTweener : Tweener
    {
        private readonly Func<float[]> getter;
        private readonly Action<float[]> setter;
        private readonly float[] endValue;
        private float[] start;
        private float[] end;

        /// <summary>
        /// Adjusts the end once the start is known (DORotate's shortest way).
        /// </summary>
        internal Func<float[], float[], float[]> fixEnd;

        internal ValueTweener(object target, Func<float[]> getter, Action<float[]> setter, float[] endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal static ValueTweener OfFloat(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new ValueTweener(target, () => new[] { getter() }, v => setter(v[0]), new[] { endValue }, duration);
        }

        internal static ValueTweener OfVector3(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new ValueTweener(target,
                () =>
                {
                    Vector3 v = getter();
                    return new[] { v.x, v.y, v.z };
                },
                v => setter(new Vector3(v[0], v[1], v[2])),
                new[] { endValue.x, endValue.y, endValue.z },
                duration);
        }

        internal static ValueTweener OfColor(object target, DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new ValueTweener(target,
                () =>
                {
                    Color c = getter();
                    return new[] { c.r, c.g, c.b, c.a };
                },
                v => setter(new Color(v[0], v[1], v[2], v[3])),
                new[] { endValue.r, endValue.g, endValue.b, endValue.a },
                duration);
        }

        /// <summary>
        /// Relative: the end is the start plus the value. Speed based: the duration was given in units a
        /// second and becomes the distance over it.
        /// </summary>
        internal override void Begin()
        {
            start = getter();
            end = new float[start.Length];
            float distance = 0f;
            for (int i = 0; i < start.Length; i++)
            {
                end[i] = isRelative ? start[i] + endValue[i] : endValue[i];
                distance += (end[i] - start[i]) * (end[i] - start[i]);
            }

            if (fixEnd != null)
            {
                end = fixEnd(start, end);
            }

            if (isSpeedBased)
            {
                duration = duration > 0f ? (float)Math.Sqrt(distance) / duration : 0f;
            }
        }

        /// <summary>
        /// Incremental loops carry on from where the last one ended: loop k runs from start + k * change.
        /// </summary>
        internal override void Render(float eased, int loop)
        {
            float k = loopType == LoopType.Incremental ? loop + eased : eased;
            var value = new float[start.Length];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = start[i] + (end[i] - start[i]) * k;
            }
            setter(value);
        }
    }

    /// <summary>
    /// Shakes a transform's local position around where it was: it jumps between random offsets, about
    /// vibrato of them a second, each roughly opposite the last (within randomness degrees), shrinking
    /// towards the end when fadeOut is set, and ends back where it started.
    /// </summary>
    internal sealed class ShakeTweener : Tweener
    {
        private readonly Transform transform;
        private readonly float strength;
        private readonly int vibrato;
        private readonly float randomness;
        private readonly bool fadeOut;
        private Vector3 origin;
        private Vector3[] offsets;

        internal ShakeTweener(object target, Transform transform, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            this.target = target;
            this.transform = transform;
            this.duration = duration;
            this.strength = strength;
            this.vibrato = vibrato;
            this.randomness = randomness;
            this.fadeOut = fadeOut;
            ease = Ease.Linear;
        }

        internal override void Begin()
        {
            origin = transform.localPosition;
            int count = Math.Max(2, (int)Math.Round(vibrato * duration));
            offsets = new Vector3[count + 1];
            double angle = UnityEngine.Random.value * 360.0;
            for (int i = 1; i < count; i++)
            {
                angle += 180.0 + (UnityEngine.Random.value * 2.0 - 1.0) * randomness;
                float size = fadeOut ? strength * (count - i) / count : strength;
                double radians = angle * Math.PI / 180.0;
                offsets[i] = new Vector3((float)Math.Cos(radians) * size, (float)Math.Sin(radians) * size, 0f);
            }
        }

        internal override void Render(float eased, int loop)
        {
            float at = Mathf.Clamp01(eased) * (offsets.Length - 1);
            int i = Math.Min((int)at, offsets.Length - 2);
            float f = at - i;
            transform.localPosition = origin + offsets[i] + (offsets[i + 1] - offsets[i]) * f;
        }
    }

    /// <summary>
    /// Tweens placed on one timeline: Append after what is there, Join at the start of the last one
    /// placed. The sequence's ease eases its whole timeline (Linear unless set); a nested tween starts,
    /// reading its start values, when the timeline reaches it.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private sealed class Child
        {
            public Tween tween;
            public float at;
            public float last = -1f;
        }

        private readonly List<Child> children = new List<Child>();
        private float lastAt;
        private int renderedLoop;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal override bool TargetDestroyed => children.Exists(c => c.tween.TargetDestroyed);

        public Sequence Append(Tween tween)
        {
            return Insert(tween, duration);
        }

        public Sequence Join(Tween tween)
        {
            return Insert(tween, lastAt);
        }

        private Sequence Insert(Tween tween, float at)
        {
            DOTween.Nest(tween);
            lastAt = at;
            children.Add(new Child { tween = tween, at = at + tween.delay });
            duration = Math.Max(duration, at + tween.delay + tween.Span);
            return this;
        }

        internal override void Begin()
        {
        }

        /// <summary>
        /// On a new loop the last one is played to its end first; a restarting loop then replays the
        /// children from their start values.
        /// </summary>
        internal override void Render(float eased, int loop)
        {
            if (loop != renderedLoop)
            {
                if (loopType != LoopType.Yoyo)
                {
                    RenderChildren(duration);
                    children.ForEach(c => c.last = -1f);
                }
                renderedLoop = loop;
            }
            RenderChildren(eased * duration);
        }

        /// <summary>
        /// Each child whose time changed is shown at it, with its OnUpdate, and its OnComplete when it
        /// reaches its end.
        /// </summary>
        private void RenderChildren(float time)
        {
            for (int i = 0; i < children.Count; i++)
            {
                Child c = children[i];
                if (!c.tween.alive || (time < c.at && c.last < 0f))
                {
                    continue;
                }

                float local = Math.Clamp(time - c.at, 0f, c.tween.Span);
                if (local == c.last)
                {
                    continue;
                }

                c.last = local;
                c.tween.GoTo(local);
                c.tween.onUpdate?.Invoke();
                if (local >= c.tween.Span)
                {
                    c.tween.onComplete?.Invoke();
                }
            }
        }
    }

    internal static class Easing
    {
        private const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InQuad:
                    return t * t;
                case Ease.OutQuad:
                    return t * (2f - t);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InBack:
                    return t * t * ((Back + 1f) * t - Back);
                case Ease.OutBack:
                    float u = t - 1f;
                    return u * u * ((Back + 1f) * u + Back) + 1f;
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
                case Ease.OutQuart:
                    float v = 1f - t;
                    return 1f - v * v * v * v;
                default:
                    return t;
            }
        }
    }
}
