// Stand-in for the Unity engine's Input: keys, buttons, axes and the mouse as the host holds them for the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        static HashSet<int> mouseNow = new HashSet<int>(), mouseBefore = new HashSet<int>();

        internal static void BeginFrame()
        {
            before = now;
            now = new HashSet<KeyCode>(EngineHost.HeldKeys);
            mouseBefore = mouseNow;
            mouseNow = new HashSet<int>(EngineHost.HeldMouseButtons);
        }

        public static bool GetKey(KeyCode key) { return now.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }

        // Unity's key names: "a", "1", "space", "return", "escape", "left shift", "up", "[1]", "f1", ...
        public static KeyCode KeyFromName(string name)
        {
            switch (name)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.KeypadEnter;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left ctrl": return KeyCode.LeftControl;
                case "right ctrl": return KeyCode.RightControl;
                case "left alt": return KeyCode.LeftAlt;
                case "right alt": return KeyCode.RightAlt;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (name.Length == 3 && name[0] == '[' && char.IsDigit(name[1])) return KeyCode.Keypad0 + (name[1] - '0');
            KeyCode key;
            if (Enum.TryParse(name.Replace(" ", ""), true, out key)) return key;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        // The default input manager's axes and buttons.
        public static float GetAxis(string axisName)
        {
            float set;
            // A value the host has set for the axis comes first; otherwise Horizontal and Vertical
            // jump at once to -1, 0 or 1 from arrows and WASD, without the gradual ramp and
            // joystick input of Unity's default axes.
            if (EngineHost.Axes.TryGetValue(axisName, out set)) return set;
            switch (axisName)
            {
                case "Horizontal": return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
                case "Vertical": return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1 : 0);
                case "Mouse ScrollWheel": return 0;
            }
            // Unknown axis names give 0 here, while Unity throws an ArgumentException for an axis
            // that is not set up.
            return 0;
        }

        static KeyCode[] ButtonKeys(string buttonName)
        {
            switch (buttonName)
            {
                case "Submit": return new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.JoystickButton0 };
                case "Cancel": return new[] { KeyCode.Escape, KeyCode.JoystickButton1 };
                case "Jump": return new[] { KeyCode.Space };
                case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
                case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
                case "Fire3": return new[] { KeyCode.LeftShift, KeyCode.Mouse2 };
            }
            // The project's input settings name further buttons after the key they stand for ("e", "space").
            return new[] { KeyFromName(buttonName) };
        }
        public static bool GetButtonDown(string buttonName) { foreach (var k in ButtonKeys(buttonName)) if (GetKeyDown(k)) return true; return false; }

        public static bool GetMouseButton(int button) { return mouseNow.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return mouseNow.Contains(button) && !mouseBefore.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return !mouseNow.Contains(button) && mouseBefore.Contains(button); }
        public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }
    }
}
