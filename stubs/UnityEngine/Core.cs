// Stand-in for the Unity engine's object model: objects, GameObjects, components, MonoBehaviour
// messages, Invoke, coroutines and the frame loop. Plain and small; it is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Marks the root persistent even when obj is a child; Unity applies DontDestroyOnLoad
            // only to root objects and warns otherwise.
            go.transform.root.gameObject.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Components().OfType<T>().FirstOrDefault(c => (c as Component).gameObject.activeInHierarchy);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Engine.Clone((original as GameObject) ?? (original as Component).gameObject, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activate(copy);
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool self = true, persistent;
        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted; Unity throws when a tag not defined in the project is set.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            var before = Engine.States(this);
            self = value;
            Engine.Apply(before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy && c is Behaviour b) Engine.Wake(b);
            return c;
        }

        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => !(c as Object).destroyed);
        public T[] GetComponents<T>() => components.OfType<T>().Where(c => !(c as Object).destroyed).ToArray();
        public T[] GetComponentsInChildren<T>() =>
            Engine.Subtree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

        public void SendMessage(string method, object value = null)
        {
            // Sends even when the object is inactive and stays silent when no component has the
            // method; Unity skips inactive objects and by default logs an error for a message with
            // no receiver.
            foreach (var c in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(c, method, value == null ? new object[0] : new[] { value });
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// A tag no object bears gives null here; Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type t) => gameObject.GetComponent(t);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string method, object value = null) => gameObject.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, on, started;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy && !Engine.building) { if (value) Engine.Wake(this); else Engine.Sleep(this); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Invocation(this, method, Time.time + time, -1));
        public void InvokeRepeating(string method, float time, float repeat) => Engine.invokes.Add(new Engine.Invocation(this, method, Time.time + time, repeat));
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == this);
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.target == this && i.method == method);

        public void StopCoroutine(string method) => Engine.coroutines.Where(c => c.owner == this && c.method == method).ToList().ForEach(c => c.done = true);
        public Coroutine StartCoroutine(string method)
        {
            var co = StartCoroutine((IEnumerator)Engine.Call(this, method, new object[0]));
            if (co != null) co.method = method;
            return co;
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy) { Debug.Log("Coroutine couldn't be started: " + name + " is inactive"); return null; }
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Resume(co);
            return co;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal float wakeAt;
        internal int wakeFrame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// FindObjectsOfTypeAll searches components only, so asking for GameObject gives an empty
    /// array, and no assets or prefabs come back as they do in Unity.
    /// </summary>
    public class Resources
    {
        /// <summary>Every live object of the type, inactive ones too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() => Engine.Components().OfType<T>().ToArray();
    }

    /// <summary>
    /// The host's entry: registers scenes, runs frames and taps buttons. Engine state is static.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal record Invocation(MonoBehaviour target, string method, float at, float repeat);
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static HashSet<(Collider trigger, Collider other)> touching = new HashSet<(Collider, Collider)>();
        internal static Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        internal static bool building;
        static int frame;
        internal static string pendingLoad;
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void AddScene(int buildIndex, string name, Action build) => scenes[name] = (buildIndex, build);

        /// <summary>Empties the world, PlayerPrefs and time, keeping the registered scenes.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); touching.Clear();
            pendingLoad = null; SceneManager.pending = null; SceneManager.ClearListeners();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = FrameTime;
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Random.InitState(1);
            AudioListener.volume = 1;
            EventSystems.EventSystem.current.currentSelectedGameObject = null;
            Social.localUser = new SocialPlatforms.LocalUser();
            Purchasing.UnityPurchasing.paid = false;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Step();
        }

        /// <summary>Selects the button's object, then runs its onClick, as a player's tap does.</summary>
        public static bool Tap(GameObject go)
        {
            var b = go ? go.GetComponent<UI.Button>() : null;
            if (!b || !go.activeInHierarchy || !b.interactable || !b.enabled) return false;
            EventSystems.EventSystem.current.currentSelectedGameObject = go;
            b.onClick.Invoke();
            return true;
        }

        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            frame++;
            Input.BeginFrame();
            foreach (var b in Live().Where(b => b.on && !b.started).ToList())
                if (b.on && !b.started) { b.started = true; Call(b, "Start", new object[0]); }
            foreach (var i in invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(i);
                if (!i.target) continue;
                if (i.repeat >= 0) invokes.Add(i with { at = i.at + Math.Max(i.repeat, FrameTime) });
                Call(i.target, i.method, new object[0]);
            }
            // One FixedUpdate per frame while time runs; Unity runs it per 0.02 s of scaled time,
            // so below timeScale 1 it would skip some frames.
            if (Time.timeScale > 0) foreach (var b in Live().ToList()) if (b.on && b.started) Call(b, "FixedUpdate", new object[0]);
            Simulate();
            foreach (var b in Live().ToList()) if (b.on && b.started) Call(b, "Update", new object[0]);
            foreach (var co in coroutines.ToList())
                if (!co.done && co.wakeFrame <= frame && co.wakeAt <= Time.time + 1e-4f) Resume(co);
            coroutines.RemoveAll(c => c.done);
            foreach (var b in Live().ToList()) if (b.on && b.started) Call(b, "LateUpdate", new object[0]);
            Input.EndFrame();
            SceneManager.Progress();
            if (pendingLoad != null) { string s = pendingLoad; pendingLoad = null; SceneManager.LoadScene(s); }
            Flush();
        }

        /// <summary>Moves each body by its velocity, then tells each trigger of the bodies' colliders that enter, stay in or leave it.</summary>
        static void Simulate()
        {
            var bodies = Components().OfType<Rigidbody>().Where(r => r.gameObject.activeInHierarchy).ToList();
            // Only velocity moves a body; the gravity and collisions that Unity's physics applies
            // are absent.
            foreach (var r in bodies) r.transform.position += r.velocity * Time.deltaTime;
            var now = new HashSet<(Collider trigger, Collider other)>(
                from t in Components().OfType<Collider>() where t.isTrigger && t.gameObject.activeInHierarchy
                from m in bodies.SelectMany(r => r.GetComponents<Collider>()) where m != t && t.Overlaps(m) select (t, m));
            foreach (var (t, m) in touching.Where(p => !now.Contains(p) && p.trigger).ToList()) t.SendMessage("OnTriggerExit", m);
            // Only the trigger's object gets the message; Unity also sends it to the other
            // collider's object.
            foreach (var (t, m) in now) t.SendMessage(touching.Contains((t, m)) ? "OnTriggerStay" : "OnTriggerEnter", m);
            touching = now;
        }

        internal static void Resume(Coroutine co)
        {
            if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            try { if (!co.routine.MoveNext()) { co.done = true; return; } }
            catch (Exception e) { Debug.LogError(e); co.done = true; return; }
            co.wakeFrame = frame + 1;
            co.wakeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        static IEnumerable<Behaviour> Live() => Components().OfType<MonoBehaviour>();
        internal static IEnumerable<Component> Components() => objects.ToList().SelectMany(g => g.components.ToList()).Where(c => !c.destroyed);

        internal static object Call(object target, string name, object[] args)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            try { return m?.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.gameObject.activeInHierarchy || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", new object[0]); }
            if (b.enabled && !b.on && b.gameObject.activeInHierarchy) { b.on = true; Call(b, "OnEnable", new object[0]); }
        }

        internal static void Sleep(Behaviour b)
        {
            if (!b.on) return;
            b.on = false;
            Call(b, "OnDisable", new object[0]);
            // Disabling a component here also ends its coroutines; in Unity only deactivating the
            // object or destroying the component stops them.
            coroutines.Where(c => c.owner == b).ToList().ForEach(c => c.done = true);
        }

        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }

        internal static List<(GameObject, bool)> States(GameObject root) => Subtree(root).Select(g => (g, g.activeInHierarchy)).ToList();

        /// <summary>Sends Awake/OnEnable or OnDisable to every object whose activeInHierarchy changed.</summary>
        internal static void Apply(List<(GameObject go, bool was)> before)
        {
            if (building) return;
            foreach (var (go, was) in before)
            {
                if (go.destroyed || was == go.activeInHierarchy) continue;
                foreach (var b in go.components.OfType<Behaviour>().ToList())
                    if (go.activeInHierarchy) Wake(b); else Sleep(b);
            }
        }

        internal static void Activate(GameObject go) => Apply(Subtree(go).Select(g => (g, false)).ToList());

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            bool wasBuilding = building;
            building = true;
            var copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag, self = original.self };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var n = copy.AddComponent(c.GetType());
                // Every field, private and non-serialized ones too, is copied as is; Unity's
                // Instantiate copies only serialized fields and points references into the copied
                // hierarchy at their copies.
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(Object) && f.DeclaringType != typeof(Behaviour))
                        f.SetValue(n, f.GetValue(c));
            }
            foreach (var child in original.transform.children.ToList()) Clone(child.gameObject, copy.transform);
            building = wasBuilding;
            return copy;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add((obj, Time.time + t));
        }

        internal static void Flush()
        {
            foreach (var d in doomed.Where(d => d.at <= Time.time + 1e-4f).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b) Sleep(b);
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy", new object[0]);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (obj as GameObject) ?? (obj as Component).gameObject;
            var all = Subtree(go);
            foreach (var g in all) foreach (var b in g.components.OfType<Behaviour>().ToList()) Sleep(b);
            foreach (var g in all)
            {
                foreach (var m in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) Call(m, "OnDestroy", new object[0]);
                g.destroyed = true;
                g.components.ForEach(x => x.destroyed = true);
                objects.Remove(g);
            }
            go.transform.parent?.children.Remove(go.transform);
            invokes.RemoveAll(i => !i.target);
        }
    }
}
