// Stand-in for the Unity engine's platform statics (UnityEngine): the host sets the platform, device
// and screen. The data folders lie in the host's data folder as on the device, CaptureScreenshot
// writes the renderer stand-in's picture, and PlayerPrefs are kept in prefs.txt there.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

    public static class SystemInfo
    {
        public static string deviceModel { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
        public static float dpi { get; internal set; }
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; }
        public static string persistentDataPath { get; internal set; }
        public static string temporaryCachePath { get; internal set; }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        /// <summary>A relative path is taken from persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            var path = Path.GetFullPath(Path.Combine(persistentDataPath, filename));
            if (!Directory.Exists(Path.GetDirectoryName(path)))
            {
                Debug.LogError("CaptureScreenshot: no folder for " + path);
                return;
            }
            File.WriteAllText(path, Engine.Picture());
            Debug.Log("CaptureScreenshot: " + path);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Lines of "i key value" for ints and "s key value" for strings.</summary>
        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var part = line.Split(' ', 3);
                values[part[1]] = part[0] == "i" ? (object)int.Parse(part[2]) : part[2];
            }
        }

        public static void Save()
        {
            File.WriteAllLines(file, values.Select(v => (v.Value is int ? "i " : "s ") + v.Key + " " + v.Value));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }
}
