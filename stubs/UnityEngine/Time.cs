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
        public static float timeSinceLevelLoad { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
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
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        /// <summary>
        /// Prints only the exception's type, its message and the file and line of its top frame,
        /// unlike Unity, which logs the exception with its whole stack trace.
        /// </summary>
        public static void LogException(Exception e)
        {
            var at = new System.Diagnostics.StackTrace(e, true).GetFrame(0);
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + (at != null && at.GetFileName() != null ? " (at " + Path.GetFileName(at.GetFileName()) + ":" + at.GetFileLineNumber() + ")" : ""));
        }
        /// <summary>
        /// Draws nothing in this stub and ignores the color and duration, unlike Unity, which shows
        /// the line in the Scene view (and in the Game view with gizmos on); DrawRay below is the
        /// same.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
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
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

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
}
