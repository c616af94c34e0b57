// Stand-in of the Unity engine (not Unity's code): objects, components, transforms and the
// lifecycle messages, run by reflection as Unity runs them. See README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.Alive;
        internal virtual bool Alive => !destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// The rotation is ignored here, unlike Unity, which gives the clone that rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = Prefab.Clone(source);
            clone.transform.localPosition = position;
            Engine.Refresh(clone);
            return original is GameObject ? clone : clone.GetComponent(original.GetType());
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Instantiate((Object)original, position, rotation);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keep = true;
        }

        /// <summary>
        /// Destroys at once and sends only OnDisable, unlike Unity, which delays destruction to the
        /// end of the frame and sends OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.DestroyTree(go);
            else if (obj is Component c && c)
            {
                Engine.SetLive(c as MonoBehaviour, false);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, asset;
        /// <summary>
        /// Always a RectTransform here, while Unity gives a plain Transform to objects outside the
        /// UI.
        /// </summary>
        public RectTransform transform { get; }
        public GameObject gameObject => this;
        public override string name { get; set; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            asset = Prefab.loadingAsset;
            transform = new RectTransform();
            transform.go = this;
            components.Add(transform);
            if (!asset) Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && !asset
            && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public static GameObject Find(string name)
            => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// A missing receiver is skipped silently here, unlike Unity, whose default RequireReceiver
        /// option logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.Message(c.GetType(), methodName, 1);
                if (m != null) m.Invoke(c, new[] { value });
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public RectTransform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        internal override bool Alive => !destroyed && go != null && !go.destroyed;
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Engine.Refresh(go); }
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Adds parent positions only and ignores parents' rotation and scale, unlike Unity's world
        /// position.
        /// </summary>
        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        /// <summary>
        /// Keeps localPosition, so the world position moves, unlike Unity's SetParent, which by
        /// default keeps the world position and adjusts localPosition.
        /// </summary>
        public void SetParent(Transform p)
        {
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            Engine.Refresh(go);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        /// <summary>Corners from the position and size, pivot at the centre: bottom-left, top-left, top-right, bottom-right.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Vector3 p = position;
            float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
            fourCornersArray[0] = new Vector3(p.x - w, p.y - h, p.z);
            fourCornersArray[1] = new Vector3(p.x - w, p.y + h, p.z);
            fourCornersArray[2] = new Vector3(p.x + w, p.y + h, p.z);
            fourCornersArray[3] = new Vector3(p.x + w, p.y - h, p.z);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        public void Invoke(string methodName, float time)
            => Engine.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> ready = () => true;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Step()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) { double due = Time.now + w.seconds; ready = () => Time.now >= due - 1e-6; }
                else if (y is AsyncOperation op) ready = () => op.isDone;
                else if (y is Coroutine other) ready = () => other.done;
                else { int frame = Engine.frame; ready = () => Engine.frame > frame; }
                return;
            }
            done = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The engine's run loop: lifecycle, frames, invokes and coroutines. Driven by <see cref="EngineHost"/>.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static int frame, hold;
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Message(Type type, string name, int args)
        {
            if (messages.TryGetValue((type, name, args), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return messages[(type, name, args)] = m;
        }

        internal static void Send(MonoBehaviour b, string name, params object[] args)
            => Message(b.GetType(), name, args.Length)?.Invoke(b, args);

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        /// <summary>Brings every script under root in line with its object's state: Awake, OnEnable, OnDisable.</summary>
        internal static void Refresh(GameObject root)
        {
            if (hold > 0 || root.asset) return;
            foreach (GameObject g in Tree(root))
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!b) continue;
                    bool on = g.activeInHierarchy;
                    if (on && !b.awoken) { b.awoken = true; Send(b, "Awake"); on = g.activeInHierarchy; }
                    SetLive(b, on && b.enabled);
                    if (!on) coroutines.RemoveAll(c => c.owner == b);
                }
        }

        internal static void SetLive(MonoBehaviour b, bool on)
        {
            if (b == null || b.live == on) return;
            b.live = on;
            Send(b, on ? "OnEnable" : "OnDisable");
        }

        internal static void RefreshAll()
        {
            foreach (GameObject g in objects.Where(o => o.transform.parent == null).ToList()) Refresh(g);
        }

        internal static void DestroyTree(GameObject root)
        {
            foreach (GameObject g in Tree(root).ToList())
            {
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) SetLive(b, false);
                g.destroyed = true;
                objects.Remove(g);
            }
            root.transform.parentT?.children.Remove(root.transform);
        }

        static IEnumerable<MonoBehaviour> Live()
            => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()).Where(b => b && b.live);

        internal static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = Time.unscaledDeltaTime = dt;
            Time.now += dt;
            foreach (AsyncOperation op in operations.ToList()) op.Tick();
            operations.RemoveAll(o => o.isDone);
            SdkActivity.Deliver();
            foreach (MonoBehaviour b in Live().ToList())
                if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Live().ToList())
                if (b.live) Send(b, "Update");
            foreach (var inv in invokes.Where(i => i.due <= Time.now + 1e-6).ToList())
            {
                invokes.Remove(inv);
                if (inv.target) Send(inv.target, inv.method);
            }
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.ready()) co.Step();
            coroutines.RemoveAll(c => c.done || !c.owner);
        }

        internal static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear(); invokes.Clear(); coroutines.Clear(); operations.Clear();
            frame = 0; hold = 0; Time.now = 0;
        }
    }
}
