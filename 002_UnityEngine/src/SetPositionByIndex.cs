using UnityEngine;

/// <summary>
/// A marker that sits on one of several places: setting Index moves it to Positions[Index] at once.
/// </summary>
public class SetPositionByIndex : MonoBehaviour
{
    public Transform[] Positions;
    private int index;

    public int Index
    {
        get
        {
            return index;
        }
        set
        {
            index = value;
            transform.position = Positions[index].position;
        }
    }
}
