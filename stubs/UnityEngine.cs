// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): Unity is not
// on this machine. It keeps the object tree, runs the MonoBehaviour life cycle and Invoke in frames of
// 0.02 s, loads the scenes that the host registers and holds PlayerPrefs. Only the members that src/
// and the example call; Engine is not Unity's, it is the player loop that the host drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destroys at once and only whole GameObjects: passing a component throws
        /// InvalidCastException, whereas Unity removes the component alone and delays destruction
        /// to the end of the frame.
        /// </summary>
        public static void Destroy(Object o) => ((GameObject)o).Kill();

        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).transform.root.gameObject.kept = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.All().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(transform);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value) foreach (var a in components.OfType<Animation>()) a.isPlaying = false;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object first, then its active descendants.</summary>
        public T[] GetComponentsInChildren<T>() => Engine.Tree(this).SelectMany(g => g.components).OfType<T>().ToArray();

        /// <summary>An active object by name, or by a path of names such as "Levels/2".</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            return Engine.All().FirstOrDefault(g =>
            {
                var t = g.transform;
                for (int i = parts.Length - 1; i >= 0 && parts[i] != ""; i--, t = t.parent)
                    if (t == null || t.name != parts[i]) return false;
                return true;
            });
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                var m = b.GetType().GetMethod(methodName, Engine.Flags);
                if (m == null) continue;
                received = true;
                var p = m.GetParameters();
                var args = p.Length == 0 ? null : new[] { p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture) };
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        internal void Kill()
        {
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            foreach (var t in transform.children.ToArray()) t.gameObject.Kill();
            (transform.parent == null ? Engine.roots : transform.parent.children).Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(c => c.target == this && c.method == methodName);

        internal void Call(string method) => GetType().GetMethod(method, Engine.Flags, Type.EmptyTypes)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;
        /// <summary>
        /// A world position kept per object: moving a parent does not move its children, unlike
        /// Unity, where children follow.
        /// </summary>
        public Vector3 position { get; set; }
        /// <summary>Kept as the facing direction: no roll, no parent transforms.</summary>
        public Quaternion rotation { get; set; }

        public void SetParent(Transform p)
        {
            (parent == null ? Engine.roots : parent.children).Remove(this);
            parent = p;
            (p == null ? Engine.roots : p.children).Add(this);
        }

        /// <summary>A child by name, inactive ones too.</summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
        public void Translate(Vector3 translation) => position += TransformDirection(translation);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void LookAt(Vector3 worldPosition)
        {
            if ((worldPosition - position).magnitude > 0) rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Quaternion
    {
        Vector3 facing;
        Vector3 Facing => facing.magnitude > 0 ? facing : Vector3.forward;

        public static Quaternion LookRotation(Vector3 forward) => new Quaternion { facing = forward.normalized };
        /// <summary>
        /// Blends the facing vectors in a straight line and renormalizes, unlike Unity's spherical
        /// interpolation, so the angle does not change evenly with t; opposite facings at t 0.5
        /// give a zero vector, read as forward.
        /// </summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => LookRotation(a.Facing + (b.Facing - a.Facing) * Math.Clamp(t, 0, 1));

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var f = q.Facing;
            var right = Vector3.Cross(Vector3.up, f).normalized;
            if (right.magnitude == 0) right = new Vector3(1, 0, 0);
            return right * v.x + Vector3.Cross(f, right) * v.y + f * v.z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Rect { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    /// <summary>A sphere of radius round its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true from here on, unlike Unity, where it turns false when the clip
            // ends.
            isPlaying = true;
            if (!mute) Console.WriteLine("Sound: " + name);
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; internal set; }
        /// <summary>
        /// Stays playing until its object is deactivated; Unity's Animation stops when the clip
        /// ends.
        /// </summary>
        public bool Play() => isPlaying = true;
    }

    public class Animator : Behaviour { }

    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s per frame; Unity's deltaTime varies with the real frame time.
        /// </summary>
        public static float deltaTime => Engine.Step;
        public static float time => Engine.frames * Engine.Step;
    }

    public static class Physics
    {
        /// <summary>The nearest collider on an active object that the ray meets within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var c in Engine.All().SelectMany(g => g.components).OfType<Collider>())
            {
                var o = origin - c.transform.position;
                float b = Vector3.Dot(o, d), disc = b * b - Vector3.Dot(o, o) + c.radius * c.radius;
                float t = -b - (float)Math.Sqrt(Math.Max(disc, 0));
                if (disc < 0 || t < 0 || t > maxDistance) continue;
                maxDistance = t;
                hitInfo = new RaycastHit { collider = c, point = origin + d * t };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine("Gizmo line " + from + " to " + to);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Kept in memory, and in the file that the host names with UseFile.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static string file;

        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            // Rewrites the whole file on every SetInt; Unity keeps changes in memory until Save or
            // quit.
            if (file != null) File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() => ints.Clear();

        public static void UseFile(string path)
        {
            file = path;
            if (File.Exists(path))
                foreach (var kv in File.ReadAllLines(path).Select(l => l.Split('=')))
                    ints[kv[0]] = int.Parse(kv[1], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Not Unity's: the player loop, run by the host one frame at a time.</summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<(MonoBehaviour target, string method, float due, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        internal static int frames;
        internal static string sceneToLoad;
        public static bool quit;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject)));

        /// <summary>Every active object, parents before their children.</summary>
        public static IEnumerable<GameObject> All() => roots.Where(t => t.gameObject.activeSelf).SelectMany(t => Tree(t.gameObject)).ToList();

        /// <summary>Destroys every object, kept ones too, as a new run of the program starts with none.</summary>
        public static void Reset()
        {
            foreach (var t in roots.ToArray()) t.gameObject.Kill();
            invokes.Clear();
            frames = 0;
            quit = false;
        }

        public static void Frame()
        {
            if (sceneToLoad != null)
            {
                foreach (var t in roots.ToArray()) if (!t.gameObject.kept) t.gameObject.Kill();
                var scene = sceneToLoad;
                sceneToLoad = null;
                scenes[scene]();
            }
            var live = All().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            // Awake runs at the next frame, not when the object is created or AddComponent returns
            // as in Unity, so fields set right after AddComponent are in place when Awake reads
            // them.
            foreach (var b in live) if (!b.awoken && !b.destroyed) { b.awoken = true; b.Call("Awake"); }
            foreach (var b in live) if (!b.started && !b.destroyed && b.enabled) { b.started = true; b.Call("Start"); }
            foreach (var b in live)
            {
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                // FixedUpdate runs exactly once per frame, just before Update; Unity may run it
                // zero or several times in a frame.
                b.Call("FixedUpdate");
                b.Call("Update");
            }
            frames++;
            while (true)
            {
                var due = invokes.Where(c => c.due <= Time.time + 0.001f).OrderBy(c => c.due).FirstOrDefault();
                if (due.target is null) break;
                invokes.Remove(due);
                if (due.target.destroyed) continue;
                if (due.rate > 0) invokes.Add(due with { due = due.due + due.rate });
                due.target.Call(due.method);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the next frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(l => l());
        }
    }
}
