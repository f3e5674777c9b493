// Stand-in for the Unity engine (not Unity, not rebuilt): its object model and the loop that
// drives the game's scripts, with only the members that src/ calls. Engine is the host's side.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares as null, as in Unity.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the current step.</summary>
        public static void Destroy(Object obj) => Engine.destroyQueue.Add(obj);

        /// <summary>An active clone in the scene, with the same tag and new copies of its components.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Engine.Clone((GameObject)(Object)original, null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.AwakeAll();
            return (T)(Object)clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> componentList = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                Attach((Component)Activator.CreateInstance(type));
            Engine.objects.Add(this);
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            componentList.Add(component);
            return component;
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() => componentList.OfType<T>().FirstOrDefault();
        public void SendMessage(string methodName, object value) =>
            componentList.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, methodName, value));

        /// <summary>The Find calls see active objects of the scene only.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method by name after a delay in game time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 up => rotation * Vector3.up;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    /// <summary>
    /// The host's side of the stand-in: the scene's objects and the engine's loop. Messages reach
    /// only behaviours whose objects are active in the hierarchy.
    /// </summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        /// <summary>Builds the objects of the scene with the given build index; set by the host.</summary>
        public static Action<int> SceneBuilder;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();

        /// <summary>Keeps an object out of play, as Unity keeps a prefab asset; its clones join the scene.</summary>
        public static void KeepAsPrefab(GameObject prefab) => objects.Remove(prefab);

        /// <summary>One step of 0.02 s: FixedUpdate (not while paused), due Invokes, then Update.</summary>
        public static void Step()
        {
            Prepare();
            time += FixedStep * Time.timeScale;
            if (Time.timeScale != 0) foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
            foreach (var due in invokes.Where(i => i.due <= time + 1e-6).ToList())
            {
                invokes.Remove(due);
                Call(due.behaviour, due.method);
            }
            foreach (MonoBehaviour b in Live()) Call(b, "Update");
            destroyQueue.ToList().ForEach(Kill);
            destroyQueue.Clear();
        }

        internal static void Load(int buildIndex)
        {
            objects.ToList().ForEach(Kill);
            destroyQueue.Clear();
            invokes.Clear();
            awoken.Clear();
            started.Clear();
            SceneBuilder(buildIndex);
            Prepare();
        }

        /// <summary>Awake on each behaviour not yet awoken, in creation order, then Start.</summary>
        static void Prepare()
        {
            AwakeAll();
            foreach (MonoBehaviour b in Live()) if (started.Add(b)) Call(b, "Start");
        }

        internal static void AwakeAll()
        {
            foreach (MonoBehaviour b in Live()) if (awoken.Add(b)) Call(b, "Awake");
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.componentList.OfType<MonoBehaviour>()).ToList();

        internal static void Call(MonoBehaviour b, string method, object arg = null)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (!(o is GameObject go)) return;
            objects.Remove(go);
            go.componentList.ForEach(c => c.destroyed = true);
            go.transform.children.ForEach(c => Kill(c.gameObject));
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            clone.transform.SetParent(parent);
            foreach (Component c in original.componentList.Skip(1)) clone.Attach(c.Copy());
            foreach (Transform child in original.transform.children) Clone(child.gameObject, clone.transform);
            return clone;
        }
    }
}
