// Stand-in for Unity's UnityEngine.MonoBehaviour and its coroutines (the engine is not among the
// sources): scripts whose messages (Awake, Start, Update, OnDestroy, ...) the player finds by name,
// and coroutines that yield null, WaitForSeconds or WaitForEndOfFrame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(System.Type, string, int), MethodInfo> Messages = new Dictionary<(System.Type, string, int), MethodInfo>();

        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine up to its first yield; null (nothing started) on an inactive object.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Player.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>Stops the coroutine running that same enumerator instance.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var coroutine in Player.coroutines.Where(c => c.owner == this && c.routine == routine))
            {
                coroutine.done = true;
            }
        }

        /// <summary>
        /// Calls the method of that name, private or not, declared by the most derived class that
        /// has one (walking up the base classes); false when none has. What it throws is logged, as
        /// the player does, and the caller goes on.
        /// </summary>
        internal bool CallMessage(string methodName, params object[] args)
        {
            var key = (GetType(), methodName, args.Length);
            if (!Messages.TryGetValue(key, out var method))
            {
                for (var type = GetType(); type != null && method == null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                }
                Messages[key] = method;
            }
            try
            {
                method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (System.Exception exception)
            {
                Debug.LogException(exception);
            }
            return method != null;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        private int resumeFrame;
        private float resumeTime;
        internal bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>After null or WaitForSeconds: a later frame, once the time has passed (WaitForEndOfFrame resumes at the end of this frame).</summary>
        internal bool Ready => Player.frame >= resumeFrame && Time.time >= resumeTime;

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            atEndOfFrame = routine.Current is WaitForEndOfFrame;
            resumeFrame = Player.frame + 1;
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
