// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): a plain object tree with Unity's lifecycle, no rendering or
// physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every GameObject in Engine.objects from its constructor on. Instantiate, SetActive and
    /// AddComponent call Engine.WakeAll. Destroy and Invoke only queue entries timed by
    /// Engine.clock, so they take effect when the engine next runs them.
    /// </summary>
    public class Object
    {
        public string name;
        /// <summary>
        /// Destroyed objects stay non-null, because no == is overloaded here, unlike Unity, where
        /// they compare equal to null.
        /// </summary>
        internal bool destroyed;

        /// <summary>
        /// Copies the whole hierarchy to the root at the given pose; fields of copied components
        /// that point into the original point to the copy, and active copies wake at once.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            bool building = Engine.building;
            Engine.building = true;
            GameObject copy = original.Copy(null, copies);
            Engine.building = building;
            copy.name = original.name + "(Clone)";
            foreach (Component component in copies.Values.OfType<Component>())
            {
                Remap(component, copies);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.WakeAll();
            return copy;
        }

        static void Remap(Component component, Dictionary<Object, Object> copies)
        {
            for (Type type = component.GetType(); type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object target && copies.TryGetValue(target, out Object copy))
                    {
                        field.SetValue(component, copy);
                    }
                    else if (value is Object[] array)
                    {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                        {
                            if (copied[i] != null && copies.TryGetValue(copied[i], out copy))
                            {
                                copied[i] = copy;
                            }
                        }
                        field.SetValue(component, copied);
                    }
                }
            }
        }

        /// <summary>
        /// Destroys a GameObject and its children at the end of the frame, or after t seconds of
        /// scaled time.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Only GameObjects are queued; a component passed here is ignored, unlike Unity, which
            // removes it from its GameObject.
            if (obj is GameObject gameObject)
            {
                Engine.destroys.Add((gameObject, Engine.clock + t));
            }
        }

        /// <summary>
        /// The active, not destroyed GameObjects of the scene, or the components of type T on them;
        /// with includeInactive, the inactive ones too.
        /// </summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            IEnumerable<GameObject> found = Engine.objects.Where(o => includeInactive || o.activeInHierarchy);
            if (typeof(T) == typeof(GameObject))
            {
                return found.Cast<T>().ToArray();
            }
            return found.SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            if (!value)
            {
                Disable();
            }
            active = value;
            Engine.WakeAll();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            Engine.WakeAll();
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// An unused tag gives an empty array here, unlike Unity, which throws for a tag not
        /// defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.behaviours.Add(behaviour);
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject descendant in child.gameObject.Subtree())
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Stops the coroutines and sends OnDisable to the woken scripts that are about to leave the
        /// active hierarchy.
        /// </summary>
        void Disable()
        {
            foreach (GameObject gameObject in Subtree().Where(o => o.activeInHierarchy).ToArray())
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken))
                {
                    behaviour.routines.Clear();
                    behaviour.Send("OnDisable");
                }
            }
        }

        internal void Destroy()
        {
            if (destroyed)
            {
                return;
            }
            Disable();
            foreach (GameObject gameObject in Subtree().ToArray())
            {
                gameObject.destroyed = true;
                Engine.objects.Remove(gameObject);
                foreach (Component component in gameObject.components)
                {
                    component.destroyed = true;
                }
            }
            transform.parent = null;
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                Component clone = component.Clone();
                copies[component] = clone;
                copy.Attach(clone);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Copy(copy.transform, copies);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            // Reference fields other than Object and Object[] values, such as lists, stay shared
            // with the original, unlike Unity, which copies serialized lists into the clone.
            var clone = (Component)MemberwiseClone();
            clone.Restart();
            return clone;
        }

        internal virtual void Restart()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Routine> routines = new List<Routine>();

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.clock + time));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            var started = new Routine { enumerator = routine };
            routines.Add(started);
            Engine.Step(this, started);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            routines.RemoveAll(r => r.enumerator == routine);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override void Restart()
        {
            awoken = false;
            started = false;
            routines = new List<Routine>();
        }

        /// <summary>
        /// Calls the script's own method of that name, private or public, if it has one.
        /// </summary>
        internal void Send(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Rotation is a plain world value that children do not follow, so turning a parent,
        /// directly or by Rotate, changes neither their rotations nor their positions, unlike
        /// Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// World position; moving a transform moves its children with it.
        /// </summary>
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 step = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += step;
                }
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }
}
