// Stand-in for Unity's static services: Time, Debug, Application, Screen, Input, Resources.
// The host's loop (EngineHost.Loop) advances time and feeds input; game code only reads them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Lines are kept here, newest 500 only, not printed, unlike Unity, which writes them to
        /// the console.
        /// </summary>
        public static readonly List<string> log = new List<string>();

        static void Write(string kind, object message)
        {
            string line = kind + message;
            log.Add(line);
            if (log.Count > 500) log.RemoveAt(0);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogError(object message) { Write("error: ", message); }
    }

    public static class Application
    {
        /// <summary>
        /// Always false in this stub, unlike Unity, which gives true when running inside the
        /// Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "bike-game-data");
    }

    public static class Screen
    {
        public static int width = 640;
        public static int height = 1136;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return s_assets.TryGetValue(path, out asset) ? asset : null;
        }
    }
}
