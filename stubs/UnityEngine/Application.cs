// Stand-in for the Unity engine (UnityEngine): Application (paths, platform, levels, quit, log callback) and PlayerPrefs
// (kept as JSON in Application.persistentDataPath/PlayerPrefs.json). Values come from EngineHost.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Application and PlayerPrefs: paths, platform and level come from
    /// EngineHost, log lines reach the registered handler and event through FeedLog, and
    /// PlayerPrefs keeps typed values in a JSON file under persistentDataPath.
    /// </summary>
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback s_Callback;
        public static event LogCallback logMessageReceived;
        [ThreadStatic] static bool s_InCallback;

        public static void RegisterLogCallback(LogCallback handler) { s_Callback = handler; }
        internal static void ClearLogCallback() { s_Callback = null; logMessageReceived = null; }
        internal static void FeedLog(string text, string stack, LogType type)
        {
            if (s_InCallback) return;
            s_InCallback = true;
            try { if (s_Callback != null) s_Callback(text, stack, type); if (logMessageReceived != null) logMessageReceived(text, stack, type); }
            finally { s_InCallback = false; }
        }

        public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.PersistentDataPath); return EngineHost.PersistentDataPath; } }
        public static string dataPath { get { return EngineHost.DataPath; } }
        public static RuntimePlatform platform { get { return EngineHost.Platform; } }
        public static SystemLanguage systemLanguage { get { return EngineHost.Language; } }
        public static int targetFrameRate { get; set; } = -1;
        public static int loadedLevel { get { return EngineHost.LoadedLevel; } }
        public static string loadedLevelName { get { return EngineHost.LoadedLevelName; } }

        /// <summary>Switches scene at the start of the next frame; the operation is done then.</summary>
        public static AsyncOperation LoadLevelAsync(int index) { var op = new AsyncOperation(); EngineHost.RequestScene(index, op); return op; }
        public static void Quit() { EngineHost.QuitRequested = true; }
        /// <summary>
        /// OpenURL only prints the link to the console in this stub, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string[]> s_Data;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string[]> Data
        {
            get
            {
                if (s_Data == null)
                {
                    string f = FilePath;
                    s_Data = File.Exists(f) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(f)) : new Dictionary<string, string[]>();
                }
                return s_Data;
            }
        }
        /// <summary>
        /// Every Set writes the whole file at once in this stub, while Unity keeps changes in
        /// memory until Save or quit.
        /// </summary>
        static void Set(string key, string type, string value) { Data[key] = new[] { type, value }; Save(); }
        static string Get(string key, string type) { string[] v; return Data.TryGetValue(key, out v) && v[0] == type ? v[1] : null; }

        public static void SetInt(string key, int value) { Set(key, "i", value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s", value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, "s") ?? defaultValue; }
        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
        public static void Save() { File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Data)); }
    }
}
