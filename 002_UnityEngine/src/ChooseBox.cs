using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One choice entry of the AVG choice menu: the text of the choice and the image whose sprite
/// shows whether it is chosen.
/// </summary>
public class ChooseBox : MonoBehaviour
{
    public Text text;
    public Image image;
}
