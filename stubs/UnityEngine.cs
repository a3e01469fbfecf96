// Stand-in for the Unity engine's core (namespace UnityEngine): objects, components, the frame loop,
// coroutines, Invoke, 2D triggers and scene loading. Not Unity: only what the game's scripts and the
// host call, behaving as ../shared/DESIGN.md says. Engine is the host's handle on it.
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
        internal bool destroyed, pendingDestroy;

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        /// <summary>
        /// Marks the root of whatever is passed as kept, so passing a child keeps its whole tree;
        /// Unity accepts only root objects and does not keep a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => Engine.Root(obj).kept = true;
        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
            {
                var c = g.GetComponent<T>();
                if (c != null) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.Objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // No OnEnable or OnDisable is sent, unlike Unity; switching on only sends Awake to
            // behaviours never woken, and switching off stops the coroutines of every object now
            // inactive.
            if (value) Engine.Wake(this);
            else Engine.StopInactiveCoroutines();
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.Behaviours.Add(b);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = Attach((Component)Activator.CreateInstance(type));
            if (activeInHierarchy) Engine.WakeOne(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default;
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// Matches the whole name only, while Unity also accepts a path with '/' to reach a child.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it sends no OnEnable or OnDisable as Unity does; it only
        /// decides which behaviours Frame calls.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke(string methodName) => Engine.Invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Engine.Send(this, methodName), methodName);
        public void StopCoroutine(string methodName) => Engine.Routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    public sealed class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            // World position is the sum of local positions up the parent chain; parent scale and
            // rotation, which Unity applies, are left out.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Looks only at direct children by exact name; Unity also takes a path with '/'.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);
        public void Translate(Vector3 translation) => localPosition += translation;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A routine yielding this gets due 0 and resumes at the next Frame's coroutine step, whereas
    /// Unity resumes it at the end of the same frame.
    /// </summary>
    public class WaitForEndOfFrame { }

    /// <summary>The host's handle on the engine: scenes, frames, objects and a reset for tests.</summary>
    public static class Engine
    {
        public const float Step = 1f / 60f;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string SceneName { get; private set; }
        public static int ScenesLoaded { get; private set; }
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> Invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        static readonly List<Object> pending = new List<Object>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static string pendingScene;
        static bool holding;
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public float due;
            public int frame;
        }

        public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);

        /// <summary>Loads the first scene at once, without OnLevelWasLoaded.</summary>
        public static void LoadFirstScene(string name) => Build(name, false);

        internal static void LoadScene(string name) => pendingScene = name;

        /// <summary>Destroys every object, kept ones too, and clears time, input and saved state.</summary>
        public static void Reset()
        {
            foreach (var g in Objects.ToArray()) Destroy(g);
            FlushDestroys();
            Invokes.Clear();
            Routines.Clear();
            touching.Clear();
            Errors.Clear();
            pendingScene = null;
            Time.time = 0;
            Time.timeScale = 1;
            Screen.width = 1080;
            Screen.height = 1920;
            Input.Set(new Vector2[0], null, null);
            Social.Active = null;
            GUI.lastLabel = null;
            PlayerPrefs.Load();
        }

        public static void Frame()
        {
            frame++;
            // Each frame advances a fixed 1/60 second times timeScale, not measured time as in
            // Unity; at timeScale 0.5, deltaTime is 1/120.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            for (bool any = true; any;)
            {
                any = false;
                foreach (var b in Live().Where(b => !b.started))
                {
                    b.started = any = true;
                    Send(b, "Start");
                }
            }
            SendAll("Update");
            foreach (var r in Routines.ToArray())
                if (Routines.Contains(r) && r.frame != frame && Time.time >= r.due) Advance(r);
            foreach (var i in Invokes.Where(i => i.at <= Time.time).ToArray())
            {
                Invokes.Remove(i);
                if (!i.owner.pendingDestroy) Send(i.owner, i.method);
            }
            // Trigger messages come after Update, coroutines and Invokes here, while Unity sends
            // them in its physics step before Update.
            Triggers();
            SendAll("LateUpdate");
            SendAll("OnGUI");
            FlushDestroys();
            if (pendingScene != null)
            {
                foreach (var g in Objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) Destroy(g);
                FlushDestroys();
                var name = pendingScene;
                pendingScene = null;
                Build(name, true);
            }
        }

        static void Build(string name, bool notify)
        {
            var scene = scenes[name];
            SceneName = name;
            ScenesLoaded++;
            holding = true;
            scene.build();
            holding = false;
            foreach (var b in Behaviours.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToArray()) WakeOne(b);
            if (notify)
                foreach (var b in Live()) Send(b, "OnLevelWasLoaded", scene.index);
        }

        static IEnumerable<MonoBehaviour> Live() =>
            Behaviours.ToArray().Where(b => b.awoken && b.enabled && !b.pendingDestroy && b.gameObject.activeInHierarchy);

        static void SendAll(string message)
        {
            foreach (var b in Live().Where(b => b.started)) Send(b, message);
        }

        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.components.ToArray()) WakeOne(c);
            for (int i = 0; i < g.transform.childCount; i++) Wake(g.transform.GetChild(i).gameObject);
        }

        internal static void WakeOne(Component c)
        {
            if (holding || !(c is MonoBehaviour b) || b.awoken || b.destroyed) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        /// <summary>Calls a message method found by name, public or private, on the class or a base class.</summary>
        internal static object Send(MonoBehaviour b, string name, params object[] args)
        {
            var key = (b.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try
            {
                return m?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        public static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Routine { owner = owner, body = body, name = name };
            Routines.Add(r);
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            r.frame = frame;
            r.due = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            if (!more) Routines.Remove(r);
        }

        internal static void StopInactiveCoroutines() => Routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);

        /// <summary>
        /// Any two enabled, overlapping colliders on different objects send OnTriggerEnter2D both
        /// ways; Unity also needs a Rigidbody2D and isTrigger, and sends OnTriggerStay2D and
        /// OnTriggerExit2D, which never happen here.
        /// </summary>
        static void Triggers()
        {
            var colliders = Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (colliders[i].gameObject == colliders[j].gameObject || !colliders[i].Overlaps(colliders[j])) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) entered.Add(pair);
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
                foreach (var s in a.GetComponents<MonoBehaviour>()) Send(s, "OnTriggerEnter2D", b);
                foreach (var s in b.GetComponents<MonoBehaviour>()) Send(s, "OnTriggerEnter2D", a);
            }
        }

        internal static GameObject Root(Object o)
        {
            var t = (o as Component)?.transform ?? ((GameObject)o).transform;
            while (t.parent != null) t = t.parent;
            return t.gameObject;
        }

        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed || o.pendingDestroy) return;
            pending.Add(o);
            foreach (var x in Hierarchy(o)) x.pendingDestroy = true;
        }

        static IEnumerable<Object> Hierarchy(Object o)
        {
            yield return o;
            if (!(o is GameObject g)) yield break;
            foreach (var c in g.components) yield return c;
            for (int i = 0; i < g.transform.childCount; i++)
                foreach (var x in Hierarchy(g.transform.GetChild(i).gameObject)) yield return x;
        }

        /// <summary>Sends OnDestroy to every object of the batch before any of them counts as destroyed.</summary>
        static void FlushDestroys()
        {
            while (pending.Count > 0)
            {
                var batch = pending.SelectMany(Hierarchy).Distinct().ToList();
                pending.Clear();
                foreach (var b in batch.OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed)) Send(b, "OnDestroy");
                foreach (var o in batch)
                {
                    o.destroyed = true;
                    if (o is GameObject g)
                    {
                        Objects.Remove(g);
                        g.transform.SetParent(null);
                    }
                    else if (o is Component c)
                    {
                        c.gameObject.components.Remove(c);
                        if (c is MonoBehaviour b)
                        {
                            Behaviours.Remove(b);
                            Invokes.RemoveAll(i => i.owner == b);
                            Routines.RemoveAll(r => r.owner == b);
                        }
                    }
                }
            }
        }

        /// <summary>Copies the whole hierarchy; references inside it, also in lists and arrays, point at the copies.</summary>
        internal static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var wasHolding = holding;
            holding = true;
            var copy = Copy(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)))
                            f.SetValue(pair.Value, MapValue(f.GetValue(pair.Key), map));
            holding = wasHolding;
            Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.activeSelf };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localScale = source.transform.localScale;
            g.transform.rotation = source.transform.rotation;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = g.AddComponent(c.GetType());
            for (int i = 0; i < source.transform.childCount; i++)
                Copy(source.transform.GetChild(i).gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(MapValue(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) result.Add(MapValue(item, map));
                return result;
            }
            // Any other reference, such as an instance of a plain serializable class, is shared
            // with the original here, whereas Unity's serializer gives the copy its own instance.
            return value;
        }
    }
}
