// A stand-in for the game engine, not the engine: objects, components, transforms and the frame
// loop, as far as src/ and the host (example/, tests/) call them. See shared/engine.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object
            => (T)(Object)Host.Instantiate(original as GameObject, null, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)Host.Instantiate(original as GameObject, position, rotation);

        public static void Destroy(Object obj, float t = 0)
        {
            // Only a GameObject is ever removed; destroying a component does nothing in this stub,
            // unlike Unity, which removes that component.
            if (obj is GameObject g) Host.destroys.Add((g, Time.time + t));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        /// <summary>
        /// Settable directly here, unlike Unity, where activeSelf is read-only and only SetActive
        /// changes it.
        /// </summary>
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        // A new object enters the active scene; the host keeps prefabs out with Host.Prefab.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake is not called here but on the next Host.Frame, unlike Unity, which calls it
            // inside AddComponent on an active object; fields set right after AddComponent are
            // thus in place before Awake.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            // Inactive children are searched too, unlike Unity's default, which skips components
            // on inactive objects.
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag nobody defined just finds nothing here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Host.Advance(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        // The world pose is kept.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void DetachChildren()
        {
            foreach (var child in children.ToArray()) child.SetParent(null);
        }
    }

    /// <summary>
    /// The host's side of the engine: frames, prefabs, contacts and messages, for example/ and tests/.
    /// </summary>
    public static class Host
    {
        /// <summary>The objects of the active scene, in the order they entered it.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
        static List<Routine> routines = new List<Routine>();
        internal static int frame;
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; }

        /// <summary>Takes an object and its children out of the scene, optionally as a Resources path.</summary>
        public static GameObject Prefab(GameObject prefab, string path = null)
        {
            foreach (var g in Tree(prefab)) objects.Remove(g);
            if (path != null) Resources.prefabs[path] = prefab;
            return prefab;
        }

        /// <summary>One frame of 0.02 s, in the engine's order.</summary>
        public static void Frame()
        {
            frame++;
            SceneManager.LoadPending();
            foreach (var c in Live()) if (!c.started) { Awake(c); c.started = true; Call(c, "Start", Any); }
            foreach (var c in Live()) Call(c, "FixedUpdate", Any);
            foreach (var body in Live().OfType<Rigidbody2D>()) body.Step();
            foreach (var c in Live()) Call(c, "Update", Any);
            foreach (var r in routines.ToList())
                if (r.frame < frame && r.until <= Time.time + 1e-4f && routines.Remove(r)) Advance(r.owner, r.body);
            foreach (var d in destroys.ToList())
                if (d.time <= Time.time + 1e-4f && destroys.Remove(d)) Remove(d.obj);
            Input.pressed.Clear();
            Input.touch = null;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Application.quitRequested; i--) Frame();
        }

        /// <summary>A physics contact: OnCollisionEnter2D on both objects, each told of the other.</summary>
        public static void Hit(GameObject a, GameObject b)
        {
            Message(a, "OnCollisionEnter2D", new Collision2D { gameObject = b, collider = b.GetComponent<Collider2D>() });
            Message(b, "OnCollisionEnter2D", new Collision2D { gameObject = a, collider = a.GetComponent<Collider2D>() });
        }

        /// <summary>A enters B's trigger: OnTriggerEnter2D on both, with the other's Collider2D.</summary>
        public static void Enter(GameObject a, GameObject b)
        {
            Message(a, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
            Message(b, "OnTriggerEnter2D", a.GetComponent<Collider2D>());
        }

        /// <summary>A UI event: the public method on each component that has it; text turns into the parameter's type.</summary>
        public static void Send(GameObject g, string method, params object[] args)
        {
            foreach (var c in g.components.ToList()) Call(c, method, BindingFlags.Instance | BindingFlags.Public, args);
        }

        static void Message(GameObject g, string method, object arg)
        {
            foreach (var c in g.components.ToList()) Call(c, method, Any, arg);
        }

        static void Call(Component c, string method, BindingFlags flags, params object[] args)
        {
            var m = c.GetType().GetMethod(method, flags);
            if (m == null || !c.gameObject.activeInHierarchy || m.GetParameters().Length != args.Length) return;
            var types = m.GetParameters().Select(p => p.ParameterType).ToArray();
            try { m.Invoke(c, args.Select((a, i) => a is string s && types[i] != typeof(string) ? Convert.ChangeType(s, types[i]) : a).ToArray()); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static List<Component> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();

        static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(t => Tree(t.gameObject)).Prepend(g);

        static void Awake(Component c)
        {
            if (c.awoken || !c.gameObject.activeInHierarchy) return;
            c.awoken = true;
            Call(c, "Awake", Any);
        }

        internal static void AwakeAll(IEnumerable<GameObject> entered)
        {
            foreach (var c in entered.SelectMany(g => g.components).ToList()) Awake(c);
        }

        // Runs a coroutine to its next yield and keeps it until that yield is over.
        internal static void Advance(MonoBehaviour owner, IEnumerator body)
        {
            if (body.MoveNext())
                routines.Add(new Routine { owner = owner, body = body, frame = frame, until = Time.time + (body.Current is WaitForSeconds w ? w.seconds : 0) });
        }

        // A deep copy; fields that point inside the original point at the copy's parts.
        internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>();
            var copy = Clone(original, map);
            foreach (var o in map.Values)
                for (var t = o.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object inner && map.TryGetValue(inner, out var mapped)) f.SetValue(o, mapped);
            copy.name += "(Clone)";
            if (position != null) copy.transform.position = position.Value;
            if (rotation != null) copy.transform.rotation = rotation.Value;
            var entered = map.Values.OfType<GameObject>().ToList();
            objects.AddRange(entered);
            AwakeAll(entered);
            return copy;
        }

        static GameObject Clone(GameObject g, Dictionary<object, object> map)
        {
            var copy = (GameObject)g.Copy();
            map[g] = copy;
            copy.components = g.components.Select(c =>
            {
                var k = (Component)c.Copy();
                k.awoken = k.started = false;
                return (Component)(map[c] = k);
            }).ToList();
            ((Transform)map[g.transform]).children = g.transform.children.Select(t => { Clone(t.gameObject, map); return (Transform)map[t]; }).ToList();
            return copy;
        }

        static void Remove(GameObject g)
        {
            if (!objects.Contains(g)) return;
            g.transform.parent?.children.Remove(g.transform);
            foreach (var o in Tree(g).ToList())
            {
                objects.Remove(o);
                routines.RemoveAll(r => r.owner.gameObject == o);
                foreach (var c in o.components) Call(c, "OnDestroy", Any);
            }
        }

        internal static void Clear()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Remove(g);
            routines.Clear();
            destroys.Clear();
        }
    }
}
