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
        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetInt(string name, int value) { values[name] = (float)value; }
        public void CopyPropertiesFromMaterial(Material mat) { foreach (var kv in mat.values) values[kv.Key] = kv.Value; }
        public bool SetPass(int pass) { return true; }
    }
}
