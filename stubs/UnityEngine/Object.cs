// Stand-in for the Unity engine's object model (UnityEngine): objects, components, messages and
// cloning, only as far as the game's scripts, the other stand-ins and the host use them.
// Fields marked NonSerialized are the stand-in's own bookkeeping and are not copied by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    /// <summary>
    /// Unity overloads == so that a destroyed object compares equal to null; this stub does not, so
    /// a destroyed object still compares unequal to null, and Destroy only records it in
    /// Engine.destroyed.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// Clones a GameObject with its children and components, points references that lead inside
        /// the copy at the copies, copies arrays, and makes the clone live.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            // Unity can clone any Object and, for a Component, returns the copy of that component;
            // here anything that is not a GameObject fails this cast with an InvalidCastException.
            var root = Clone((GameObject)original, null, map);
            root.name += "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from)
                    for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            Engine.MakeLive(root);
            return root;
        }

        static GameObject Clone(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(from.name) { activeSelf = from.activeSelf };
            go.transform.Attach(parent);
            map[from] = go;
            map[from.transform] = go.transform;
            foreach (var c in from.components.Skip(1))
                map[c] = go.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in from.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
            if (!(value is Array a)) return value;
            var b = (Array)a.Clone();
            for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
            return b;
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool live;
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new() { return Add(new T()); }

        internal T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            if (live) Engine.Wake(this);
            return c;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (live) Engine.Wake(this);
        }

        /// <summary>
        /// Calls the method on every component; one that returns IEnumerator runs as a coroutine.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (var c in components.ToArray()) received |= Engine.Call(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>Finds a live, active object by name.</summary>
        public static GameObject Find(string name)
        {
            // Unity's Find also reads a name containing '/' as a path through the hierarchy; this
            // stub compares the whole name only.
            return Engine.Objects().FirstOrDefault(g => g.name == name);
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        [NonSerialized] internal bool awoken, started;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName)
        {
            Engine.Call(this, methodName, null);
        }

        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine handle; this stub returns nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }

        /// <summary>Stops this behaviour's coroutines that were started by that method's name.</summary>
        public void StopCoroutine(string methodName)
        {
            Engine.Stop(this, methodName);
        }
    }

    /// <summary>Positions add up along the parents; scale and rotation do not move children.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { var p = position; Attach(value); position = p; }
        }

        internal void Attach(Transform p)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (gameObject.live) Engine.roots.Add(gameObject);
        }
    }
}
