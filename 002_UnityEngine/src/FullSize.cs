using UnityEngine;
/// <summary>
/// Also runs in the editor, sizing the rect to the screen in pixels every frame.
/// </summary>
[ExecuteInEditMode]
public class FullSize : MonoBehaviour
{
    public RectTransform rectTransform;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
    }
}
