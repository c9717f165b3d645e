// Stand-in for the Unity engine: Time (the player's simulated clock), Application, Screen, Debug, PlayerPrefs, Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // Advanced by the player's frames of Player.FrameStep seconds, never by the wall clock.
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get { return Player.FrameStep * timeScale; } }
        public static float unscaledDeltaTime { get { return Player.FrameStep; } }
        internal static double s_Time, s_UnscaledTime;
        public static float time { get { return (float)s_Time; } }
        public static float unscaledTime { get { return (float)s_UnscaledTime; } }
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        // Saves and PlayerPrefs live in the current working folder.
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
        // Ends the run after the current frame, as the player's quit does.
        public static void Quit() { Player.s_QuitAsked = true; }
    }

    public static class Screen
    {
        public static int width { get { return 750; } }
        public static int height { get { return 1334; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.Print(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogError(object message) { Log("Error: " + message); }
    }

    // Kept in PlayerPrefs.json in Application.persistentDataPath: read at first use, written on Save and on quit.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Prefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (s_Prefs == null)
                {
                    s_Prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return s_Prefs;
            }
        }
        // Values are kept with a type mark ("i:"), so a key read as another type gives the default, as in Unity.
        static string Get(string key, string mark)
        {
            return Prefs.TryGetValue(key, out string v) && v.StartsWith(mark) ? v.Substring(2) : null;
        }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
        public static void SetInt(string key, int value) { Prefs[key] = "i:" + value; }
        public static void Save()
        {
            if (s_Prefs != null)
            {
                File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Prefs));
            }
        }
    }

    // No asset exists: a path loads a blank placeholder named like the path's last part, the same one each time.
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        static Object Load(string path, Type type)
        {
            if (type == typeof(Object))
            {
                type = typeof(GameObject);
            }
            string key = type.FullName + ":" + path;
            if (s_Loaded.TryGetValue(key, out Object o))
            {
                return o;
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject asset = s_Loaded.TryGetValue(typeof(GameObject).FullName + ":" + path, out Object g) ? (GameObject)g : new GameObject(name, false, true);
                s_Loaded[typeof(GameObject).FullName + ":" + path] = asset;
                o = type == typeof(GameObject) ? asset : asset.GetComponent(type);
            }
            else
            {
                o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
            }
            return s_Loaded[key] = o;
        }
    }
}
