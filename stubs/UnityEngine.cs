// Stand-in for the Unity engine (UnityEngine): only the types and members that the game's scripts and
// the example call, and Host, the loop that Unity runs one frame at a time. Nothing is drawn; a
// collider is a box at its object's position sized by its localScale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 back => new Vector3(0, 0, -1);
        public float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>Only the Euler angles that it stands for.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Host.destroyed.Add(obj);

        /// <summary>
        /// Only the flagged object survives a load in this stub, and its children are removed
        /// unless they are flagged too; Unity keeps a kept root's whole hierarchy.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>A copy of the object with copies of its components, at the root.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Children are not copied, the copy is active even when the original is not, and
            // MemberwiseClone carries over the awake and started flags. Unity copies the whole
            // hierarchy and its active state and runs Awake on the new behaviours.
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.localScale = original.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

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
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        /// <summary>
        /// This includes inactive children and their components, unlike Unity, whose overload
        /// without includeInactive skips inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();

        /// <summary>Active objects only, as in Unity.</summary>
        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public bool enabled = true;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;
    }

    /// <summary>World position is the parent's plus the local one; angles are kept in [0, 360).</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localAngles;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting it keeps the world position and angles.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, e = eulerAngles;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                eulerAngles = e;
            }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, so the world position is the plain sum
            // of local positions; Unity rotates and scales the local offset by the parent.
            get => (parentTransform?.position ?? Vector3.zero) + localPosition;
            set => localPosition = value - (parentTransform?.position ?? Vector3.zero);
        }

        public Vector3 localEulerAngles
        {
            get => localAngles;
            set => localAngles = Wrap(value);
        }

        public Vector3 eulerAngles
        {
            get => Wrap((parentTransform?.eulerAngles ?? Vector3.zero) + localAngles);
            set => localEulerAngles = value - (parentTransform?.eulerAngles ?? Vector3.zero);
        }

        private static Vector3 Wrap(Vector3 v) => new Vector3((v.x % 360 + 360) % 360, (v.y % 360 + 360) % 360, (v.z % 360 + 360) % 360);

        public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }

        /// <summary>Moves in the object's own axes, turned about y.</summary>
        public void Translate(Vector3 v)
        {
            double a = eulerAngles.y * Math.PI / 180;
            position += new Vector3((float)(v.x * Math.Cos(a) + v.z * Math.Sin(a)), v.y, (float)(v.z * Math.Cos(a) - v.x * Math.Sin(a)));
        }

        public void Rotate(Vector3 angles) => localEulerAngles += angles;

        /// <summary>A child of that name, active or not.</summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Collider : Component
    {
        internal float Edge(int axis, int side) => transform.position[axis] + side * transform.localScale[axis] / 2;
        internal bool Overlaps(Collider other) => Enumerable.Range(0, 3).All(a => Edge(a, -1) < other.Edge(a, 1) && other.Edge(a, -1) < Edge(a, 1));
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { name = $"{width}x{height} {format}"; }
    }

    public enum TextureFormat { ARGB32 }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component { public Material material; }
    public class SkinnedMeshRenderer : Renderer { }
    public class TextMesh : Component { public string text; }
    public class AudioClip : Object { }

    /// <summary>Plays nothing.</summary>
    public class AudioSource : Component
    {
        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }

    /// <summary>A screen point is an x, y offset from the camera, which looks along +z.</summary>
    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        public Ray ScreenPointToRay(Vector3 point) => new Ray { origin = transform.position + new Vector3(point.x, point.y, 0) };
    }

    public struct Ray { public Vector3 origin; }
    public struct RaycastHit { public Collider collider; }

    public static class Physics
    {
        /// <summary>The nearest collider in front of the ray's origin that the ray passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit
            {
                collider = Host.Colliders()
                    .Where(c => c.Edge(0, -1) <= ray.origin.x && ray.origin.x <= c.Edge(0, 1) && c.Edge(1, -1) <= ray.origin.y && ray.origin.y <= c.Edge(1, 1) && c.Edge(2, -1) >= ray.origin.z)
                    .OrderBy(c => c.Edge(2, -1)).FirstOrDefault()
            };
            return hit.collider != null;
        }
    }

    public enum KeyCode { None, Escape }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    /// <summary>Set by the host before a frame; the presses last that frame.</summary>
    public static class Input
    {
        public static bool mouseDown, mouseUp;
        public static KeyCode keyDown;
        public static Vector3 mousePosition;
        public static DeviceOrientation deviceOrientation;
        /// <summary>
        /// The button number is ignored, so every button reads one shared flag, while Unity tells
        /// buttons 0, 1 and 2 apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => mouseDown;
        public static bool GetMouseButtonUp(int button) => mouseUp;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>Kept in a file in the working directory that Save writes and the first read loads.</summary>
    public static class PlayerPrefs
    {
        private const string FILE = "PlayerPrefs.txt";
        private static Dictionary<string, int> prefs;

        private static Dictionary<string, int> Prefs => prefs ??= File.Exists(FILE)
            ? File.ReadAllLines(FILE).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void Save() => File.WriteAllLines(FILE, Prefs.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => prefs = new Dictionary<string, int>();
    }

    public static class Application
    {
        /// <summary>Set by the host; not Android unless it says so.</summary>
        public static RuntimePlatform platform;
        public static int loadedLevel;
        /// <summary>
        /// The level number is ignored and loadedLevel is not updated; the host's single loader
        /// runs again at the end of the frame, whereas Unity loads the scene with that index.
        /// </summary>
        public static void LoadLevel(int level) => Host.loadPending = true;
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
        public static void Quit() => Host.quit = true;
    }

    /// <summary>
    /// Does what Unity does between frames: Awake, then Start, for behaviours of active objects, then
    /// Update, then triggers, then the frame's Destroys and a pending LoadLevel, which keeps only
    /// the objects given to DontDestroyOnLoad and builds the scene again with the host's loader.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static Action loader;
        internal static bool loadPending;
        public static bool quit;

        public static void Load(Action sceneLoader)
        {
            Remove(o => true);
            touching.Clear();
            quit = false;
            loader = sceneLoader;
            loader();
        }

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.awake && b.gameObject.activeInHierarchy))
            {
                b.awake = true;
                Send(b, "Awake");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                Send(b, "Update");
            }
            Input.mouseDown = Input.mouseUp = false;
            Input.keyDown = KeyCode.None;

            List<Collider> colliders = Colliders().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
            // Here any two overlapping enabled colliders raise trigger messages. Unity sends them
            // only when one collider is a trigger and a Rigidbody is involved.
            foreach ((Collider a, Collider b) in now.Except(touching)) Trigger("OnTriggerEnter", a, b);
            foreach ((Collider a, Collider b) in touching.Except(now).Where(p => colliders.Contains(p.Item1) && colliders.Contains(p.Item2)))
                Trigger("OnTriggerExit", a, b);
            touching = now;

            Remove(destroyed.Contains);
            destroyed.Clear();
            if (loadPending)
            {
                loadPending = false;
                Remove(o => !o.kept);
                touching.Clear();
                loader();
            }
        }

        /// <summary>Removes the objects that match, calling OnDestroy on their awake behaviours.</summary>
        private static void Remove(Predicate<GameObject> match)
        {
            foreach (MonoBehaviour m in objects.FindAll(match).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.awake))
                Send(m, "OnDestroy");
            objects.RemoveAll(match);
        }

        internal static IEnumerable<Collider> Colliders() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled);

        private static void Trigger(string message, Collider a, Collider b)
        {
            foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().Where(m => m.started)) Send(m, message, b);
            foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().Where(m => m.started)) Send(m, message, a);
        }

        /// <summary>Calls a message method by name, private or not, as Unity does.</summary>
        private static void Send(MonoBehaviour target, string message, params object[] args) =>
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>Stands in for the Android device: each call prints its method and arguments.</summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string label;

        public AndroidJavaObject(string label) { this.label = label; }

        public T Call<T>(string method, params object[] args) => Print<T>(method, args);

        protected T Print<T>(string method, object[] args)
        {
            Console.WriteLine($"Android: {label}.{method}({string.Join(", ", args)})");
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(label + "." + method) : default;
        }

        public void Dispose() => Console.WriteLine($"Android: {label}.Dispose()");

        public override string ToString() => label;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T CallStatic<T>(string method, params object[] args) => Print<T>(method, args);
        public T GetStatic<T>(string field) => Print<T>(field, new object[0]);
    }
}
