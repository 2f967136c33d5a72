// Stand-in for the smaller parts of UnityEngine (Unity engine, not available here): PlayerPrefs, Application,
// SystemInfo, Time, Debug, Input, Screen, attributes, and the plain-state components and assets the game touches
// (Camera, Light, Animator, AudioSource, SpriteRenderer, Sprite, Font, AudioClip, TextAsset).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public static class Time
    {
        public static float deltaTime => Engine.DeltaTime;
        public static float time => (float)Engine.time;
        public static int frameCount => Engine.frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.Error.WriteLine("[Error] " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("[Exception] " + e);
    }

    public static class Input
    {
        public static Vector3 mousePosition;   // set by whoever plays the pointer (Player, tests)
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 whatever the display, unlike Unity, which reports the
        /// current screen or window size in pixels.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
    }

    public static class Application
    {
        static string dataFolder;
        // RENROREX_DATA, else SaveData/ in the current directory; created on demand.
        internal static string DataFolder
        {
            get
            {
                if (dataFolder == null)
                {
                    var env = Environment.GetEnvironmentVariable("RENROREX_DATA");
                    dataFolder = Path.GetFullPath(string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "SaveData") : env);
                }
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
        }
        internal static void Reset() { dataFolder = null; SystemInfo.Reset(); }
        public static string persistentDataPath => DataFolder;

        // From the current culture; the invariant culture counts as English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentCulture;
                string two = c.TwoLetterISOLanguageName;
                if (two == "zh")
                {
                    string n = c.Name;
                    return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                switch (two)
                {
                    case "iv": case "en": return SystemLanguage.English;
                    case "af": return SystemLanguage.Afrikaans; case "ar": return SystemLanguage.Arabic; case "eu": return SystemLanguage.Basque;
                    case "be": return SystemLanguage.Belarusian; case "bg": return SystemLanguage.Bulgarian; case "ca": return SystemLanguage.Catalan;
                    case "cs": return SystemLanguage.Czech; case "da": return SystemLanguage.Danish; case "nl": return SystemLanguage.Dutch;
                    case "et": return SystemLanguage.Estonian; case "fo": return SystemLanguage.Faroese; case "fi": return SystemLanguage.Finnish;
                    case "fr": return SystemLanguage.French; case "de": return SystemLanguage.German; case "el": return SystemLanguage.Greek;
                    case "he": return SystemLanguage.Hebrew; case "hu": return SystemLanguage.Hungarian; case "is": return SystemLanguage.Icelandic;
                    case "id": return SystemLanguage.Indonesian; case "it": return SystemLanguage.Italian; case "ja": return SystemLanguage.Japanese;
                    case "ko": return SystemLanguage.Korean; case "lv": return SystemLanguage.Latvian; case "lt": return SystemLanguage.Lithuanian;
                    case "nb": case "nn": case "no": return SystemLanguage.Norwegian; case "pl": return SystemLanguage.Polish;
                    case "pt": return SystemLanguage.Portuguese; case "ro": return SystemLanguage.Romanian; case "ru": return SystemLanguage.Russian;
                    case "sr": case "hr": case "bs": return SystemLanguage.SerboCroatian; case "sk": return SystemLanguage.Slovak;
                    case "sl": return SystemLanguage.Slovenian; case "es": return SystemLanguage.Spanish; case "sv": return SystemLanguage.Swedish;
                    case "th": return SystemLanguage.Thai; case "tr": return SystemLanguage.Turkish; case "uk": return SystemLanguage.Ukrainian;
                    case "vi": return SystemLanguage.Vietnamese;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    public static class SystemInfo
    {
        static string id;
        internal static void Reset() { id = null; }
        // A stable id kept in the data folder (device_id.txt).
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                var path = Path.Combine(Application.DataFolder, "device_id.txt");
                if (File.Exists(path)) id = File.ReadAllText(path).Trim();
                if (string.IsNullOrEmpty(id)) { id = Guid.NewGuid().ToString("N"); File.WriteAllText(path, id); }
                return id;
            }
        }
    }

    // Kept in PlayerPrefs.json in the data folder, written by Save.
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        static readonly JsonSerializerOptions opts = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        static Store store;
        static string FilePath => Path.Combine(Application.DataFolder, "PlayerPrefs.json");
        static Store S
        {
            get
            {
                if (store != null) return store;
                try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), opts) : null; }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
                return store ??= new Store();
            }
        }
        internal static void Reset() { store = null; }
        static void Clear(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }

        public static void SetInt(string key, int value) { Clear(key); S.ints[key] = value; }
        public static void SetFloat(string key, float value) { Clear(key); S.floats[key] = value; }
        public static void SetString(string key, string value) { Clear(key); S.strings[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) => S.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => S.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteAll() { store = new Store(); }
        /// <summary>
        /// The prefs file is written only by this call, whereas Unity also saves PlayerPrefs by
        /// itself when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(S, opts));
    }

    // ---- plain-state components ----
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy)
                    { var c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    // Stores its parameters; no animation is played.
    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
    }

    // Keeps what is playing and how loud; no sound is made.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause, even for a clip that does not loop, whereas in
        /// Unity it turns false once such a clip has finished playing.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // ---- assets (blank: only their names) ----
    public class Sprite : Object { }
    public class Font : Object { }
    public class AudioClip : Object { public float length; }
    public class TextAsset : Object
    {
        public TextAsset() { }
        public TextAsset(string text) { this.text = text ?? ""; }
        public string text { get; internal set; } = "";
        public override string ToString() => text;
    }
}
