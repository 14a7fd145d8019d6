// Stand-in for Unity's player loop (the engine is not among the sources): the host's calls that run
// a frame (Start, Update, 2D triggers, coroutines, due destruction, a pending scene load), quit the
// game and drop everything for a test; plus the object lists, waking and destruction behind them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        internal static int frame;

        /// <summary>Live root objects not kept through scene loads, in creation order.</summary>
        public static IEnumerable<GameObject> SceneRoots => AllRoots.Where(g => !g.keepOnLoad).ToList();

        /// <summary>Every live root object, in creation order.</summary>
        public static IEnumerable<GameObject> AllRoots => objects.Where(g => !g.destroyed && g.transform.parent is null).ToList();

        public static void RunFrame()
        {
            frame++;
            Time.deltaTime = 1f / 60f;
            Time.time += Time.deltaTime;
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);

            var current = behaviours.ToArray();
            foreach (var behaviour in current)
            {
                if (!behaviour.destroyed && behaviour.awoken && !behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    behaviour.CallMessage("Start");
                }
            }
            foreach (var behaviour in current)
            {
                if (!behaviour.destroyed && behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.CallMessage("Update");
                }
            }
            TriggerPass.Run();

            foreach (var coroutine in coroutines.Where(c => !c.atEndOfFrame).ToArray())
            {
                if (!coroutine.done && coroutine.Ready)
                {
                    coroutine.Step();
                }
            }
            foreach (var coroutine in coroutines.Where(c => c.atEndOfFrame).ToArray())
            {
                if (!coroutine.done)
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);

            for (int i = doomed.FindIndex(d => d.due <= Time.time); i >= 0; i = doomed.FindIndex(d => d.due <= Time.time))
            {
                var obj = doomed[i].obj;
                doomed.RemoveAt(i);
                DestroyNow(obj);
            }
            SceneManager.LoadPending();
        }

        /// <summary>OnApplicationQuit on every awake behaviour of an active object; the preferences are written.</summary>
        public static void Quit()
        {
            foreach (var behaviour in behaviours.ToArray())
            {
                if (!behaviour.destroyed && behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.CallMessage("OnApplicationQuit");
                }
            }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Drops every object at once without callbacks (but the hierarchies holding what
        /// Resources has registered), with pending destruction, scene load and coroutines;
        /// Time.time is 0 again. Registered scenes and resources stay.
        /// </summary>
        public static void Reset()
        {
            var kept = new HashSet<GameObject>();
            foreach (var asset in Resources.assets.Values)
            {
                var go = asset as GameObject ?? (asset as Component)?.gameObject;
                if (go != null)
                {
                    var root = go.transform;
                    while (root.parent is object)
                    {
                        root = root.parent;
                    }
                    kept.UnionWith(Subtree(root.gameObject));
                }
            }
            foreach (var go in objects.Where(g => !kept.Contains(g)))
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            foreach (var go in objects)
            {
                go.transform.children.RemoveAll(c => c.destroyed);
            }
            coroutines.Clear();
            doomed.Clear();
            SceneManager.pending = null;
            Time.time = 0f;
            Time.deltaTime = 0f;
            frame = 0;
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                behaviour.CallMessage("Awake");
            }
        }

        /// <summary>
        /// After a change of go's active state or parent: an object that became active in
        /// hierarchy wakes its subtree (parents before children, components in the order added);
        /// one that became inactive ends the coroutines of the behaviours now inactive.
        /// </summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now)
            {
                Wake(go);
            }
            else if (wasActive && !now)
            {
                EndDeadCoroutines();
            }
        }

        private static void Wake(GameObject go)
        {
            foreach (var component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.destroyed && go.activeInHierarchy)
                {
                    Awake(behaviour);
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Wake(child.gameObject);
                }
            }
        }

        private static void EndDeadCoroutines()
        {
            foreach (var coroutine in coroutines)
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.done = true;
                }
            }
        }

        /// <summary>The object and its descendants, depth first, parents before children.</summary>
        private static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (var child in go.transform.children)
            {
                list.AddRange(Subtree(child.gameObject));
            }
            return list;
        }

        /// <summary>
        /// OnDestroy runs (on behaviours that woke) while everything is still valid; then the
        /// object, with its children and components for a GameObject, compares equal to null.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            switch (obj)
            {
                case GameObject go:
                    if (go.dying)
                    {
                        return;
                    }
                    var tree = Subtree(go);
                    tree.ForEach(g => g.dying = true);
                    foreach (var behaviour in tree.SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>())
                    {
                        if (behaviour.awoken && !behaviour.destroyed)
                        {
                            behaviour.CallMessage("OnDestroy");
                        }
                    }
                    go.transform.parent?.children.Remove(go.transform);
                    foreach (var g in Subtree(go))
                    {
                        g.destroyed = true;
                        g.components.ForEach(c => c.destroyed = true);
                    }
                    break;
                case Transform _:
                    return;
                case Component component:
                    if (component is MonoBehaviour mb && mb.awoken)
                    {
                        mb.CallMessage("OnDestroy");
                    }
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    return;
            }
            EndDeadCoroutines();
        }
    }
}
