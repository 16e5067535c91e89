// Stand-in for the Unity engine: time, the application, the screen, input, saved preferences,
// the log, resources and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public enum SystemLanguage { English, Korean, Japanese, ChineseSimplified, ChineseTraditional, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// Fixed at false here; Unity gives true while the game runs in the Editor.
        /// </summary>
        public static bool isEditor => false;
        public static bool quitRequested;

        // The device's saved files: GAME_DATA, else a folder beside the program.
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(AppContext.BaseDirectory, "data");
                Directory.CreateDirectory(p);
                return Path.GetFullPath(p);
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh":
                        string n = c.Name.ToLowerInvariant();
                        return n.Contains("hant") || n.EndsWith("tw") || n.EndsWith("hk") || n.EndsWith("mo")
                            ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Read from the GAME_OFFLINE variable on each call rather than from the device, and
        /// carrier data is never reported.
        /// </summary>
        public static NetworkReachability internetReachability =>
            Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit()
        {
            StandIn.Report("[Application] quit");
            Engine.SendAll("OnApplicationQuit", null);
            quitRequested = true;
        }

        /// <summary>
        /// Only records the URL, where Unity hands it to the device to open.
        /// </summary>
        public static void OpenURL(string url) { StandIn.Report("[Application] open " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size that nothing here changes, where Unity reports the real screen or
        /// window size.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> current = new List<Touch>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly List<KeyCode> queuedKeys = new List<KeyCode>();
        internal static readonly Dictionary<int, Vector2?> queuedTouches = new Dictionary<int, Vector2?>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static int touchCount => current.Count;
        public static Touch[] touches => current.ToArray();

        // The touches of this frame: each queued finger begins, moves or ends.
        internal static void BeginFrame()
        {
            current.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < current.Count; i++) { Touch t = current[i]; t.phase = TouchPhase.Stationary; current[i] = t; }
            foreach (var q in queuedTouches)
            {
                int i = current.FindIndex(t => t.fingerId == q.Key);
                if (i < 0 && q.Value.HasValue) current.Add(new Touch { fingerId = q.Key, position = q.Value.Value, phase = TouchPhase.Began });
                else if (i >= 0)
                {
                    Touch t = current[i];
                    if (q.Value.HasValue) { t.position = q.Value.Value; t.phase = TouchPhase.Moved; }
                    else t.phase = TouchPhase.Ended;
                    current[i] = t;
                }
            }
            queuedTouches.Clear();
            down.Clear();
            foreach (KeyCode k in queuedKeys) down.Add(k);
            queuedKeys.Clear();
        }
    }

    // Saved preferences, kept in a file under persistentDataPath as on a phone.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                                    : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                return values;
            }
        }

        /// <summary>
        /// Each setter, DeleteKey and DeleteAll rewrites the whole file at once, where Unity keeps
        /// changes in memory until Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        internal static void Forget() { values = null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }

    public static class Resources
    {
        public static Object[] FindObjectsOfTypeAll(Type type) => Engine.Find(type, false);
        /// <summary>
        /// Unloads nothing and hands back an operation that is already done, where Unity frees
        /// unreferenced assets over coming frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { progressValue = 1f, doneFlag = true };
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The code that builds each scene, by name; the start hands it in.
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        static readonly List<(string, AsyncOperation)> loading = new List<(string, AsyncOperation)>();

        public static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            loading.Add((name, op));
            return op;
        }

        // Progress climbs to 0.9 over frames; the load completes once activation is allowed.
        internal static void Progress()
        {
            foreach (var (name, op) in loading.ToArray())
            {
                op.progressValue = Mathf.Min(0.9f, op.progressValue + 0.15f);
                if (op.progressValue < 0.9f || !op.allowSceneActivation) continue;
                loading.Remove((name, op));
                Load(name);
                op.progressValue = 1f;
                op.doneFlag = true;
            }
        }

        internal static void Load(string name)
        {
            // An unknown name throws here when the load runs, where Unity logs an error from
            // LoadSceneAsync and returns null.
            if (!Builders.TryGetValue(name, out Action build)) throw new ArgumentException($"Scene '{name}' couldn't be loaded.");
            foreach (GameObject g in Engine.Objects.ToArray())
                if (!g.destroyed && g.transform.parent == null && !g.kept) Engine.DestroyNow(g);
            Engine.Building = true;
            try { build(); }
            finally { Engine.Building = false; }
            Canvas.PlaceAll();
            Engine.WakeAll();
        }
    }
}
