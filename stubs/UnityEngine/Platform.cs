// Stand-in for the engine's device side (UnityEngine): saved preferences, platform and paths,
// screen, input, sound and vibration. Not the engine: nothing is drawn or heard; what played and
// vibrated is recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
    public enum ScreenOrientation { Portrait, LandscapeLeft }
    public enum KeyCode { Escape }

    public static class Application
    {
        /// <summary>The game's device; settable by the host.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        static string persistent = Path.Combine(Path.GetTempPath(), "game-example", "files");

        public static string persistentDataPath
        {
            get { return persistent; }
            set { persistent = value; PlayerPrefs.Reload(); }
        }

        public static string dataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-example", "Data");

        /// <summary>Set once the game asks to quit; the host ends its frame loop on it.</summary>
        public static bool quitRequested { get; internal set; }

        public static void Quit() { quitRequested = true; }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, so a later start sees them.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        internal static void Reload() { values = null; }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            // The file is rewritten on every set; Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;

        public static void DeleteAll()
        {
            Values.Clear();
            if (File.Exists(FilePath)) File.Delete(FilePath);
        }
    }

    public static class SystemInfo
    {
        /// <summary>Stable on a machine: a hash of its name.</summary>
        public static string deviceUniqueIdentifier { get; } =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    /// <summary>1280x720; a portrait orientation swaps width and height.</summary>
    public static class Screen
    {
        static ScreenOrientation current = ScreenOrientation.LandscapeLeft;

        public static ScreenOrientation orientation { get { return current; } set { current = value; } }
        public static int width => current == ScreenOrientation.Portrait ? 720 : 1280;
        public static int height => current == ScreenOrientation.Portrait ? 1280 : 720;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> upThisFrame = new HashSet<KeyCode>();

        /// <summary>The host releases a key; GetKeyUp is true for it in the next frame only.</summary>
        public static void ReleaseKey(KeyCode key) { released.Add(key); }

        public static bool GetKeyUp(KeyCode key) => upThisFrame.Contains(key);

        internal static void BeginFrame()
        {
            upThisFrame.UnionWith(released);
            released.Clear();
        }

        internal static void EndFrame() { upThisFrame.Clear(); }

        internal static void Clear() { released.Clear(); upThisFrame.Clear(); }
    }

    public static class Handheld
    {
        public static int vibrations { get; private set; }
        public static void Vibrate() { vibrations++; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public class AudioClip : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        internal Texture2D(byte[] data) { bytes = data; }

        /// <summary>The downloaded bytes; null for a blank placeholder.</summary>
        public byte[] bytes { get; }
    }

    public class BoxCollider2D : Behaviour { }

    /// <summary>Records what played.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        [NonSerialized] public readonly List<string> played = new List<string>();

        /// <summary>
        /// isPlaying stays true until Stop, since nothing ever finishes playing here; in Unity it
        /// turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { played.Add(clip == null ? null : clip.name); }
    }
}
