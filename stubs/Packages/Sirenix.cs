// Stand-in for Odin Inspector (Sirenix.OdinInspector, Sirenix.Serialization): plain. A serialized
// ScriptableObject is a ScriptableObject whose dictionaries are kept with it.
namespace Sirenix.OdinInspector
{
    public class SerializedScriptableObject : UnityEngine.ScriptableObject { }
}

namespace Sirenix.Serialization
{
    public class OdinSerializeAttribute : System.Attribute { }
}
