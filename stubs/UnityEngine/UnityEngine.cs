// A plain stand-in for the Unity engine, which cannot run here: only the members that the game's
// scripts call, and the engine's own part that a host (the example, the tests) drives: Engine.Frame
// steps one frame, Input takes the keys and axes, GameObject.SendMessage delivers trigger messages
// and button clicks. No renderer, physics or scene files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed or unloaded object counts as false.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();

        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                Engine.objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keptOnLoad = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        // Calls the method on every script of this object, private ones too, with the value as its
        // argument when it takes one. Unless some script has the method, it throws.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                var method = script.GetType().GetMethods(Engine.anyInstance)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                if (method == null) continue;
                received = true;
                Engine.Call(script, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received) throw new MissingMethodException($"{name} has no receiver for {methodName}");
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.activeSelf && g.CompareTag(tag)).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component { }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) => this.text = text;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => FormattableString.Invariant($"({x}, {y})");
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Min(float a, float b) => Math.Min(a, b);
    }

    public enum KeyCode { Return, Mouse0 }

    public static class Input
    {
        private static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // The host's part: a key goes down in the next frame; an axis stays held at its value.
        public static void PressKey(KeyCode key) => next.Add(key);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        internal static void NextFrame() { down = next; next = new HashSet<KeyCode>(); }
        internal static void Reset() { down.Clear(); next.Clear(); axes.Clear(); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        public static string persistentDataPath { get; set; } = Environment.CurrentDirectory;

        public static void Quit() => quitting?.Invoke();
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    // The engine's own loop, which the host drives in Unity's place.
    public static class Engine
    {
        internal const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // The loaded objects, active or not, in the order they were made.
        public static readonly List<GameObject> objects = new List<GameObject>();

        // One frame of the given length, with the keys pressed since the last: first Awake on every script that is new, then Start on
        // those of them that are enabled, then Update on the enabled scripts of active objects.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Input.NextFrame();
            foreach (var s in Active<MonoBehaviour>().Where(s => !s.awoken)) { s.awoken = true; Call(s, "Awake"); }
            foreach (var s in Active<MonoBehaviour>().Where(s => !s.started)) { if (Live(s)) { s.started = true; Call(s, "Start"); } }
            foreach (var s in Active<MonoBehaviour>().Where(s => s.started)) { if (Live(s)) Call(s, "Update"); }
        }

        // Unloads every object and clears the input, for a new scene built by the host.
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            Input.Reset();
            SceneManagement.SceneManager.activeSceneIndex = 0;
        }

        // The components of type T on active loaded objects, in the order they were made.
        internal static List<T> Active<T>() =>
            objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

        private static bool Live(MonoBehaviour s) => !s.destroyed && s.enabled && s.gameObject.activeSelf;

        private static void Call(MonoBehaviour script, string methodName)
        {
            var method = script.GetType().GetMethod(methodName, anyInstance, Type.EmptyTypes);
            if (method != null) Call(script, method, null);
        }

        internal static void Call(MonoBehaviour script, MethodInfo method, object[] args)
        {
            try { method.Invoke(script, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's part: the active scene's build index, and word of each load.
        public static int activeSceneIndex { get; internal set; }
        public static event Action<int> sceneLoaded;

        // No scene files exist, so the loaded scene is empty but for the objects kept on load.
        public static void LoadScene(int sceneBuildIndex)
        {
            activeSceneIndex = sceneBuildIndex;
            Engine.objects.Where(g => !g.keptOnLoad).ToList().ForEach(Object.Destroy);
            sceneLoaded?.Invoke(sceneBuildIndex);
        }
    }
}
