// Stand-in for the Spine runtime (namespace Spine), which is not among the sources: the skeleton data the
// host describes (bone names, animation names with durations; there is no art), the skeleton made from it
// with its bones and skin, and Spine's ExposedList.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// A list whose array and count are open to the caller.
    /// </summary>
    public class ExposedList<T> : IEnumerable<T>
    {
        public T[] Items = new T[4];
        public int Count;

        /// <summary>
        /// Empties the list; clearArray also empties the array behind it.
        /// </summary>
        public void Clear(bool clearArray = true)
        {
            if (clearArray)
            {
                Array.Clear(Items, 0, Items.Length);
            }
            Count = 0;
        }

        internal void Add(T item)
        {
            Grow(Count + 1);
            Items[Count - 1] = item;
        }

        /// <summary>
        /// Raises Count to at least count; the new slots are empty.
        /// </summary>
        internal void Grow(int count)
        {
            if (count <= Count)
            {
                return;
            }

            if (Items.Length < count)
            {
                Array.Resize(ref Items, Math.Max(count, Items.Length * 2));
            }
            Array.Clear(Items, Count, count - Count);
            Count = count;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return Items[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Animation
    {
        public readonly float duration;

        internal Animation(string name, float duration)
        {
            Name = name;
            this.duration = duration;
        }

        public string Name { get; }
    }

    public class SkeletonData
    {
        internal readonly string[] boneNames;

        internal SkeletonData(string[] boneNames, (string name, float duration)[] animations)
        {
            this.boneNames = boneNames;
            foreach (var (name, duration) in animations)
            {
                Animations.Add(new Animation(name, duration));
            }
        }

        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();

        /// <summary>
        /// The animation of that name, or null.
        /// </summary>
        public Animation FindAnimation(string animationName)
        {
            foreach (Animation animation in Animations)
            {
                if (animation.Name == animationName)
                {
                    return animation;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A bone's position and scale relative to the skeleton's origin.
    /// </summary>
    public class Bone
    {
        internal readonly string name;

        internal Bone(string name)
        {
            this.name = name;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
    }

    public class Skeleton
    {
        public readonly SkeletonData data;
        private readonly List<Bone> bones = new List<Bone>();

        internal Skeleton(SkeletonData data)
        {
            this.data = data;
            foreach (string name in data.boneNames)
            {
                bones.Add(new Bone(name));
            }
        }

        /// <summary>
        /// The name of the skin worn (the skins are art, so any name is taken).
        /// </summary>
        public string SkinName { get; private set; }

        /// <summary>
        /// The bone of that name, or null.
        /// </summary>
        public Bone FindBone(string boneName)
        {
            return bones.Find(b => b.name == boneName);
        }

        public void SetSkin(string skinName)
        {
            SkinName = skinName;
        }
    }

    /// <summary>
    /// A page of a texture atlas; named by src/Spine/Types.cs, nothing loads one.
    /// </summary>
    public class AtlasPage
    {
    }
}
