// Stand-in for Unity's Application, Screen, SystemInfo, Time, Random and Debug: a desktop player on a
// 2048x1536 landscape screen, 60 frames a second, seedable random numbers, log lines to EngineHost.Log.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3,
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static int targetFrameRate { get; set; }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(EngineHost.PersistentDataPath);
                return EngineHost.PersistentDataPath;
            }
        }

        // No browser here: the URL is printed.
        public static void OpenURL(string url)
        {
            EngineHost.Log.WriteLine("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        public static int width { get { return 2048; } }
        public static int height { get { return 1536; } }
        public static float dpi { get { return 264f; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Stable per machine: a hash of the machine id (or of the machine name).
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        internal static System.Random s_random = new System.Random(0);

        // The maximum is excluded, as in Unity's integer Range.
        public static int Range(int min, int max)
        {
            return max <= min ? min : s_random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Log.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            EngineHost.Log.WriteLine("Warning: " + message);
        }
    }
}
