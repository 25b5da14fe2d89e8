using UnityEngine;

/// <summary>
/// A numbered list of objects that flow scripts open and close by index.
/// </summary>
public class GameObjectContainer : MonoBehaviour
{
    public GameObject[] GameObjectz;
}
