/*
 * ScriptableObject asset that holds one name string and can be created from the editor asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SmallScene", menuName = "SmallScene/create")]
public class DataTest1 : ScriptableObject
{
    public string name;
}
