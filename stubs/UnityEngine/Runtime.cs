// Stand-in for the rest of the Unity engine that the scripts call: time, PlayerPrefs, input, log,
// application and scenes, audio, physics, camera, meshes, social, the Android bridge and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime = Engine.FrameTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>Int, float and string keys; kept in a file when the host names one.</summary>
    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints { get; set; } = new(); public Dictionary<string, float> floats { get; set; } = new(); public Dictionary<string, string> strings { get; set; } = new(); }
        static Store store = new Store();
        static string path;

        public static void Load(string file)
        {
            path = file;
            store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
        }

        public static void Save() { if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(store)); }
        public static bool HasKey(string key) => store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
        public static void DeleteKey(string key) { store.ints.Remove(key); store.floats.Remove(key); store.strings.Remove(key); }
        public static void DeleteAll() => store = new Store();
        public static int GetInt(string key, int defaultValue = 0) => store.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => store.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => store.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { DeleteKey(key); store.ints[key] = value; }
        public static void SetFloat(string key, float value) { DeleteKey(key); store.floats[key] = value; }
        public static void SetString(string key, string value) { DeleteKey(key); store.strings[key] = value; }
    }

    /// <summary>Fed by the host: mouse buttons, named buttons and axes.</summary>
    public static class Input
    {
        static bool[] held = new bool[3], was = new bool[3], down = new bool[3], up = new bool[3];
        static Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }

        public static void SetMouseButton(int button, bool pressed) => held[button] = pressed;
        public static void SetButton(string name, bool pressed) => buttons[name] = pressed;
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        /// <summary>
        /// An unknown button name gives false here and an unknown axis gives 0, unlike Unity, which
        /// throws an ArgumentException for an input that is not set up.
        /// </summary>
        public static bool GetButton(string name) => buttons.TryGetValue(name, out var b) && b;
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;

        internal static void BeginFrame()
        {
            for (int i = 0; i < 3; i++) { down[i] = held[i] && !was[i]; up[i] = !held[i] && was[i]; }
        }
        internal static void EndFrame() => Array.Copy(held, was, 3);
        internal static void Reset()
        {
            held = new bool[3]; was = new bool[3]; down = new bool[3]; up = new bool[3];
            buttons.Clear(); axes.Clear(); mousePosition = Vector3.zero;
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLoad = name;
        /// <summary>
        /// Only writes the URL to the console, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>
        /// Only sets the flag: no sound plays, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
    }
    public static class AudioListener { public static float volume = 1; }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        /// <summary>
        /// The velocity changes at once, scaled by the fixed frame time, unlike Unity, which
        /// applies added forces at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Engine.FrameTime;
            velocity += mode switch
            {
                ForceMode.Force => force * (dt / mass),
                ForceMode.Acceleration => force * dt,
                ForceMode.Impulse => force / mass,
                _ => force
            };
        }
    }

    /// <summary>A box of its size around its object.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        internal bool Overlaps(Collider o)
        {
            Vector3 d = transform.position - o.transform.position, reach = (size + o.size) / 2;
            return Math.Abs(d.x) <= reach.x && Math.Abs(d.y) <= reach.y && Math.Abs(d.z) <= reach.z;
        }
    }
    public class WheelCollider : Collider { public bool isGrounded; }
    public class CharacterController : Collider { }
    public class ParticleSystem : Component { }

    /// <summary>Maps world to screen by the camera's own axes, 10 pixels a unit, centred on an 800 x 480 screen.</summary>
    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 10, Width = 800, Height = 480;
        public static Camera main => Engine.Components().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.enabled && c.gameObject.activeInHierarchy);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            return new Vector3(l.x * PixelsPerUnit + Width / 2, l.y * PixelsPerUnit + Height / 2, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            transform.TransformPoint(new Vector3((s.x - Width / 2) / PixelsPerUnit, (s.y - Height / 2) / PixelsPerUnit, s.z));
    }

    /// <summary>
    /// Any name gives a new shader in this stub, unlike Unity, which returns null for a shader it
    /// cannot find.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
    public class Texture2D : Object { public Texture2D(int width, int height) { } }

    public class Material : Object
    {
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material(Shader shader) { }
        public Material(Material source) { name = source.name; offsets = new Dictionary<string, Vector2>(source.offsets); }
        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial { get => sharedMaterials.FirstOrDefault(); set => sharedMaterials = new[] { value }; }
        /// <summary>This renderer's own copy of its first material.</summary>
        public Material material
        {
            get => own ??= sharedMaterial == null ? null : (sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" });
            set { own = value; sharedMaterial = value; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public void CombineMeshes(CombineInstance[] combine) =>
            vertices = combine.SelectMany(c => c.mesh.vertices.Select(v => c.transform.MultiplyPoint3x4(v))).ToArray();
    }
    public struct CombineInstance { public Mesh mesh; public Matrix4x4 transform; }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get => sharedMesh ??= new Mesh(); set => sharedMesh = value; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
    }

    /// <summary>A local player who can sign in; scores and achievements are reported to the log.</summary>
    public static class Social
    {
        public static SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();
        public static void ReportScore(long score, string board, Action<bool> callback) => Report($"score {score} to {board}", callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Report($"achievement {achievementID} at {progress}", callback);
        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboards shown");
        public static void ShowAchievementsUI() => Debug.Log("Social: achievements shown");

        static void Report(string what, Action<bool> callback)
        {
            Debug.Log("Social: " + (localUser.authenticated ? "reported " : "not signed in, dropped ") + what);
            callback?.Invoke(localUser.authenticated);
        }
    }

    /// <summary>The device's Java side: it records the calls and prints the activity it would start.</summary>
    public class AndroidJavaObject
    {
        protected string className;
        List<string> calls = new List<string>();
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        /// <summary>
        /// The call is only recorded, and the object itself is returned cast to T, so any T other
        /// than this type or one of its bases throws InvalidCastException; Unity calls the Java
        /// method and returns its result.
        /// </summary>
        public T Call<T>(string method, params object[] args)
        {
            calls.Add(method + "(" + string.Join(", ", args) + ")");
            return (T)(object)this;
        }
        public void Call(string method, params object[] args) =>
            Debug.Log($"Android: {className}.{method} " + string.Join(" ", args.Select(a => a is AndroidJavaObject j ? j.className + " " + string.Join(" ", j.calls) : a)));
        public T GetStatic<T>(string field) => (T)(typeof(T) == typeof(string) ? (object)(className + "." + field) : new AndroidJavaObject(field));
    }
    public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class HelpURLAttribute : Attribute { public HelpURLAttribute(string url) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public Type type; public RequireComponent(Type type) { this.type = type; } }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated;
        public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
        public void SignOut() => authenticated = false;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene { public string name; public int buildIndex; }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        internal static AsyncOperation pending;
        internal static void ClearListeners() => sceneLoaded = null;

        /// <summary>Progress grows to 0.9 in 0.6 s and holds there while activation is off.</summary>
        public static AsyncOperation LoadSceneAsync(string name) => pending = new AsyncOperation { scene = name };

        internal static void Progress()
        {
            var op = pending;
            if (op == null) return;
            if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + Engine.FrameTime * 1.5f + 1e-4f); return; }
            if (!op.allowSceneActivation) return;
            pending = null;
            LoadScene(op.scene);
            op.progress = 1;
            op.isDone = true;
        }

        /// <summary>Destroys what isn't kept, builds the scene, wakes it and raises sceneLoaded.</summary>
        public static void LoadScene(string name)
        {
            // The old scene is torn down and the new one built at once, inside this call, unlike
            // Unity, where LoadScene takes effect in the next frame.
            var (index, build) = Engine.scenes[name];
            foreach (var go in Engine.objects.Where(g => g.transform.parent == null && !g.persistent).ToList()) Engine.DestroyNow(go);
            int first = Engine.objects.Count;
            Engine.building = true;
            try { build(); } finally { Engine.building = false; }
            Debug.Log("Scene loaded: " + name);
            foreach (var go in Engine.objects.Skip(first).ToList())
                foreach (var b in go.components.OfType<Behaviour>().ToList()) Engine.Wake(b);
            sceneLoaded?.Invoke(new Scene { name = name, buildIndex = index }, LoadSceneMode.Single);
            Engine.Flush();
        }
    }
}
