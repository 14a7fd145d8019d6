// Stand-in for Unity's UnityEngine.GameObject (the engine is not among the sources): an object in
// the hierarchy with its Transform and components, tag, layer and active state; AddComponent
// (with [RequireComponent]) and the GetComponent family.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool dying;

        /// <summary>Active at once; a RectTransform among the types takes the Transform's place.</summary>
        public GameObject(string name, params Type[] components)
            : this(name, components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform), true)
        {
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, Type transformType, bool active)
        {
            this.name = name;
            transform = (Transform)CreateComponent(transformType);
            activeSelf = active;
            Player.objects.Add(this);
        }

        public Transform transform { get; }

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Becoming active in hierarchy wakes the subtree; becoming inactive ends its coroutines.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            Player.ActiveChanged(this, wasActive);
        }

        /// <summary>A [RequireComponent] type missing here is added first; Awake runs at once on an active object.</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            foreach (var required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var field in required.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.GetValue(required) is Type requiredType && GetComponent(requiredType) == null)
                    {
                        AddComponent(requiredType);
                    }
                }
            }
            var component = CreateComponent(type);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Player.Awake(behaviour);
            }
            return component;
        }

        internal Component CreateComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            // The serializer gives every serialized UnityEvent field an instance.
            for (var t = type; t != typeof(Component); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(UnityEventBase).IsAssignableFrom(field.FieldType) && field.GetValue(component) == null
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                    {
                        field.SetValue(component, Activator.CreateInstance(field.FieldType, true));
                    }
                }
            }
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Player.behaviours.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>The component whose class has that name.</summary>
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Self included, depth first, on active objects only unless includeInactive.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false) => InChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren<T>(includeInactive).ToArray();

        private IEnumerable<T> InChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return Enumerable.Empty<T>();
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.InChildren<T>(includeInactive)));
        }
    }
}
