// Stand-in for the Unity engine: only the members that the scripts, the example and the tests
// call, doing the plain thing; no rendering and no sound device. Engine plays Unity's player loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        /// <summary>
        /// Only null gives false here; in Unity a destroyed object also gives false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
        /// <summary>
        /// Searches inactive objects too, unlike Unity's FindObjectOfType, which skips them.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Component =>
            Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object {
        readonly List<Component> components = new();
        public readonly Transform transform = new();
        public bool activeSelf { get; private set; } = true;
        public AudioSource audio => GetComponent<AudioSource>();

        public GameObject(string name) {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake and Start wait for the next Engine.Frame, unlike Unity, which calls Awake
            // inside AddComponent on an active object.
            if (component is MonoBehaviour script) Engine.fresh.Add(script);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // Calls the method, private too, on each script of the object that has it.
        public void SendMessage(string methodName) {
            // A message that no script has is silently ignored here; Unity's default SendMessage
            // logs an error for a missing receiver.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>()) script.Call(methodName);
        }

        /// <summary>
        /// Only the flag changes: Engine.Frame still sends Update to inactive objects, and no
        /// OnEnable or OnDisable runs, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => gameObject.audio;
    }

    public class MonoBehaviour : Component {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
        public static void print(object message) => Debug.Log(message);
        internal void Call(string methodName) => GetType().GetMethod(methodName,
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    // Objects have no parents here, so the local position is the world position.
    public class Transform {
        public Vector3 position { get; set; }
        public Vector3 localPosition { get => position; set => position = value; }
    }

    public struct Vector2 {
        public float x, y;
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public class Camera : Component {
        public float orthographicSize = 5;
        /// <summary>
        /// Returns the first Camera of any tag, unlike Unity, which wants the MainCamera tag.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
    }

    public static class Screen {
        /// <summary>
        /// The size is fixed at 800 × 480, where Unity reports the real screen.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    // Floats kept as key=value lines in a file beside the program, so they outlive a restart.
    public static class PlayerPrefs {
        public static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, float> Load() => !File.Exists(path) ? new()
            : File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1]));

        public static float GetFloat(string key, float defaultValue) => Load().GetValueOrDefault(key, defaultValue);

        public static void SetFloat(string key, float value) {
            Dictionary<string, float> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Random {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Time {
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Application {
        public static int loadedLevel { get; private set; }
        public static event Action quitting;

        public static void LoadLevel(int index) {
            Engine.objects.Clear();
            Engine.fresh.Clear();
            Engine.invokes.Clear();
            loadedLevel = index;
            Engine.scenes[index]();
        }

        public static void Quit() {
            Console.WriteLine("Application.Quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void Break() => Console.WriteLine("Debug.Break");
    }

    public class HideInInspector : Attribute { }

    // The player loop: the scenes that the example registers, frames and Invoke in scaled time.
    public static class Engine {
        const float frameTime = 0.02f;
        public static Action[] scenes;
        public static readonly List<GameObject> objects = new();
        internal static readonly HashSet<KeyCode> keysDown = new();
        internal static readonly List<MonoBehaviour> fresh = new();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new();
        internal static double time;

        // Runs one frame, in which the given keys are pressed.
        public static void Frame(params KeyCode[] keys) {
            keysDown.UnionWith(keys);
            List<MonoBehaviour> started = new(fresh);
            fresh.Clear();
            started.ForEach(script => script.Call("Awake"));
            started.ForEach(script => script.Call("Start"));
            objects.ForEach(o => o.SendMessage("Update"));
            time += frameTime * Time.timeScale;
            foreach (var invoke in invokes.Where(i => i.due <= time + 1e-6).ToList()) {
                if (invokes.Remove(invoke)) invoke.target.Call(invoke.method);
            }
            keysDown.Clear();
        }

        public static void Run(float seconds) {
            for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) Frame();
        }
    }
}
