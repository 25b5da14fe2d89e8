// Stand-in for the Unity engine's Screen, Resolution and Cursor: plain. The display's resolutions come
// from the setting UNITY_SCREEN_RESOLUTIONS ("1024x768,1920x1080"), so that a run and a test choose them.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        static int w = -1, h;

        public static Resolution[] resolutions
        {
            get
            {
                var setting = Environment.GetEnvironmentVariable("UNITY_SCREEN_RESOLUTIONS");
                if (string.IsNullOrEmpty(setting)) setting = "800x600,1024x768,1280x720,1366x768,1920x1080";
                return setting.Split(',').Select(s => s.Trim().Split('x'))
                    .Select(p => new Resolution { width = int.Parse(p[0]), height = int.Parse(p[1]), refreshRate = 60 }).ToArray();
            }
        }
        public static int width { get { Init(); return w; } }
        public static int height { get { Init(); return h; } }
        public static bool fullScreen { get; set; }

        static void Init()
        {
            if (w > 0) return;
            var r = resolutions;
            w = r[r.Length - 1].width;
            h = r[r.Length - 1].height;
        }

        public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 0); }
        /// <summary>
        /// The refresh rate is ignored and the new size holds at once, whereas Unity applies a
        /// resolution change when the frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            w = width;
            h = height;
            fullScreen = fullscreen;
        }

        internal static void Reset() { w = -1; fullScreen = false; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static Texture2D texture { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { Cursor.texture = texture; }
    }
}
