using UnityEngine;

/// <summary>
/// A prop of the scene. Mimesis shows one as its disguise and hides it when the monster appears.
/// </summary>
public class SceneItem : MonoBehaviour
{
}
