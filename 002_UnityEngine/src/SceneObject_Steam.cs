using UnityEngine;

/// <summary>
/// A steam jet of the scene. The boss hand (HandAttack) stops when it reaches the steam in its Big
/// state.
/// </summary>
public class SceneObject_Steam : MonoBehaviour
{
    public enum State
    {
        Big,
    }

    public State state;
}
