// Stand-in for the Unity engine's services: Time, Input, Screen, Camera, Application, Debug, PlayerPrefs,
// Resources and the assets it loads, renderers, audio and the animator. What a player would see or hear
// outside the game (sound, a scene load, quitting) prints one line through Debug.Log.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Keys are down for one frame; touches stay as the host sets them until released.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
        internal static SortedDictionary<int, Vector2> held = new SortedDictionary<int, Vector2>();
        internal static List<int> released = new List<int>();
        private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static Dictionary<int, Vector2> lastPositions = new Dictionary<int, Vector2>();
        private static List<Touch> frameTouches = new List<Touch>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static int touchCount { get { return frameTouches.Count; } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }

        internal static void BeginFrame()
        {
            keysDown = queuedKeys;
            queuedKeys = new HashSet<KeyCode>();
            frameTouches.Clear();
            foreach (KeyValuePair<int, Vector2> t in held)
            {
                TouchPhase phase = !lastPositions.ContainsKey(t.Key) ? TouchPhase.Began
                    : lastPositions[t.Key] != t.Value ? TouchPhase.Moved : TouchPhase.Stationary;
                frameTouches.Add(new Touch { fingerId = t.Key, position = t.Value, phase = phase });
                lastPositions[t.Key] = t.Value;
            }
            foreach (int finger in released)
            {
                if (!lastPositions.ContainsKey(finger)) continue;
                frameTouches.Add(new Touch { fingerId = finger, position = lastPositions[finger], phase = TouchPhase.Ended });
                lastPositions.Remove(finger);
            }
            released.Clear();
        }

        internal static void Clear()
        {
            queuedKeys.Clear();
            keysDown.Clear();
            held.Clear();
            released.Clear();
            lastPositions.Clear();
            frameTouches.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }

    /// <summary>An orthographic camera looking along z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                // Whether the camera component is enabled is not checked here, unlike Unity, whose
                // Camera.main gives only an enabled camera tagged "MainCamera".
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        private float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>
        /// The camera's rotation is ignored and the projection is always orthographic, unlike
        /// Unity, which maps points through the camera's full transform and its chosen projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / halfWidth * Screen.width / 2f + Screen.width / 2f,
                (p.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * halfWidth,
                c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + s.z);
        }

        internal Bounds ViewBounds()
        {
            return new Bounds(transform.position, new Vector3(halfWidth * 2f, orthographicSize * 2f, 0f));
        }
    }

    public enum SystemLanguage { Unknown }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        /// <summary>The host's language is not asked.</summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Unknown; } }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.RequestScene(name); }

        public static void Quit()
        {
            Debug.Log("[app] quit");
            Host.Quitted = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("[error] " + message); }
        public static void LogException(Exception e) { Console.WriteLine("[exception] " + e); }
    }

    /// <summary>Saved int and string values; Save writes them to the file the host names, and they are read back from it.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();
        private static string path;

        internal static void Open(string file)
        {
            path = file;
            values = new Dictionary<string, string>();
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return values.TryGetValue(key, out v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value.ToString(); }

        /// <summary>
        /// Values reach the file only through this call; Application.Quit here writes nothing,
        /// unlike Unity, which also saves the values when the application quits.
        /// </summary>
        public static void Save()
        {
            if (path == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(path, lines);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Texture : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Sprite : Object
    {
        /// <summary>Centred on the pivot.</summary>
        public Bounds bounds;

        public Sprite(float width, float height) { bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0f)); }
    }

    public class AudioClip : Object { }

    /// <summary>Loads from the Resources folder copied beside the build; a missing file gives null.</summary>
    public static class Resources
    {
        private static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return (Object)Load<TextAsset>(path) ?? (Object)Load<Sprite>(path) ?? Load<AudioClip>(path); }

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(root, path);
            Object found = null;
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".txt"))
                found = new TextAsset { text = File.ReadAllText(file + ".txt") };
            else if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
            {
                // A PNG's width and height stand big-endian at bytes 16 and 20; 100 pixels make a unit.
                byte[] png = File.ReadAllBytes(file + ".png");
                found = new Sprite(bigEndian(png, 16) / 100f, bigEndian(png, 20) / 100f);
            }
            else if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav"))
                found = new AudioClip();
            if (found != null) found.name = Path.GetFileName(path);
            return (T)found;
        }

        private static int bigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
    }

    /// <summary>Draws nothing; its bounds, centred on the object, decide whether the main camera sees it.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public Material material = new Material();
        /// <summary>Set by the host for renderers without a sprite.</summary>
        public Vector2 size = Vector2.one;
        public bool isVisible { get; internal set; }

        /// <summary>
        /// Rotation and the scale of any parent are ignored, unlike Unity, whose bounds are the
        /// world-space box around the drawn shape.
        /// </summary>
        public virtual Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0f));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        private Sprite current;

        public Sprite sprite
        {
            get { return current; }
            set
            {
                current = value;
                if (value != null) size = value.bounds.size;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        private bool muted, paused;

        /// <summary>
        /// Stays true until Pause or Stop, however short the clip, unlike Unity, where a clip that
        /// does not loop stops playing by itself when it ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public bool mute
        {
            get { return muted; }
            set
            {
                if (muted != value) Debug.Log("[audio] " + (value ? "mute" : "unmute") + " " + (clip != null ? clip.name : name));
                muted = value;
            }
        }

        public void Play()
        {
            Debug.Log(string.Format("[audio] play {0}{1}{2}", clip != null ? clip.name : "nothing", loop ? " (loop)" : "", muted ? " (muted)" : ""));
            isPlaying = true;
            paused = false;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            Debug.Log("[audio] pause " + clip.name);
            isPlaying = false;
            paused = true;
        }

        public void UnPause()
        {
            if (!paused) return;
            Debug.Log("[audio] resume " + clip.name);
            isPlaying = true;
            paused = false;
        }

        public void Stop()
        {
            if (isPlaying || paused) Debug.Log("[audio] stop " + clip.name);
            isPlaying = paused = false;
        }

        public void PlayOneShot(AudioClip sound, float volumeScale)
        {
            Debug.Log("[audio] sound " + (sound != null ? sound.name : "nothing"));
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The last trigger set.</summary>
        public string trigger;

        public void SetTrigger(string name) { trigger = name; }
    }
}
