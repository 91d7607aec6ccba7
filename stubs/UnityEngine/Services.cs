// Stand-in for the Unity engine's static services: Application, Debug, Time, Random, Input,
// PlayerPrefs (kept in a file that the host names), Resources (blank placeholder art) and Social.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>What the host sees of OpenURL and Quit.</summary>
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested;

        public static void LoadLevel(int index) => Engine.RequestLoad(index);
        public static void LoadLevel(string name) => Engine.RequestLoad(Engine.SceneIndex(name));
        public static void OpenURL(string url) { openedUrls.Add(url); Console.WriteLine("[OpenURL] " + url); }
        /// <summary>
        /// Only records the request and prints a line; Unity's Quit closes the running player.
        /// </summary>
        public static void Quit() { quitRequested = true; Console.WriteLine("[Quit]"); }
    }

    public static class Debug
    {
        public static bool isDebugBuild = false;
        /// <summary>Every line logged, for the host and tests to read.</summary>
        public static readonly List<string> lines = new List<string>();

        static void Write(string kind, object message)
        {
            string line = kind + (message == null ? "Null" : message.ToString());
            lines.Add(line);
            Console.WriteLine(line);
        }
        public static void Log(object message) => Write("[Log] ", message);
        public static void LogWarning(object message) => Write("[Warning] ", message);
        public static void LogError(object message) => Write("[Error] ", message);
    }

    public static class Time
    {
        /// <summary>Every frame is 1/60 s.</summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        /// <summary>Seeds the generator, as the host may.</summary>
        public static int seed { set => generator = new System.Random(value); }
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
        /// <summary>
        /// NextDouble is below 1, so max itself never comes back here, unlike Unity, whose float
        /// Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>The host presses a key; it reads as down until the frame ends.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>The file the values are kept in; setting it reads what the file holds.</summary>
        public static string path
        {
            set
            {
                file = value;
                values.Clear();
                if (file == null || !File.Exists(file)) return;
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] p = line.Split('\t');
                    if (p.Length < 3) continue;
                    string text = Uri.UnescapeDataString(p[2]);
                    values[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                }
            }
        }

        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int ? "i" : "s") + "\t"
                + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }

    public static class Resources
    {
        /// <summary>Art is blank placeholders: an asset of the asked type named after the path's last part.</summary>
        public static Object Load(string path, Type type)
        {
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return asset;
        }
        public static Object GetBuiltinResource(Type type, string path) => Load(Path.GetFileNameWithoutExtension(path), type);
    }

    public static class Social
    {
        /// <summary>The platform in use; until one is activated, a local one with nobody signed in.</summary>
        static ISocialPlatform active;
        public static ISocialPlatform Active { get => active ??= new LocalPlatform(); set => active = value; }
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

        class LocalPlatform : ISocialPlatform, ILocalUser
        {
            public ILocalUser localUser => this;
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
            public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}
