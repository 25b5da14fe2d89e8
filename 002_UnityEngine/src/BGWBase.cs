using UnityEngine;

/// <summary>
/// Common MonoBehaviour base of the project's own (BGW) components; it adds nothing of its own.
/// </summary>
public class BGWBase : MonoBehaviour
{
}
