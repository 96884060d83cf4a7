// Stand-in for the Unity engine's object model: Object, ScriptableObject, GameObject, Component, Behaviour and
// MonoBehaviour. Creating, enabling, disabling and destroying send the engine's messages as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// As in the engine, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a.destroyed;
            var bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, copy =>
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            });
        }

        public static void Destroy(Object target)
        {
            switch (target)
            {
                case GameObject gameObject:
                    gameObject.Destroy();
                    break;
                case Component component:
                    component.gameObject.Destroy(component);
                    break;
                default:
                    Host.Send(target, "OnDisable");
                    Host.Send(target, "OnDestroy");
                    target.destroyed = true;
                    break;
            }
        }

        /// <summary>
        /// Copies the serialised fields; a GameObject is copied with its components and children, and the copies
        /// are awoken once the whole copy stands under its parent.
        /// </summary>
        private static Object Clone(Object original, Transform parent, Action<GameObject> place = null)
        {
            if (original is GameObject gameObject)
            {
                var created = new List<Component>();
                var copy = gameObject.Copy(created);
                copy.name += "(Clone)";
                copy.transform.SetParent(parent, false);
                place?.Invoke(copy);
                created.ForEach(Host.Awaken);
                return copy;
            }

            var clone = (Object)Activator.CreateInstance(original.GetType(), true);
            Serialiser.Copy(original, clone);
            clone.name = original.name + "(Clone)";
            Host.Send(clone, "Awake");
            Host.Send(clone, "OnEnable");
            return clone;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var instance = (T)Activator.CreateInstance(typeof(T), true);
            Serialiser.Fill(instance);
            Host.Send(instance, "Awake");
            Host.Send(instance, "OnEnable");
            return instance;
        }
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name = "New Game Object", params Type[] componentTypes)
        {
            this.name = name;
            Attach(new Transform());
            Array.ForEach(componentTypes, type => AddComponent(type));
        }

        public Transform transform { get; private set; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type, true));
            Serialiser.Fill(component);
            Host.Awaken(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// This object's components first, then its children's; objects inactive in the hierarchy are passed
        /// over.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        public void SetActive(bool value)
        {
            if (value != active)
            {
                var wasActive = activeInHierarchy;
                active = value;

                if (wasActive != activeInHierarchy)
                {
                    SendActive(value);
                }
            }
        }

        private void Collect<T>(List<T> found)
        {
            if (activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
            }

            transform.children.ForEach(child => child.gameObject.Collect(found));
        }

        /// <summary>
        /// Sends OnEnable or OnDisable to the enabled behaviours here and below whose active state in the
        /// hierarchy changes.
        /// </summary>
        private void SendActive(bool nowActive)
        {
            foreach (var behaviour in components.OfType<Behaviour>().Where(item => item.enabled).ToArray())
            {
                Host.Send(behaviour, nowActive ? "OnEnable" : "OnDisable");
            }

            transform.children.Where(child => child.gameObject.active).ToList().ForEach(child => child.gameObject.SendActive(nowActive));
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;

            if (component is Transform next)
            {
                if (transform != null)
                {
                    next.TakeOver(transform);
                    components.Remove(transform);
                }

                transform = next;
                components.Insert(0, next);
            }
            else
            {
                components.Add(component);
            }

            Host.Register(component);
            return component;
        }

        internal GameObject Copy(List<Component> created)
        {
            var copy = new GameObject(name) { active = active };

            foreach (var component in components)
            {
                var target = component is Transform && component.GetType() == copy.transform.GetType()
                    ? copy.transform
                    : copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
                Serialiser.Copy(component, target);

                if (component is Behaviour behaviour)
                {
                    ((Behaviour)target).isEnabled = behaviour.enabled;
                }

                if (!(target is Transform))
                {
                    created.Add(target);
                }
            }

            foreach (var child in transform.children)
            {
                child.gameObject.Copy(created).transform.SetParent(copy.transform, false);
            }

            return copy;
        }

        internal void Destroy(Component only = null)
        {
            var all = new List<Component>();
            CollectAll(all);
            var targets = only == null ? all : new List<Component> { only };

            if (activeInHierarchy)
            {
                targets.OfType<Behaviour>().Where(item => item.enabled).ToList().ForEach(item => Host.Send(item, "OnDisable"));
            }

            targets.ForEach(item => Host.Send(item, "OnDestroy"));
            targets.ForEach(item => item.destroyed = true);

            if (only == null)
            {
                targets.ForEach(item => item.gameObject.destroyed = true);
                transform.SetParent(null, false);
            }
            else
            {
                components.Remove(only);
            }
        }

        private void CollectAll(List<Component> all)
        {
            all.AddRange(components);
            transform.children.ForEach(child => child.gameObject.CollectAll(all));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value != isEnabled)
                {
                    isEnabled = value;

                    if (gameObject.activeInHierarchy)
                    {
                        Host.Send(this, value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
