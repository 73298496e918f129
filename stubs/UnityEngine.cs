// Stand-in for the Unity engine (UnityEngine), which cannot run here: only the members that src/
// uses, and the player loop that the example drives in the engine's place.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public bool activeSelf = true;
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }
        public GameObject gameObject => this;
        /// <summary>
        /// Here SetActive only sets the flag; Unity also calls OnEnable or OnDisable on the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position, eulerAngles;
        public Transform parent;
        public Transform root => parent == null ? this : parent.root;
        /// <summary>
        /// Adds the angles componentwise; Unity composes the rotation in local space, which matches
        /// this only in simple cases such as turns about one axis.
        /// </summary>
        public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) { PlayerLoop.invokes.Add((this, methodName, PlayerLoop.clock + time)); }
    }

    public class Collider : Component { }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component { public RigidbodyConstraints constraints; }

    public static class Physics
    {
        /// <summary>
        /// Tests each active object's position rather than its collider's shape, and returns every
        /// collider on the objects in range; Unity tests the colliders themselves.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            PlayerLoop.objects.Where(o => o.activeSelf && Vector3.Distance(o.transform.position, position) <= radius)
                .SelectMany(o => o.components.OfType<Collider>()).ToArray();
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and Launch clears them; Unity's PlayerPrefs persist between
        /// runs.
        /// </summary>
        public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public static class Application
    {
        public static int loadedLevel;
        internal static int? levelToLoad;
        public static void LoadLevel(int index) { levelToLoad = index; }
        /// <summary>
        /// OpenURL and Quit only print here; in Unity they open the link and end the player.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Application: opens " + url); }
        public static void Quit() { Console.WriteLine("Application: quits"); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed step of 0.1 scaled by timeScale, where Unity measures the real time of each
        /// frame.
        /// </summary>
        public static float deltaTime => PlayerLoop.step * timeScale;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        /// <summary>Keys that went down since the last frame; a key held on is down on its first frame only.</summary>
        public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class AudioListener { public static float volume = 1; }

    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// The engine's player loop: the loaded level's objects, and one frame at a time of Awake and
    /// Start (once), FixedUpdate, the frame's input (clicks, keys), Update on active objects, then
    /// due Invokes, then a level load.
    /// </summary>
    public static class PlayerLoop
    {
        public const float step = 0.1f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float clock;
        static readonly HashSet<Component> started = new HashSet<Component>();
        static Action<int> buildLevel;

        /// <summary>Starts a fresh run of the game: stored values and engine state as at launch, level 0.</summary>
        public static void Launch(Action<int> build)
        {
            buildLevel = build;
            PlayerPrefs.values.Clear();
            Input.down.Clear();
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Advertisements.Advertisement.isInitialized = false;
            Advertisements.Advertisement.result = Advertisements.ShowResult.Finished;
            Load(0);
        }

        public static void Frame(Action input = null)
        {
            List<MonoBehaviour> live = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            List<MonoBehaviour> fresh = live.Where(b => started.Add(b)).ToList();
            foreach (MonoBehaviour b in fresh) Send(b, "Awake");
            foreach (MonoBehaviour b in fresh) Send(b, "Start");
            foreach (MonoBehaviour b in live) Send(b, "FixedUpdate");
            input?.Invoke();
            foreach (MonoBehaviour b in live) Send(b, "Update");
            Input.down.Clear();
            clock += Time.deltaTime;
            foreach (var call in invokes.Where(i => i.due <= clock).ToList())
            {
                invokes.Remove(call);
                Send(call.behaviour, call.method);
            }
            if (Application.levelToLoad is int level) Load(level);
        }

        static void Load(int level)
        {
            objects.Clear();
            invokes.Clear();
            started.Clear();
            Application.levelToLoad = null;
            Application.loadedLevel = level;
            buildLevel(level);
        }

        /// <summary>Calls a behaviour's method by name, public or not, as the engine sends its messages; an exception is printed.</summary>
        public static void Send(Component target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }
}
