// Stand-in for the Unity engine, which can't run here: only the members that src/ calls, plus
// Engine, the frame loop that the example program drives. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspectorAttribute : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, an object of an unloaded scene compares equal to null.
        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : !Alive(a) && !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
    }

    public class GameObject : Object
    {
        bool active = true;
        public string tag = "Untagged";
        public readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        /// <summary>
        /// Unity's constructor takes component types. This stub's constructor takes a parent
        /// instead and gives every object a RectTransform rather than a plain Transform.
        /// </summary>
        public GameObject(string name, Transform parent = null)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            transform.SetParent(parent);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Engine.Frame, whereas Unity calls it at once on an active
            // object.
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>(transform).ToArray();

        static IEnumerable<T> GetComponents<T>(Transform t) =>
            t.gameObject.components.OfType<T>().Concat(t.children.SelectMany(GetComponents<T>));

        /// <summary>Calls the named method, private ones included, on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // If no component has the method, nothing happens here, whereas Unity by default
                // logs a no-receiver error.
                if (m != null) Engine.Call(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }));
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine up to its first yield at once; the engine resumes it each frame.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation;

        public Transform parent { get; private set; }
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position, as the engine does.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity, so the world position is only
            // the sum of local offsets.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation.eulerAngles = value;
        }

        /// <summary>
        /// Adds to the Euler angles instead of composing a local-space rotation as Unity does. The
        /// results agree only for simple cases, such as turns about y alone.
        /// </summary>
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class RectTransform : Transform { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    /// <summary>Held as its Euler angles: nothing here composes rotations.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public static class Mathf
    {
        public static float Clamp01(float t) => t < 0 ? 0 : t > 1 ? 1 : t;
        public static int Min(int a, int b) => Math.Min(a, b);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360 + 540) % 360 - 180;
            return a + delta * Clamp01(t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    /// <summary>Kept in memory: every run of the program is a fresh install.</summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static string GetString(string key, string defaultValue = "") => saved.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => saved[key] = value;
        public static void Save() { }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public const float frame = 0.02f;
        public static double time;
        /// <summary>
        /// Every frame lasts exactly 0.02 seconds before scaling, unlike Unity's measured frame
        /// time.
        /// </summary>
        public static float deltaTime => frame * timeScale;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Tab, Escape }

    public static class Input
    {
        internal static KeyCode? down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            // Unity's Quit prints nothing and is ignored in the editor.
            Environment.Exit(0);
        }

        /// <summary>
        /// Only prints the link; Unity opens it in a browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("Log: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
        public static int GetQualityLevel() => level;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing ever stops playback here, so isPlaying stays true, unlike Unity, where it turns
        /// false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public float stateLength = 1;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public class AnimationState
    {
        public float speed = 1, time, length = 1;
    }

    public class Animation : Behaviour
    {
        public readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        public AnimationState this[string clipName] => clips[clipName];
        public void Play() { }
    }

    public class Texture : Object { }
    public class Sprite : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Canvas : Behaviour { }
    public class Collider : Component { }

    /// <summary>The engine's part: the scene's objects and the frame loop.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static string sceneToLoad;
        static int frameCount;

        public static void Press(KeyCode key) => Input.down = key;

        /// <summary>One fixed frame: Awake, Start, FixedUpdate, Update, then the coroutines.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            foreach (var b in behaviours.ToArray().Where(b => !b.awoken && Live(b)))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var b in behaviours.ToArray().Where(b => b.awoken && !b.started && Live(b)))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours.ToArray().Where(b => b.started && Live(b))) Send(b, "FixedUpdate");
            foreach (var b in behaviours.ToArray().Where(b => b.started && Live(b))) Send(b, "Update");
            foreach (var r in routines.ToArray().Where(r => r.frame < frameCount && r.resumeAt <= Time.time + 1e-6))
            {
                routines.Remove(r);
                // Only a destroyed owner drops its routine here. Unity also stops coroutines when
                // their object is deactivated.
                if (r.owner) Resume(r);
            }
            Input.down = null;
            UI.InputField.ApplyFocus();
            if (sceneToLoad != null) LoadScene();
        }

        static bool Live(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        static void Send(MonoBehaviour b, string method)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            Call(() =>
            {
                if (m.Invoke(b, null) is IEnumerator routine) b.StartCoroutine(routine);
            });
        }

        internal static void Resume(Routine r)
        {
            Call(() =>
            {
                if (!r.body.MoveNext()) return;
                // WaitForSeconds waits in scaled time; anything else resumes next frame.
                r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : double.MinValue;
                r.frame = frameCount;
                routines.Add(r);
            });
        }

        /// <summary>As in the engine, a script's exception is logged and the frame goes on.</summary>
        public static void Call(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Console.WriteLine($"Exception: {e.GetType().Name}: {e.Message}");
            }
        }

        static void LoadScene()
        {
            string scene = sceneToLoad;
            sceneToLoad = null;
            foreach (var o in objects)
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            Console.WriteLine("Scene: " + scene);
            SceneManagement.SceneManager.build(scene);
        }
    }
}

namespace UnityEngine.Audio { }
