// Stand-in for the Unity engine (UnityEngine): objects, components and the scene graph.
// Only what the game's scripts and the other stand-ins call, behaving as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A scene list, messages called by reflection and Awake run from AwakeTree take the place of
    /// Unity's native object system; a destroyed Object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull == bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : false; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Copies a GameObject with its children and components; references inside the copy point at the copy.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied, and this cast throws for a component or
            // ScriptableObject, which Unity can also instantiate; every field, serialized or not,
            // is copied as it stands, and only one-dimensional arrays, not lists, get their
            // references remapped.
            var source = (GameObject)original;
            var map = new Dictionary<object, object>();
            GameObject copy = source.CloneTree(null, map);
            foreach (object o in map.Values)
                if (o is Component c) Remap(c, map);
            copy.name = source.name + "(Clone)";
            copy.AddToScene();
            copy.AwakeTree();
            return copy;
        }

        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v == null) continue;
                    if (map.TryGetValue(v, out object mapped)) f.SetValue(c, mapped);
                    else if (v is Array a && a.Rank == 1)
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            object e = copy.GetValue(i);
                            if (e != null && map.TryGetValue(e, out object me)) copy.SetValue(me, i);
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        /// <summary>
        /// Destroys at once and takes only a GameObject, while Unity waits until the end of the
        /// frame and can also destroy a single component.
        /// </summary>
        public static void Destroy(Object o) { ((GameObject)o).DestroyTree(); }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!Resources.loadingPrefab) AddToScene();
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && activeInHierarchy && inScene) AwakeTree();
            // No OnEnable or OnDisable is sent here, unlike Unity.
            if (!value) foreach (MonoBehaviour b in Behaviours(true)) b.StopAllCoroutines();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake inside AddComponent on an active object, but here it waits for the
            // next frame's AwakeTree.
            T c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T t) return t;
            return null;
        }

        /// <summary>The active object of that name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in scene.ToArray())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>Calls the named method, public or not, on every behaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour b in Behaviours(false)) b.Call(methodName);
        }

        internal IEnumerable<MonoBehaviour> Behaviours(bool withChildren)
        {
            foreach (Component c in components.ToArray()) if (c is MonoBehaviour b) yield return b;
            if (withChildren)
                foreach (Transform t in transform.children.ToArray())
                    foreach (MonoBehaviour b in t.gameObject.Behaviours(true)) yield return b;
        }

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            var copy = (GameObject)MemberwiseClone();
            map[this] = copy;
            copy.components = new List<Component>();
            foreach (Component c in components)
            {
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            if (parent != null) parent.children.Add(copy.transform);
            foreach (Transform t in transform.children) t.gameObject.CloneTree(copy.transform, map);
            return copy;
        }

        internal void AddToScene()
        {
            inScene = true;
            if (!scene.Contains(this)) scene.Add(this);
            foreach (Transform t in transform.children) t.gameObject.AddToScene();
        }

        internal void AwakeTree()
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in Behaviours(false)) b.DoAwake();
            foreach (Transform t in transform.children.ToArray()) t.gameObject.AwakeTree();
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform t in transform.children.ToArray()) t.gameObject.DestroyTree();
            foreach (MonoBehaviour b in Behaviours(false))
            {
                if (b.awoken) b.Call("OnDestroy");
                b.StopAllCoroutines();
                b.destroyed = true;
            }
            destroyed = true;
            scene.Remove(this);
            if (transform.parent != null) transform.parent.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
        internal virtual void EngineUpdate(float dt) { }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Setting this field directly leaves both parents' children lists as they were, while
        /// Unity's parent setter reparents as SetParent does.
        /// </summary>
        public Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Only adds positions, so the parent's scale and rotation have no effect here, though
            // Unity applies them.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
            position = world;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.coroutines = new List<Coroutine>();
            return c;
        }

        internal void DoAwake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal object Call(string method)
        {
            if (!methods.TryGetValue((GetType(), method), out MethodInfo m))
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    methods[(GetType(), method)] = m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return m == null ? null : m.Invoke(this, null);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        /// <summary>Calls the named method, also a private or void one, and runs what it returns if that is an IEnumerator.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            object r = Call(methodName);
            return r is IEnumerator e ? StartCoroutine(e) : null;
        }

        public void StopAllCoroutines() { coroutines.Clear(); }
    }

    public class ScriptableObject : Object { }
}
