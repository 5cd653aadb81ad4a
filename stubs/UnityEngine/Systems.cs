// A stand-in for the game engine, not the engine: time, input, camera, scenes, resources, saving
// and the components that src/ uses, each keeping what it is told for the host to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed step of 0.02 s for every frame, where Unity measures the real time since the
        /// last frame, so Time.time grows by exactly 0.02 per host frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Host.frame * deltaTime;
    }

    public enum KeyCode { Space }
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host presses keys ("space", "r", "mouse0") and touches for one frame and holds axes.</summary>
    public static class Input
    {
        public static readonly HashSet<string> pressed = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static Touch? touch;

        public static bool GetKeyDown(string name) => pressed.Contains(name);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString().ToLower());
        public static bool GetMouseButtonDown(int button) => pressed.Contains("mouse" + button);
        /// <summary>
        /// Only Fire1 is known here, as the left mouse button. Unity looks the name up in its input
        /// settings and throws for a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string name) => name == "Fire1" && GetMouseButtonDown(0);
        /// <summary>
        /// An axis the host has not set gives 0 here, while Unity throws for an axis missing from
        /// its input settings.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var value) ? value : 0;
        public static int touchCount => touch == null ? 0 : 1;
        /// <summary>
        /// At most one touch exists and the index is ignored, unlike Unity, which keeps one Touch
        /// per finger.
        /// </summary>
        public static Touch GetTouch(int index) => touch.Value;
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        // Orthographic: the screen's height spans twice orthographicSize world units.
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float scale = 2 * orthographicSize / Screen.height;
            var at = transform.position;
            return new Vector3(at.x + (screen.x - Screen.width / 2f) * scale, at.y + (screen.y - Screen.height / 2f) * scale, at.z + screen.z);
        }
    }

    public class AsyncOperation
    {
        public bool isDone;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        // A registered prefab, else a sound file under Resources/ beside the program, as a blank clip.
        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out var prefab)) return prefab;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (!File.Exists(file)) return null;
            var bytes = File.ReadAllBytes(file);
            return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (bytes.Length - 44f) / BitConverter.ToInt32(bytes, 28) };
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    /// <summary>Kept in one file per program in the user's local data folder.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolderOption.Create), AppDomain.CurrentDomain.FriendlyName + ".prefs");
        static Dictionary<string, int> values;

        static PlayerPrefs() => Load();

        /// <summary>Reads the saved file, as the program does when it starts.</summary>
        public static void Load() => values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static bool quitRequested;
        /// <summary>
        /// Only raises a flag for the host to read, while Unity closes the running player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
        public Vector2 size;
        public Bounds bounds => new Bounds { center = transform.position, extents = (Vector3)size / 2 };
    }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Color startColor, endColor;
        public Vector3[] positions = new Vector3[0];
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        /// <summary>
        /// Stays true once played, while Unity's isPlaying turns false when a non-looping system
        /// has finished.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays nothing aloud: it is playing from Play until the clip's length has passed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public int priority = 128;
        public float playedUntil = -1;
        public void Play() => playedUntil = Time.time + clip.length;
        public bool isPlaying => Time.time < playedUntil - 1e-4f;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>The host sets the build list and a builder for each scene; a load happens at the next frame.</summary>
    public static class SceneManager
    {
        public static string[] buildList = new string[0];
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static event Action<Scene> sceneLoaded;
        static Scene active;
        static int? pending;
        static AsyncOperation operation;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= buildList.Length)
                throw new ArgumentException("The scene is not in the build list: " + sceneBuildIndex);
            pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(buildList, sceneName));

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return operation = new AsyncOperation();
        }

        internal static void LoadPending()
        {
            if (pending is not int index) return;
            pending = null;
            Host.Clear();
            active = new Scene { name = buildList[index], buildIndex = index };
            builders[active.name]();
            Host.AwakeAll(Host.objects.ToList());
            if (operation != null) operation.isDone = true;
            operation = null;
            sceneLoaded?.Invoke(active);
        }
    }
}
