// Stand-in for the Unity engine's services: Time (following Engine.Frame), Debug, PlayerPrefs (a file
// under Application.persistentDataPath), Application (folders the host sets, platform Android, scene
// changes), Resources (text assets and prefab entries from the game's resource folder), Input, Screen,
// Camera, the attributes, and blank assets (textures, clips, audio that only marks itself playing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Same clock as time and never restarted, so a scene change does not zero it; in Unity it
        /// counts from the last level load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        internal static void Advance(float dt) { deltaTime = dt * timeScale; unscaledDeltaTime = dt; time += deltaTime; realtimeSinceStartup += dt; frameCount++; }
        internal static void Reset() { deltaTime = 0; time = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger logger = new Logger();
        /// <summary>Where the log goes; the host points it at standard error, null drops it.</summary>
        public static TextWriter Output = Console.Error;
        internal static event Application.LogCallback LogReceived;
        static void Write(LogType type, object message, string stack)
        {
            // The engine's own report of an exception still reaches the log callbacks.
            if (!logger.logEnabled && type != LogType.Exception) return;
            string text = message == null ? "Null" : message.ToString();
            if (logger.logEnabled) Output?.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
            LogReceived?.Invoke(text, stack ?? "", type);
        }
        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogException(Exception e) { Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return s_Values;
            }
        }
        /// <summary>Forgets what was not saved and reads the file again, as a new start of the program does.</summary>
        internal static void Reload() { s_Values = null; }
        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        /// <summary>
        /// Only this call writes the file; Unity also saves the prefs by itself when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback s_LogCallback;

        /// <summary>Set by the host.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-data");
        /// <summary>Set by the host.</summary>
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        /// <summary>
        /// Always reports Android, whatever machine runs the program; Unity gives the platform the
        /// player is actually running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static string version { get; set; } = "1.0";
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static string loadedLevelName { get { return Engine.LoadedScene; } }
        /// <summary>The last address the game asked the phone to open.</summary>
        public static string LastOpenedURL { get; private set; }
        public static void OpenURL(string url) { LastOpenedURL = url; Debug.Log("OpenURL " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
        public static void LoadLevel(string name) { Engine.RequestScene(name, null); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestScene(name, op);
            return op;
        }
        public static void RegisterLogCallback(LogCallback handler)
        {
            if (s_LogCallback != null) Debug.LogReceived -= s_LogCallback;
            s_LogCallback = handler;
            if (handler != null) Debug.LogReceived += handler;
        }
    }

    public static class Resources
    {
        /// <summary>The game's resource folder (src/Resources, copied beside the program).</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] s_TextExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv" };

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                foreach (string ext in s_TextExtensions)
                {
                    string file = Path.Combine(Root, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
            }
            if (type == typeof(Object) || type == typeof(GameObject)) { Object prefab = Engine.LoadPrefab(path); if (prefab != null || type == typeof(GameObject)) return prefab; }
            // An image file there (a blank placeholder of the game's art) loads as a texture named after its path.
            if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(Path.Combine(Root, path + ".png")))
            {
                Texture2D tex = new Texture2D { name = Path.GetFileName(path) };
                tex.LoadImage(File.ReadAllBytes(Path.Combine(Root, path + ".png")));
                return tex;
            }
            // Art that isn't here: a component asset (an atlas, say) is a blank placeholder named after its path.
            if (typeof(Component).IsAssignableFrom(type) && Engine.IsStandIn(type)) return Engine.BlankAsset(Path.GetFileName(path), type);
            return null;
        }
        /// <summary>
        /// Empty body: nothing is freed, whereas Unity unloads assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(System.Text.Encoding.UTF8.GetBytes(text)) { }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return m_Bytes; } }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    /// <summary>Keeps the image file it was loaded from and its size; draws nothing.</summary>
    public class Texture2D : Texture
    {
        byte[] m_Image;
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Takes a PNG or JPEG file's bytes and the size in its header.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            m_Image = data;
            int w = width, h = height;
            ImageSize(data, ref w, ref h);
            width = w;
            height = h;
            return true;
        }

        /// <summary>The image it was loaded from, or a blank PNG of its size.</summary>
        public byte[] EncodeToPNG() { return m_Image ?? BlankPng(Math.Max(1, width), Math.Max(1, height)); }

        internal static void ImageSize(byte[] b, ref int width, ref int height)
        {
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == (byte)'P' && b[2] == (byte)'N' && b[3] == (byte)'G')
            {
                width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return;
            }
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) return;
            int i = 2;
            while (i + 9 < b.Length)
            {
                if (b[i] != 0xFF) { i++; continue; }
                byte marker = b[i + 1];
                if (marker == 0xFF) { i++; continue; }
                int segment = (b[i + 2] << 8) | b[i + 3];
                bool frame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (frame)
                {
                    height = (b[i + 5] << 8) | b[i + 6];
                    width = (b[i + 7] << 8) | b[i + 8];
                    return;
                }
                i += 2 + segment;
            }
        }

        static byte[] BlankPng(int w, int h)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)w);
            BigEndian(header, 4, (uint)h);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            MemoryStream raw = new MemoryStream();
            using (System.IO.Compression.ZLibStream z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + 4 * w];
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return c ^ 0xFFFFFFFF;
        }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4], crc = new byte[4];
            BigEndian(len, 0, (uint)data.Length);
            byte[] typed = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            BigEndian(crc, 0, Crc32(typed));
            s.Write(len, 0, 4);
            s.Write(typed, 0, typed.Length);
            s.Write(crc, 0, 4);
        }
    }
    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
    }
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }
    /// <summary>Plays nothing: Play marks it playing for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        float m_StartedAt = -1f;
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public bool playOnAwake = true;
        public void Play() { m_StartedAt = Time.time; }
        /// <summary>
        /// Overwrites clip with the one-shot clip; Unity plays the one-shot clip without changing
        /// clip.
        /// </summary>
        public void PlayOneShot(AudioClip c) { clip = c; Play(); }
        public void Stop() { m_StartedAt = -1f; }
        /// <summary>
        /// Same as Stop, so a later Play starts over; in Unity a paused source keeps its position
        /// and UnPause resumes it.
        /// </summary>
        public void Pause() { m_StartedAt = -1f; }
        public bool isPlaying
        {
            get { return m_StartedAt >= 0 && clip != null && (loop || Time.time - m_StartedAt < clip.length); }
        }
    }
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public enum KeyCode { None, Escape, Return, Space, Menu, Home }

    /// <summary>The host sets what the finger and keys do.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static readonly HashSet<int> ButtonsDown = new HashSet<int>();
        public static readonly HashSet<int> ButtonsHeld = new HashSet<int>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static bool GetMouseButtonDown(int button) { return ButtonsDown.Contains(button); }
        public static bool GetMouseButton(int button) { return ButtonsHeld.Contains(button); }
        /// <summary>
        /// Always false: a release is never reported here, while Unity gives true on the frame a
        /// button is let go.
        /// </summary>
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
        /// <summary>
        /// True only in KeysDown, the same set GetKeyDown reads, so a held key is not told apart
        /// from a fresh press; Unity's GetKey stays true for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return KeysDown.Contains(key); }
        public static int touchCount { get { return ButtonsHeld.Count; } }
        public static bool multiTouchEnabled { get; set; } = true;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns any Camera found, not just the first enabled one tagged MainCamera as in Unity.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        /// <summary>Draws nothing: screen and world points are the same.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }
}
