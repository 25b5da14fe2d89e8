using UnityEngine;
using baseBgw;
/// <summary> 在游戏物体上显示UI </summary>
public class UIOnGameObject : MonoBehaviour {
    public GameObject aGameObject;

    // Start is called before the first frame update
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        // Puts this UI element at the screen position of aGameObject every frame. This only lines
        // up on a canvas that uses screen pixels.
        transform.position = Camera.main.WorldToScreenPoint (aGameObject.transform.position);
    }

}
