// Stand-in for the Unity engine, not the engine: game objects, components, the hierarchy and the
// scripts' life cycle, with only the members that the game's scripts call, written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);

        /// <summary>Copies the object's whole tree; references inside the tree point at the copies.</summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            Engine.Roots.Add(copy);
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            Engine.Activate(copy);
            return (T)map[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Namespace?.StartsWith("UnityEngine") == true;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is UnityEventBase e) v = e.Copy();
                    f.SetValue(to, v);
                }
        }

        public static void Destroy(Object o) { if (o != null) Engine.PendingDestroy.Add(o); }
        public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag = "Untagged";
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, whereas Unity gives a new GameObject
            // a plain Transform and adds a RectTransform only when a UI component or the code asks
            // for one.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.Roots.Add(this);
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            Engine.Roots.Remove(copy);
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var c in components.Skip(1)) map[c] = copy.AddComponent(c.GetType(), false);
            foreach (Transform child in transform)
            {
                var cc = child.gameObject.Copy(map).transform;
                cc.parent = copy.transform;
                copy.transform.children.Add(cc);
            }
            return copy;
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        internal Component AddComponent(Type type, bool wake)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Components.Add(c);
            if (wake && !Engine.Loading) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> result)
        {
            result.Clear();
            Collect(result, false);
        }

        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(components.OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(list, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        [NonSerialized] internal bool awoken, live, started;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> result) => gameObject.GetComponentsInChildren(result);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        /// <summary>
        /// Calls the method on every MonoBehaviour of this object and its ancestors, and does
        /// nothing where none has it; Unity's default logs an error when no object receives the
        /// message.
        /// </summary>
        public void SendMessageUpwards(string methodName)
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.GetComponents<MonoBehaviour>()) Engine.Call(c, methodName);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag in this stub. Setting it calls neither OnEnable nor OnDisable, which Unity
        /// does for an active object, and it is read only when a component wakes, so a script
        /// disabled after waking still gets Update here, where Unity would skip it.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield now, then a step each frame while the object is active.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, where Unity returns a Coroutine. Whatever the routine yields,
            // RunFrame resumes it one frame later, so a WaitForSeconds waits a single frame rather
            // than its seconds.
            if (routine.MoveNext()) Engine.Routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parent_;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parent_; internal set => parent_ = value; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 position
        {
            // Positions here just add up along the parents; Unity also applies each parent's
            // rotation and scale, so localScale has no effect on position in this stub.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this); else Engine.Roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this); else Engine.Roots.Add(gameObject);
            if (worldPositionStays) position = world;
            Engine.Changed(gameObject, was);
        }

        public void SetAsFirstSibling() => Move(0);
        public void SetAsLastSibling() => Move(-1);

        void Move(int index)
        {
            var list = parent != null ? parent.children : null;
            // On a root object this does nothing in this stub; Unity moves root objects within the
            // scene's order.
            if (list == null) return;
            list.Remove(this);
            list.Insert(index < 0 ? list.Count : index, this);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A fixed 100 by 100 rect; in Unity it follows the anchors, offsets and parent size.
        /// </summary>
        public Rect rect = new Rect(0, 0, 100, 100);
    }

    /// <summary>The engine's loop, driven by the start: frames, scenes, activation and destruction.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Roots = new List<GameObject>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        public static bool QuitRequested;
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> Routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();
        internal static string PendingScene;
        internal static bool Loading;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>True while a coroutine, a destroy or a scene load is still to run.</summary>
        public static bool Busy => Routines.Count > 0 || PendingDestroy.Count > 0 || PendingScene != null;

        public static void RunFrame()
        {
            var all = Components.ToArray();
            foreach (var c in all)
                if (c.live && !c.started) { c.started = true; Call(c, "Start"); }
            foreach (var c in all)
                if (c.live && c.started) Call(c, "Update");
            foreach (var r in Routines.ToArray())
            {
                if (r.Key == null || !r.Key.gameObject.activeInHierarchy || !Run(() => r.Value.MoveNext()))
                    Routines.Remove(r);
            }
            Keys.Clear();
            foreach (var o in PendingDestroy.ToArray()) DestroyNow(o);
            PendingDestroy.Clear();
            if (PendingScene != null) LoadScene();
        }

        static void LoadScene()
        {
            string name = PendingScene;
            PendingScene = null;
            foreach (var root in Roots.ToArray()) DestroyNow(root);
            Loading = true;
            Scenes[name]();
            Loading = false;
            foreach (var root in Roots.ToArray()) Activate(root);
        }

        internal static void Changed(GameObject go, bool wasActive)
        {
            if (Loading) return;
            if (!wasActive && go.activeInHierarchy) Activate(go);
            else if (wasActive && !go.activeInHierarchy) Deactivate(go);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Wake(c);
            foreach (var child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.live && !c.destroyed && c.gameObject.activeInHierarchy && (c as Behaviour)?.enabled != false)
            {
                c.live = true;
                Call(c, "OnEnable");
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c.live) { c.live = false; Call(c, "OnDisable"); }
            foreach (var child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is Component c && !(o is Transform))
            {
                if (c.destroyed) return;
                if (c.live) { c.live = false; Call(c, "OnDisable"); }
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Components.Remove(c);
                return;
            }
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go == null) return;
            Deactivate(go);
            Destroyed(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            Roots.Remove(go);
        }

        static void Destroyed(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                Components.Remove(c);
            }
            go.destroyed = true;
            foreach (var child in go.transform.children.ToArray()) Destroyed(child.gameObject);
        }

        /// <summary>Calls the script's message method, where it has one.</summary>
        internal static void Call(Component c, string name)
        {
            Type type = c.GetType();
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = m;
            }
            if (m != null) Run(() => m.Invoke(c, null));
        }

        /// <summary>An exception in a script is logged and the game goes on, as in the engine.</summary>
        internal static bool Run(Func<object> f)
        {
            try { return f() is bool b && b; }
            catch (Exception e)
            {
                Debug.LogError((e as TargetInvocationException)?.InnerException ?? e);
                return false;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The named scene replaces the loaded one at the end of the frame.</summary>
        public static void LoadSceneAsync(string sceneName) => Engine.PendingScene = sceneName;
    }
}
