// Stand-in for Unity's runtime services: Debug, Application, Time, PlayerPrefs, Resources,
// Screen, Handheld, SystemInfo, and the value types and attributes that scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    /// <summary>
    /// Logs to standard output and raises Application.logMessageReceived.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Write(Convert.ToString(message), Environment.StackTrace, LogType.Log);

        public static void LogError(object message) => Write(Convert.ToString(message), Environment.StackTrace, LogType.Error);

        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));

        public static void LogException(Exception exception)
        {
            Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception);
        }

        private static void Write(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
            Application.logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    /// <summary>
    /// The application: the system language from LANG, reachability from UNITY_OFFLINE.
    /// </summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static LogCallback logMessageReceived;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Reachability depends only on the UNITY_OFFLINE environment variable here: any non-empty
        /// value gives NotReachable, and otherwise it gives ReachableViaLocalAreaNetwork, whereas
        /// Unity asks the device's network state.
        /// </summary>
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_OFFLINE"))
                ? NetworkReachability.ReachableViaLocalAreaNetwork
                : NetworkReachability.NotReachable;

        private const string Codes = "af:Afrikaans ar:Arabic eu:Basque be:Belarusian bg:Bulgarian ca:Catalan zh:Chinese "
            + "cs:Czech da:Danish nl:Dutch en:English et:Estonian fo:Faroese fi:Finnish fr:French de:German el:Greek "
            + "he:Hebrew hu:Hungarian is:Icelandic id:Indonesian it:Italian ja:Japanese ko:Korean lv:Latvian "
            + "lt:Lithuanian nb:Norwegian nn:Norwegian no:Norwegian pl:Polish pt:Portuguese ro:Romanian ru:Russian "
            + "sh:SerboCroatian sr:SerboCroatian hr:SerboCroatian sk:Slovak sl:Slovenian es:Spanish sv:Swedish "
            + "th:Thai tr:Turkish uk:Ukrainian vi:Vietnamese";

        /// <summary>
        /// The language is taken from the leading code of LANG, so de_DE.UTF-8 gives German; a
        /// missing or unlisted code gives English, whereas Unity asks the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                var lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                var code = lang.Split('_', '.')[0].ToLowerInvariant();
                foreach (var pair in Codes.Split(' '))
                {
                    var parts = pair.Split(':');
                    if (parts[0] == code)
                    {
                        return Enum.Parse<SystemLanguage>(parts[1]);
                    }
                }
                return SystemLanguage.English;
            }
        }
    }

    /// <summary>
    /// Game time advances 1/60 s a frame; real time is the clock's.
    /// </summary>
    public static class Time
    {
        private static readonly System.Diagnostics.Stopwatch _clock = System.Diagnostics.Stopwatch.StartNew();

        public static float time => Player.GameTime;

        public static float realtimeSinceStartup => (float) _clock.Elapsed.TotalSeconds;
    }

    /// <summary>
    /// Saved values in a JSON file: UNITY_PLAYERPREFS, or playerprefs.json in the temp folder.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> _values;

        public static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")
            ?? Path.Combine(Path.GetTempPath(), "playerprefs.json");

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return _values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v.GetInt32() : defaultValue;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v.GetString() : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);

        /// <summary>
        /// Forgets what was read, so the file is read again (a restart of the app).
        /// </summary>
        public static void Reload()
        {
            _values = null;
        }

        /// <summary>
        /// Each Set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit writes them.
        /// </summary>
        private static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions {Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping}));
        }
    }

    /// <summary>
    /// No resource is shipped, so every load gives null.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => null;
    }

    public static class Screen
    {
        /// <summary>
        /// This width is fixed at 1920 and can be set; Unity's Screen.width is read-only and gives
        /// the current screen or window width.
        /// </summary>
        public static int width { get; set; } = 1920;
    }

    /// <summary>
    /// The phone: vibrating prints that it vibrated.
    /// </summary>
    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("Handheld.Vibrate: the device vibrated");
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This is always true here; Unity reports whether the device can actually vibrate.
        /// </summary>
        public static bool supportsVibration => true;
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 one => new Vector3(1, 1, 1);

        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity => new Quaternion {w = 1};
    }

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);

        public static Color clear => new Color(0, 0, 0, 0);

        public static bool operator ==(Color a, Color b) => a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;

        public static bool operator !=(Color a, Color b) => !(a == b);

        public override bool Equals(object obj) => obj is Color c && this == c;

        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    [Serializable]
    public struct RangeInt
    {
        public int start;
        public int length;

        public RangeInt(int start, int length)
        {
            this.start = start;
            this.length = length;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }

        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Both types are ignored, so no component is added to the GameObject; Unity adds the
        /// required components when the script is added.
        /// </summary>
        public RequireComponent(Type type, Type type2 = null)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// A sound source; nothing sounds through it here (the native audio plays).
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void Stop()
        {
        }
    }

    /// <summary>
    /// Records the last trigger set.
    /// </summary>
    public class Animator : Behaviour
    {
        [SerializeField] private string _lastTrigger;

        public void SetTrigger(string name)
        {
            _lastTrigger = name;
        }

        public void StopPlayback()
        {
        }
    }

    public class Canvas : Behaviour
    {
    }

    /// <summary>
    /// 3D text.
    /// </summary>
    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// The old name is ignored, so data saved under it is not read into the field; Unity uses
        /// it to load a field that was renamed.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
