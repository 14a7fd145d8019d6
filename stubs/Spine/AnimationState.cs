// Stand-in for the Spine runtime's AnimationState and TrackEntry (namespace Spine), which are not among the
// sources: each track plays its current entry and then the entries queued after it, and raises Complete
// when a non-looping entry reaches its duration (once) or a looping one wraps (each time).
using System;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        private readonly SkeletonData data;

        internal AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        /// <summary>
        /// The current entry of each track, by track index (null for an empty track).
        /// </summary>
        public ExposedList<TrackEntry> Tracks { get; } = new ExposedList<TrackEntry>();

        public float TimeScale { get; set; } = 1f;

        /// <summary>
        /// The track's current entry, or null.
        /// </summary>
        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < Tracks.Count ? Tracks.Items[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return SetAnimation(trackIndex, Find(animationName), loop);
        }

        /// <summary>
        /// Replaces the track's current entry and whatever was queued after it.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            var entry = new TrackEntry(animation, loop);
            Tracks.Grow(trackIndex + 1);
            Tracks.Items[trackIndex] = entry;
            return entry;
        }

        /// <summary>
        /// Queues an entry after the last one on the track: a delay above 0 counts from that entry's start,
        /// otherwise the entry follows its end (plus the delay). On an empty track it is current at once.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry(Find(animationName), loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                Tracks.Grow(trackIndex + 1);
                Tracks.Items[trackIndex] = entry;
                return entry;
            }

            while (last.next != null)
            {
                last = last.next;
            }
            last.next = entry;
            entry.delay = delay > 0f ? delay : last.Animation.duration + delay;
            return entry;
        }

        /// <summary>
        /// Advances every track by delta times the state's and the entry's TimeScale.
        /// </summary>
        internal void Update(float delta)
        {
            for (int i = 0; i < Tracks.Count; i++)
            {
                TrackEntry entry = Tracks.Items[i];
                if (entry == null)
                {
                    continue;
                }

                float before = entry.TrackTime;
                entry.TrackTime += delta * TimeScale * entry.TimeScale;
                entry.RaiseComplete(before);

                // A Complete handler may have replaced the entry; only the one still current moves on.
                while (i < Tracks.Count && Tracks.Items[i] == entry && entry.next != null && entry.TrackTime >= entry.next.delay)
                {
                    TrackEntry next = entry.next;
                    next.TrackTime = entry.TrackTime - next.delay;
                    Tracks.Items[i] = next;
                    entry = next;
                }
            }
        }

        private Animation Find(string animationName)
        {
            return data.FindAnimation(animationName) ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
        }
    }

    public class TrackEntry
    {
        internal readonly bool loop;
        internal TrackEntry next;

        /// <summary>
        /// The previous entry's track time at which this one takes over.
        /// </summary>
        internal float delay;

        private bool completed;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            this.loop = loop;
        }

        public event AnimationState.TrackEntryDelegate Complete;

        public Animation Animation { get; }

        public float TimeScale { get; set; } = 1f;

        /// <summary>
        /// Seconds played (looping entries keep counting past the duration).
        /// </summary>
        public float TrackTime { get; set; }

        internal void RaiseComplete(float before)
        {
            float duration = Animation.duration;
            if (!loop)
            {
                if (!completed && TrackTime >= duration)
                {
                    completed = true;
                    Complete?.Invoke(this);
                }
            }
            else if (duration > 0f)
            {
                int wraps = (int)Math.Floor(TrackTime / duration) - (int)Math.Floor(before / duration);
                for (int i = 0; i < wraps; i++)
                {
                    Complete?.Invoke(this);
                }
            }
        }
    }
}
