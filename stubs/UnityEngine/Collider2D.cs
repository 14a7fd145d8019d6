// Stand-in for Unity's UnityEngine.Collider2D and UnityEngine.BoxCollider2D and the 2D physics step's
// trigger messages (the engine is not among the sources): axis-aligned boxes, every overlapping pair counts
// as a trigger contact (rotation ignored).
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        private static int nextId;

        internal readonly int id = nextId++;

        protected Collider2D()
        {
            TriggerPass.colliders.Add(this);
        }

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        /// <summary>
        /// The box of size by offset, scaled by the lossyScale, about the transform's position.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 center = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
                return new Bounds(center, new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0f));
            }
        }
    }

    /// <summary>
    /// Run once a frame by the player: every pair of enabled colliders on active objects (two different objects)
    /// whose boxes overlap in x and y gets OnTriggerEnter2D on its first frame, OnTriggerStay2D on the frames
    /// after and OnTriggerExit2D once they part (or one of them is switched off), sent to every MonoBehaviour on
    /// each object with the other collider.
    /// </summary>
    internal static class TriggerPass
    {
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();

        private static Dictionary<(int, int), (Collider2D, Collider2D)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        internal static void Run()
        {
            colliders.RemoveAll(c => c == null);
            var live = colliders.FindAll(c => c.enabled && c.gameObject.activeInHierarchy);
            var now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (live[i].gameObject != live[j].gameObject && Overlap(live[i].bounds, live[j].bounds))
                    {
                        now[(live[i].id, live[j].id)] = (live[i], live[j]);
                    }
                }
            }

            foreach (var pair in touching)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    Send(pair.Value.Item1, pair.Value.Item2, "OnTriggerExit2D");
                }
            }

            foreach (var pair in now)
            {
                Send(pair.Value.Item1, pair.Value.Item2, touching.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }

            touching = now;
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            return aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y;
        }

        private static void Send(Collider2D a, Collider2D b, string message)
        {
            SendTo(a, b, message);
            SendTo(b, a, message);
        }

        private static void SendTo(Collider2D receiver, Collider2D other, string message)
        {
            if (receiver == null)
            {
                return;
            }

            foreach (var behaviour in receiver.GetComponents<MonoBehaviour>())
            {
                if (behaviour != null)
                {
                    behaviour.CallMessage(message, other);
                }
            }
        }
    }
}
