// Stand-in for Unity's Time, Input, Screen, Application, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        internal static bool down, held;

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 is ever reported; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, while in Unity Screen.width and Screen.height are read-only.
        /// </summary>
        public static int width { get; set; } = 480;
        public static int height { get; set; } = 800;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>The scene changes at the end of the frame; one not in the build is logged and the scene stays.</summary>
        public static void LoadLevel(int index) { Load(index, "with build index: " + index); }

        public static void LoadLevel(string name) { Load(Engine.IndexOf(name), "'" + name + "'"); }

        static void Load(int index, string scene)
        {
            if (Engine.Has(index)) Engine.pendingLevel = index;
            else Debug.LogError("Scene " + scene + " couldn't be loaded because it has not been added to the build settings");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in memory; written to the file the host gave on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        /// <summary>Starts from the file's values, or empty when there is no file.</summary>
        public static void Open(string path)
        {
            file = path;
            values = new Dictionary<string, int>();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.LastIndexOf('=');
                if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            if (values.TryGetValue(key, out int old) && old == value) return;
            values[key] = value;
            // Unity writes prefs to disk only on quit or PlayerPrefs.Save, not on each change.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }
}
