// Stand-in for the Unity engine's Time, Debug and Application: plain, only what the game calls.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get { return time; } }
        public static int frameCount { get { return EngineHost.FrameCount; } }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
            unscaledTime += step;
            timeSinceLevelLoad += deltaTime;
        }
        internal static void ResetClock()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = timeSinceLevelLoad = 0;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e)
        {
            var at = new System.Diagnostics.StackTrace(e, true).GetFrame(0);
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + (at != null && at.GetFileName() != null ? " (at " + Path.GetFileName(at.GetFileName()) + ":" + at.GetFileLineNumber() + ")" : ""));
        }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
    }

    public static class Application
    {
        // The save folder and the system language come from settings, so that a run and a test choose their own.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.CurrentDirectory, "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                var setting = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
                return Enum.TryParse(setting, out lang) ? lang : SystemLanguage.English;
            }
        }
        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform p;
                return Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out p) ? p : RuntimePlatform.WindowsPlayer;
            }
        }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version { get { return "1.0"; } }
        public static NetworkReachability internetReachability
        {
            get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_WEB_BASE")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        // Nothing leaves this machine: the address is only reported.
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            if (EngineHost.QuitRequested) return;
            EngineHost.QuitRequested = true;
            PlayerPrefs.Save();
            Console.WriteLine("Application.Quit");
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
}
