// Stand-in for the Unity engine's Color, Color32 and ColorUtility: plain, only the members the game calls.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color blue => new Color(0f, 0f, 1f, 1f);
        public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f, 1f);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public static Color operator +(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
        public static Color operator *(Color a, float b) => new Color(a.r * b, a.g * b, a.b * b, a.a * b);
        public static Color operator *(float b, Color a) => new Color(a.r * b, a.g * b, a.b * b, a.a * b);

        public static bool operator ==(Color lhs, Color rhs) => (Vector4)lhs == (Vector4)rhs;
        public static bool operator !=(Color lhs, Color rhs) => !(lhs == rhs);

        public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);

        public override bool Equals(object other) => other is Color c && Equals(c);
        /// <summary>
        /// Compares with ==, so a NaN channel makes a color unequal to itself, while Unity's Equals
        /// uses float.Equals, which counts NaN as equal.
        /// </summary>
        public bool Equals(Color other) => r == other.r && g == other.g && b == other.b && a == other.a;
        public override int GetHashCode() => ((Vector4)this).GetHashCode();

        public override string ToString()
            => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);

        public static implicit operator Color32(Color c)
            => new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));

        private static byte ToByte(float f) => (byte)Mathf.Round(Mathf.Clamp01(f) * 255f);
    }

    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = default;
            if (string.IsNullOrEmpty(htmlString)) return false;
            string hex;
            if (htmlString[0] == '#') hex = htmlString.Substring(1);
            else
            {
                hex = NamedColor(htmlString.ToLowerInvariant());
                if (hex == null) return false;
            }
            foreach (char ch in hex)
                if (!Uri.IsHexDigit(ch)) return false;
            byte r, g, b, a = 255;
            switch (hex.Length)
            {
                case 3:
                case 4:
                    r = Nibble(hex[0]); g = Nibble(hex[1]); b = Nibble(hex[2]);
                    if (hex.Length == 4) a = Nibble(hex[3]);
                    break;
                case 6:
                case 8:
                    r = Byte(hex, 0); g = Byte(hex, 2); b = Byte(hex, 4);
                    if (hex.Length == 8) a = Byte(hex, 6);
                    break;
                default:
                    return false;
            }
            color = new Color32(r, g, b, a);
            return true;
        }

        private static byte Nibble(char c) { int v = Convert.ToInt32(c.ToString(), 16); return (byte)(v * 17); }
        private static byte Byte(string s, int i) => Convert.ToByte(s.Substring(i, 2), 16);

        private static string NamedColor(string name)
        {
            switch (name)
            {
                case "red": return "ff0000ff";
                case "cyan": return "00ffffff";
                case "blue": return "0000ffff";
                case "darkblue": return "0000a0ff";
                case "lightblue": return "add8e6ff";
                case "purple": return "800080ff";
                case "yellow": return "ffff00ff";
                case "lime": return "00ff00ff";
                case "fuchsia": return "ff00ffff";
                case "white": return "ffffffff";
                case "silver": return "c0c0c0ff";
                case "grey": return "808080ff";
                case "black": return "000000ff";
                case "orange": return "ffa500ff";
                case "brown": return "a52a2aff";
                case "maroon": return "800000ff";
                case "green": return "008000ff";
                case "olive": return "808000ff";
                case "navy": return "000080ff";
                case "teal": return "008080ff";
                case "aqua": return "00ffffff";
                case "magenta": return "ff00ffff";
                default: return null;
            }
        }

        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}", c.r, c.g, c.b);
        }
    }
}
