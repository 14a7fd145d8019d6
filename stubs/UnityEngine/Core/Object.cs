// Stand-in for Unity's UnityEngine.Object (the engine is not among the sources): the base of every
// engine object, with its name, Instantiate, Destroy, DontDestroyOnLoad and Unity's null rule (a
// destroyed object compares equal to null).
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object exists) => exists != null;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Clones the original's whole object (a GameObject, or a component's object) and returns the clone of what was passed.</summary>
        public static T Instantiate<T>(T original) where T : Object => Cloner.Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Cloner.Instantiate(original, parent);

        /// <summary>Takes effect at the end of the frame, or of the first frame at least t seconds on.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null)
            {
                Player.doomed.Add((obj, Time.time + t));
            }
        }

        public static void DestroyImmediate(Object obj) => Player.DestroyNow(obj);

        /// <summary>Keeps a root object (a component's object for a component) through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.keepOnLoad = true;
            }
        }
    }
}
