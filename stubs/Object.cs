// Stand-in for the Unity engine: objects, components and the scene hierarchy.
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
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        internal Object Copy() => (Object)MemberwiseClone();

        public static void Destroy(Object o)
        {
            if (o) Engine.destroyQueue.Add(o);
        }

        public static void DestroyImmediate(Object o)
        {
            if (o) Engine.DestroyNow(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // Here the topmost ancestor is marked persistent, whereas Unity works only for root
            // objects and, for a child, only logs a warning.
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(null, map);
            copy.name = source.name + "(Clone)";
            foreach (GameObject go in map.Values.OfType<GameObject>()) go.FixReferences(map);
            copy.Activated();
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = (copy as GameObject ?? (copy as Component).gameObject).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && c) return t;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool persistent, prefab;
        private bool active = true;
        public Transform transform;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in types)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Deactivating sends no OnDisable here, unlike Unity; it only drops the coroutines of
            // the whole subtree.
            if (value) Activated();
            else foreach (MonoBehaviour mb in Tree().SelectMany(g => g.components).OfType<MonoBehaviour>()) mb.routines.Clear();
        }

        // Components get Awake once their object is active in the scene; while a scene is being
        // built they wait until all of it exists, as Unity deserialises a scene before waking it.
        internal void Activated()
        {
            if (!activeInHierarchy) return;
            foreach (GameObject g in Tree())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                        Engine.Wake(mb);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree()) yield return g;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            // The name is copied once, so a later rename such as the "(Clone)" suffix in
            // Instantiate leaves component names behind; in Unity a component's name is always its
            // object's.
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && c) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.Where(c => c).OfType<T>().ToArray();

        public static GameObject Find(string path)
        {
            // Trimming the slashes means a leading slash does not restrict the match to a root
            // object here, as it does in Unity.
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                while (i >= 0 && t.parent != null && t.parent.gameObject.name == parts[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = (GameObject)Copy();
            map[this] = copy;
            copy.prefab = false;
            copy.persistent = false;
            copy.components = new List<Component>();
            foreach (Component c in components.Where(c => c))
            {
                // MemberwiseClone copies every field, private and unserialised ones too, and the
                // copy shares lists and arrays with the original; Unity's Instantiate copies
                // serialised fields only and gives the copy its own lists.
                var cc = (Component)c.Copy();
                cc.go = copy;
                cc.CopiedFrom();
                map[c] = cc;
                copy.components.Add(cc);
            }
            copy.transform = (Transform)map[transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parentT = parent;
            if (parent != null) parent.children.Add(copy.transform);
            Engine.objects.Add(copy);
            foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }

        // References to the original's own parts point at the copy's parts.
        internal void FixReferences(Dictionary<Object, Object> map)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped))
                            f.SetValue(c, mapped);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        internal virtual void CopiedFrom() { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        internal override void CopiedFrom()
        {
            awoken = started = false;
            routines = new List<Coroutine>();
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            // It starts even on an inactive object, where Unity refuses with an error.
            if (c.Step()) routines.Add(c);
            return c;
        }

        public static void print(object message) => Debug.Log(message);

        // Messages are looked up on the most derived class first, public or private.
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Message(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            return messages[(type, name)] = m;
        }

        internal bool Send(string message)
        {
            MethodInfo m = Message(GetType(), message);
            if (m == null) return false;
            Engine.Call(() => m.Invoke(this, null));
            return true;
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
        private float until;

        internal bool Ready => routine.Current switch
        {
            WaitForSeconds _ => Time.time >= until,
            AsyncOperation op => op.isDone,
            _ => true,
        };

        // Runs the routine to its next yield; false once it has finished.
        internal bool Step()
        {
            frame = Engine.frame;
            bool more = false;
            Engine.Call(() => more = routine.MoveNext());
            if (more && routine.Current is WaitForSeconds w) until = Time.time + w.seconds;
            return more;
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localEulerAngles;

        public Transform parent { get => parentT; set => SetParent(value); }

        public Vector3 position
        {
            // Unlike Unity, parent rotation and scale are ignored: the world position is the sum
            // of local positions up the chain.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
