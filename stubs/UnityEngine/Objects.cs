// Stand-in for the Unity engine, which cannot be had here: the objects, components, coroutines and
// frame loop that the game's scripts use, in plain .NET. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies the original's GameObject with its children and their components; a field that
        /// points inside the copied hierarchy points at the copy. Returns the copy of the original.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            copy(source, null, copies);
            foreach (object made in copies.Values)
            {
                if (!(made is Component) || made is Transform)
                    continue;
                for (Type type = made.GetType(); type != typeof(object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(made);
                        if (value != null && copies.TryGetValue(value, out object mapped))
                            field.SetValue(made, mapped);
                    }
                }
            }
            return (Object)copies[original];
        }

        static void copy(GameObject source, Transform parent, Dictionary<object, object> copies)
        {
            // The copy keeps the source's name, whereas Unity appends "(Clone)" to the name of an
            // instantiated object.
            GameObject made = new GameObject(source.name);
            made.active = source.active;
            made.transform.parent = parent;
            // Only local position and angles are copied, so a copied child lands at its local
            // offset from the origin; Unity keeps the original's world position and rotation.
            made.transform.localPosition = source.transform.localPosition;
            made.transform.eulerAngles = source.transform.eulerAngles;
            copies[source] = made;
            copies[source.transform] = made.transform;
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, unserialized ones too, while Unity copies
                // only serialized fields.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = made;
                made.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in source.transform.children.ToArray())
                copy(child.gameObject, made.transform, copies);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public bool active = true;
        public Transform transform;

        /// <summary>Every new GameObject belongs to the running scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            var found = new List<T>();
            // An inactive object hides only its own components here, and its active children are
            // still searched; Unity skips everything under an inactive parent unless
            // includeInactive is set.
            if (active || includeInactive)
                found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.children)
                child.gameObject.SetActiveRecursively(state);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        public readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Reparenting keeps localPosition, so the world position moves; Unity's parent
                // setter keeps the world position instead.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Sums the parents' positions only, ignoring the rotation and scale that Unity
            // applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Adds to the angles without wrapping, so turning back a quarter reads -90 where Unity
        /// reports 270.
        /// </summary>
        public void Rotate(Vector3 axis, float degrees) { eulerAngles = eulerAngles + axis * degrees; }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.start(this, routine, null); }

        /// <summary>Calls the named method, private ones too, and runs what it returns.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return EngineLoop.start(this, (IEnumerator)method.Invoke(this, new[] { value }), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine running in EngineLoop.coroutines.Where(c => c.owner == this && c.name == methodName))
                running.done = true;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal object waitingFor;
        internal int frame;
        internal float since;
        internal bool done;
    }

    /// <summary>
    /// The engine's frame loop: Start once before a behaviour's first Update, FixedUpdate on the
    /// fixed step, Update, then the coroutines whose waits are over.
    /// </summary>
    public static class EngineLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static float fixedTime;

        /// <summary>Empties the scene, as loading another level does.</summary>
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            started.Clear();
        }

        public static void Run(int frames, float frameLength)
        {
            for (int n = 0; n < frames; n++)
            {
                Time.frameCount++;
                Time.time += frameLength;
                Time.deltaTime = frameLength;
                Input.nextFrame();
                foreach (MonoBehaviour behaviour in active())
                {
                    if (started.Add(behaviour) && call(behaviour, "Start") is IEnumerator routine)
                        behaviour.StartCoroutine(routine);
                }
                Time.deltaTime = Time.fixedDeltaTime;
                for (; fixedTime + Time.fixedDeltaTime <= Time.time; fixedTime += Time.fixedDeltaTime)
                {
                    foreach (MonoBehaviour behaviour in active().Where(started.Contains))
                        call(behaviour, "FixedUpdate");
                }
                Time.deltaTime = frameLength;
                foreach (MonoBehaviour behaviour in active().Where(started.Contains))
                    call(behaviour, "Update");
                foreach (Coroutine waiting in coroutines.ToArray())
                {
                    if (!waiting.done && isOver(waiting))
                        step(waiting);
                }
                coroutines.RemoveAll(c => c.done);
            }
        }

        /// <summary>Behaviours whose GameObject is active, each checked again as it is reached.</summary>
        static IEnumerable<MonoBehaviour> active()
        {
            foreach (GameObject gameObject in objects.ToArray())
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    if (gameObject.active)
                        yield return behaviour;
        }

        static object call(MonoBehaviour behaviour, string method)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static bool isOver(Coroutine waiting)
        {
            switch (waiting.waitingFor)
            {
                case null: return Time.frameCount > waiting.frame;
                case WaitForSeconds wait: return Time.time - waiting.since >= wait.seconds;
                case Coroutine nested: return nested.done;
                case WWW www: return www.isDone;
                default: return true;
            }
        }

        internal static Coroutine start(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine made = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(made);
            step(made);
            return made;
        }

        static void step(Coroutine running)
        {
            if (!running.routine.MoveNext())
            {
                running.done = true;
                return;
            }
            object current = running.routine.Current;
            running.waitingFor = current is IEnumerator nested ? start(running.owner, nested, null) : current;
            running.frame = Time.frameCount;
            running.since = Time.time;
        }
    }
}
