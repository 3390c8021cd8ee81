// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members the
// scripts in src/ call, plus the host's part (class Host) that runs frames and loads levels.
// Nothing is rendered; a level's objects are built by the host program.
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

        /// <summary>
        /// Removes the object at once and takes only a GameObject, whereas Unity also accepts
        /// components and destroys at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = (GameObject)obj;
            go.destroyed = true;
            Host.objects.Remove(go);
        }

        public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).kept = true; }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool destroyed, kept;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        internal bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Host.behaviours.Add(b);
                Host.Call(b, "Awake");
            }
            return c;
        }

        /// <summary>
        /// A method that no component declares is skipped without a word, whereas Unity by default
        /// logs an error when a message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray())
                Host.Call(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName, object value)
        {
            var routine = (IEnumerator)Host.Call(this, methodName, value);
            if (routine != null && Host.Step(routine)) Host.coroutines.Add((this, routine));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        public Transform parent;

        /// <summary>
        /// Adds the angles to the stored Euler angles, whereas Unity composes the rotation about
        /// the object's local axes.
        /// </summary>
        public void Rotate(Vector3 eulers)
        {
            var e = rotation.eulerAngles;
            rotation = Quaternion.Euler(new Vector3(e.x + eulers.x, e.y + eulers.y, e.z + eulers.z));
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the point unchanged, whereas Unity maps it from screen pixels into the world.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) { return values.TryGetValue(key, out var v) ? v : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static string persistentDataPath = ".";
        public static RuntimePlatform platform;
        public static string loadedLevelName;
        internal static string levelToLoad;

        public static void LoadLevel(string name) { levelToLoad = name; }
        public static void LoadLevelAsync(string name) { levelToLoad = name; }
        public static void Quit() { Host.quit = true; }
    }

    public static class Screen
    {
        public static int width = 1280;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static int touchCount => Host.touch == null ? 0 : 1;
        public static Touch GetTouch(int index) { return Host.touch.Value; }
        /// <summary>
        /// The button number is ignored, so any typed mouse input counts for every button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return Host.mouse; }
        public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        /// <summary>
        /// Prints each number with no fixed decimals, so zero comes out as "(0, 0, 0)"; Unity's
        /// format shows decimal places.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    /// <summary>Keeps the Euler angles, each in 0..360.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)) };
        }

        static float Wrap(float angle) { return (angle % 360 + 360) % 360; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
    }

    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    }

    public class Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct Ray2D
    {
        public Vector2 origin, direction;
        public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction; }
    }

    /// <summary>The stand-in world has no 2D colliders, so a ray hits nothing.</summary>
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
    }

    /// <summary>
    /// The host's part, not Unity API: runs frames, loads levels through BuildLevel and holds the
    /// input for the next frame.
    /// </summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        public static Action<string> BuildLevel;
        public static Touch? touch;
        public static bool mouse;
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool quit;

        public static IEnumerable<GameObject> Objects => objects.Where(o => o.activeInHierarchy);

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then builds the level.</summary>
        public static void Load(string level)
        {
            foreach (var o in objects.ToArray())
                if (!o.kept) Object.Destroy(o);
            behaviours.RemoveAll(b => b.gameObject.destroyed);
            Application.loadedLevelName = level;
            BuildLevel(level);
        }

        public static void Frame()
        {
            var live = behaviours.Where(Alive).ToList();
            foreach (var b in live)
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // FixedUpdate runs once a frame, just before Update, whereas Unity runs it on a fixed
            // time step, which can be zero or several times in one frame.
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var b in live)
                    if (Alive(b)) Call(b, message);
            // The value a coroutine yields is never read, so each step waits one frame and a timed
            // yield gives no delay as it would in Unity.
            foreach (var c in coroutines.ToArray())
                if (c.owner.gameObject.destroyed || !Step(c.routine)) coroutines.Remove(c);
            touch = null;
            mouse = false;
            keys.Clear();
            if (Application.levelToLoad != null)
            {
                string level = Application.levelToLoad;
                Application.levelToLoad = null;
                Load(level);
            }
        }

        /// <summary>One step of a coroutine; as in Unity, an exception ends it and is logged.</summary>
        internal static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
        }

        static bool Alive(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>
        /// Calls a method, public or private, passing value when it takes one. As in Unity, an
        /// exception in a script is logged and the frame goes on.
        /// </summary>
        internal static object Call(object target, string methodName, object value = null)
        {
            var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }
}
