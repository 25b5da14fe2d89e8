// Stand-in for the Unity engine's renderers, Camera, Light, CanvasGroup, Mesh, GL, GUI, ScreenCapture, SystemInfo, AnimationCurve and UIVertex: plain, values are kept, nothing is drawn (GUI keeps what OnGUI drew last, for the host).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        SrcAlpha = 5, OneMinusSrcAlpha = 10
    }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] bool ownMaterial; // a clone makes its own copy again
        public bool enabled = true;

        public Material sharedMaterial { get { return shared; } set { shared = value; ownMaterial = false; } }
        // As in Unity, reading material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!ownMaterial && shared != null) { shared = new Material(shared) { name = shared.name + " (Instance)" }; ownMaterial = true; }
                return shared;
            }
            set { sharedMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, Math.Max(0, value)); } }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            points[index] = position;
        }
        public Vector3 GetPosition(int index)
        {
            if (index < 0 || index >= points.Length) { Debug.LogError("LineRenderer.GetPosition index out of bounds!"); return Vector3.zero; }
            return points[index];
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, orthographicSize = 5f;
        public bool orthographic;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public int cullingMask = -1;

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

        // The viewport in screen pixels.
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public float aspect { get { var r = pixelRect; return r.height > 0 ? r.width / r.height : 1f; } }

        // Half the height seen at distance z in front of the camera (which looks along its local +z).
        float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        // z is the distance in front of the camera; a perspective camera with z 0 gives its own position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var r = pixelRect;
            float nx = (position.x - r.x) / r.width * 2f - 1f, ny = (position.y - r.y) / r.height * 2f - 1f, h = HalfHeight(position.z);
            return transform.position + transform.rotation * new Vector3(nx * h * aspect, ny * h, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var r = pixelRect;
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z), nx = local.x / (h * aspect), ny = local.y / h;
            return new Vector3(r.x + (nx + 1f) * 0.5f * r.width, r.y + (ny + 1f) * 0.5f * r.height, local.z);
        }
    }

    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        Vector4[] tans = new Vector4[0];
        Vector2[] uvs = new Vector2[0];
        Color[] cols = new Color[0];
        int[] tris = new int[0];

        public Vector3[] vertices
        {
            get { return (Vector3[])verts.Clone(); }
            set
            {
                if (value.Length > 0 && tris.Any(i => i >= value.Length)) { Debug.LogError("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array."); return; }
                verts = (Vector3[])value.Clone();
            }
        }
        public int[] triangles
        {
            get { return (int[])tris.Clone(); }
            set
            {
                if (value.Length % 3 != 0) { Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3."); return; }
                if (value.Any(i => i < 0 || i >= verts.Length)) { Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices."); return; }
                tris = (int[])value.Clone();
            }
        }
        public Color[] colors { get { return (Color[])cols.Clone(); } set { cols = Channel(value, cols, "colors"); } }
        public Color32[] colors32 { get { return cols.Select(c => (Color32)c).ToArray(); } set { colors = value?.Select(c => (Color)c).ToArray(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = Channel(value, uvs, "uv"); } }
        public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = Channel(value, norms, "normals"); } }
        public Vector4[] tangents { get { return (Vector4[])tans.Clone(); } set { tans = Channel(value, tans, "tangents"); } }

        // A per-vertex channel must be empty or as long as the vertices; otherwise Unity logs and keeps the old one.
        T[] Channel<T>(T[] value, T[] old, string what)
        {
            if (value == null || value.Length == 0) return new T[0];
            if (value.Length != verts.Length) { Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array."); return old; }
            return (T[])value.Clone();
        }

        public void Clear() { Clear(true); }
        public void Clear(bool keepVertexLayout)
        {
            verts = new Vector3[0]; norms = new Vector3[0]; tans = new Vector4[0]; uvs = new Vector2[0]; cols = new Color[0]; tris = new int[0];
        }
        public void RecalculateBounds() { }
    }

    public static class GL
    {
        public const int TRIANGLES = 4;
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex(Vector3 v) { }
        public static void Color(Color c) { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void MultMatrix(Matrix4x4 m) { }
    }

    public static class GUI
    {
        // What OnGUI drew in the last frame, kept for the host to show; nothing is drawn.
        internal static readonly List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();
        public static void DrawTexture(Rect position, Texture image)
        {
            if (image == null) { Debug.LogError("Cannot draw a null texture"); return; }
            drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
        }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }
        // Writes a blank (black) RGB PNG of the screen's size.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            int w = Screen.width * Math.Max(1, superSize), h = Screen.height * Math.Max(1, superSize);
            try
            {
                using (var file = File.Create(filename))
                {
                    file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                    var ihdr = new byte[13];
                    Int(ihdr, 0, w); Int(ihdr, 4, h);
                    ihdr[8] = 8; ihdr[9] = 2;
                    Chunk(file, "IHDR", ihdr);
                    var raw = new MemoryStream();
                    using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                    {
                        var row = new byte[1 + w * 3];
                        for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
                    }
                    Chunk(file, "IDAT", raw.ToArray());
                    Chunk(file, "IEND", new byte[0]);
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Debug.LogError("Failed to store screen shot (" + filename + "): " + e.Message);
            }
        }

        static void Int(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[12 + data.Length];
            Int(buf, 0, data.Length);
            for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
            data.CopyTo(buf, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Int(buf, 8 + data.Length, (int)~crc);
            s.Write(buf, 0, buf.Length);
        }
    }

    public static class SystemInfo
    {
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public AnimationCurve() : this(new Keyframe[0]) { }

        public Keyframe[] keys { get { return (Keyframe[])m_Keys.Clone(); } set { m_Keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); } }

        // Between two keys the curve follows Unity's cubic Hermite by their tangents (straight when the
        // tangents are the slope); outside the keys it holds the end values.
        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            var last = m_Keys[m_Keys.Length - 1];
            if (time >= last.time) return last.value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe a = m_Keys[i - 1], b = m_Keys[i];
            float dt = b.time - a.time;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent) || dt <= 0f) return a.value;
            float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * b.inTangent * dt;
        }
    }

    [Serializable]
    public struct UIVertex
    {
        public Vector3 position, normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0, uv1;
    }
}
