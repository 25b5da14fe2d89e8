// Stand-in for the Unity engine's Material and Shader: plain, they keep their values and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { CopyPropertiesFromMaterial(source); shader = source.shader; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return values.TryGetValue("_MainTex", out var t) ? (Texture)t : null; } set { values["_MainTex"] = value; } }
        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInt(string name, int value) { values[name] = (float)value; }
        public Color GetColor(string name) { return values.TryGetValue(name, out var v) ? (Color)v : Color.white; }
        public float GetFloat(string name) { return values.TryGetValue(name, out var v) ? (float)v : 0f; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public bool HasProperty(string name) { return values.ContainsKey(name); }
        public void CopyPropertiesFromMaterial(Material mat) { foreach (var kv in mat.values) values[kv.Key] = kv.Value; }
        public bool SetPass(int pass) { return true; }
    }
}
