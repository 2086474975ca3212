// A plain stand-in for the Unity engine (not the engine): the runtime services of UnityEngine,
// i.e. Time, Debug, PlayerPrefs (a JSON file in Host.PlayerPrefsFolder), Resources (host-registered
// assets, or data assets embedded as "Resources/<path>.json"), Screen, Application,
// SystemLanguage and the yield instructions of coroutines.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static float s_DeltaTime, s_TimeScale = 1f;
        // Scaled game time and real time since the world began, advanced by Host.RunFrame.
        internal static double s_Time, s_RealTime;
        internal static int s_FrameCount;

        /// <summary>Scaled length of this frame: 0 while timeScale is 0.</summary>
        public static float deltaTime {
            get { return s_DeltaTime; }
        }

        public static float timeScale {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        public static float realtimeSinceStartup {
            get { return (float)s_RealTime; }
        }

        public static int frameCount {
            get { return s_FrameCount; }
        }
    }

    public static class Debug
    {
        /// <summary>Host.DebugBuild: false (a release player) unless the host sets it.</summary>
        public static bool isDebugBuild {
            get { return Host.DebugBuild; }
        }

        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            System.Console.WriteLine("Warning: " + message);
        }

        /// <summary>Written to stderr and kept in Host.Errors.</summary>
        public static void LogError(object message)
        {
            Host.Errors.Add(message?.ToString() ?? "Null");
            System.Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(System.Exception exception)
        {
            Host.Errors.Add(exception.ToString());
            System.Console.Error.WriteLine("Exception: " + exception);
        }
    }

    /// <summary>Int preferences, kept in PlayerPrefs.json in Host.PlayerPrefsFolder; written by Save.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> s_Values;

        private static string FilePath {
            get { return Path.Combine(Host.PlayerPrefsFolder, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, int> Values {
            get {
                if (s_Values == null) {
                    s_Values = new Dictionary<string, int>();
                    try {
                        if (File.Exists(FilePath)) {
                            s_Values = JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) ?? s_Values;
                        }
                    }
                    catch (System.Exception e) {
                        Debug.LogWarning("PlayerPrefs: " + FilePath + " could not be read: " + e.Message);
                    }
                }
                return s_Values;
            }
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        /// <summary>
        /// Only this call writes the file, unlike Unity, which also writes the preferences itself
        /// when the application quits; a stub run that ends without Save loses what SetInt put
        /// here.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Host.PlayerPrefsFolder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Object> s_DataAssets = new Dictionary<string, Object>();

        /// <summary>
        /// The asset the host registered under the path, else the data asset embedded in this
        /// assembly as "Resources/path.json" ({"class": ..., "data": {...}}), else null. The same
        /// instance on every call.
        /// </summary>
        public static Object Load(string path)
        {
            if (s_Registered.TryGetValue(path, out Object asset) || s_DataAssets.TryGetValue(path, out asset)) {
                return asset;
            }
            asset = LoadData(path);
            if (asset is not null) {
                s_DataAssets[path] = asset;
            }
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded in this stub, unlike Unity, which frees the assets nothing
            // references any more; the returned operation has no progress or completion state of
            // its own.
            return new AsyncOperation();
        }

        private static Object LoadData(string path)
        {
            System.Reflection.Assembly assembly = typeof(Resources).Assembly;
            string wanted = "Resources/" + path + ".json";
            foreach (string resource in assembly.GetManifestResourceNames()) {
                string n = resource.Replace('\\', '/');
                if (n != wanted && !n.EndsWith("." + wanted.Replace('/', '.'), System.StringComparison.Ordinal)) {
                    continue;
                }
                using (Stream stream = assembly.GetManifestResourceStream(resource)) {
                    JsonElement root = JsonDocument.Parse(stream).RootElement;
                    string className = root.GetProperty("class").GetString();
                    System.Type type = FindType(className);
                    if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type)) {
                        Debug.LogError("Resources.Load(" + path + "): no ScriptableObject class named " + className);
                        return null;
                    }
                    var options = new JsonSerializerOptions {
                        IncludeFields = true,
                        PropertyNameCaseInsensitive = true,
                        NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
                    };
                    var asset = (Object)(root.TryGetProperty("data", out JsonElement data)
                        ? data.Deserialize(type, options) : System.Activator.CreateInstance(type));
                    asset.name = Path.GetFileName(path);
                    return asset;
                }
            }
            return null;
        }

        private static System.Type FindType(string name)
        {
            System.Type t = typeof(Resources).Assembly.GetType(name);
            foreach (System.Reflection.Assembly a in System.AppDomain.CurrentDomain.GetAssemblies()) {
                t = t ?? a.GetType(name);
            }
            return t;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, 1080 by 1920 until the host changes it, unlike Unity, which reports the
        /// size of the actual display or window.
        /// </summary>
        internal static int s_Width = 1080, s_Height = 1920;

        public static int width {
            get { return s_Width; }
        }

        public static int height {
            get { return s_Height; }
        }
    }

    /// <summary>The values are Unity's.</summary>
    public enum SystemLanguage
    {
        Arabic = 1,
        Chinese = 6,
        English = 10,
        French = 14,
        German = 15,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Portuguese = 28,
        Russian = 30,
        Spanish = 34,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
    }

    public static class Application
    {
        /// <summary>Set by the host (Host.SystemLanguage).</summary>
        public static SystemLanguage systemLanguage {
            get { return Host.SystemLanguage; }
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Waits seconds of scaled game time: it stalls while Time.timeScale is 0.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    /// <summary>Resumes after this frame's updates and coroutines.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    /// <summary>A running coroutine, owned by a MonoBehaviour; stepped by the frame loop.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_Frame;
        internal double m_Until;

        internal Coroutine()
        {
        }
    }
}
