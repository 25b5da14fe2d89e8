using UnityEngine;
/// <summary>
/// 控制文字大小
/// </summary>
public class ScaleGoodUI : MonoBehaviour
{
    public bool lastScaleIsInt;
    public float scale = 1;
    public float yBase = 720;//在720的解析度已滿意大小
    RectTransform rectTransform;
    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        if (!rectTransform)
        {
            rectTransform = GetComponent<RectTransform>();
        }
        // Applies the scale right away instead of waiting for the next frame.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // With scale 1, 1080 rows gives 1.5. With lastScaleIsInt, halves round to even: 1.5
        // becomes 2, and 0.5 (360 rows) becomes 0.
        var newScale = scale * Screen.height / yBase;
        if (lastScaleIsInt)
        {
            newScale = Mathf.RoundToInt(newScale);
        }
        rectTransform.localScale = new Vector3(newScale, newScale, 1);
    }

}
