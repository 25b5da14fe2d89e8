/*
 * Each frame scales the RectTransform along one axis to Value.Percent_01 of its starting size.
 * InsideValueBar is shown only while that fraction is at or below ChangeTypeFillPercent_01.
 */
using UnityEngine;
using UnityEngine.UI;
using baseBgw;
public class ScaleBar : BGWBase {
    public RectTransform aRectTransform_AutoSet;
    public ScaleBy aScaleBy;
    public Image InsideValueBar;
    public float ChangeTypeFillPercent_01 = 0.1f;
    public Vector2 OriginSize;
    public LockFloat Value;

    // Start is called before the first frame update
    void Start () {
        aRectTransform_AutoSet = GetComponent<RectTransform> ();
        // Captured once, so each frame's size is a fraction of the starting size rather than
        // compounding.
        OriginSize = aRectTransform_AutoSet.sizeDelta;
    }

    // Update is called once per frame
    void Update () {
        switch (aScaleBy) {
            case ScaleBy.Width:
                aRectTransform_AutoSet.sizeDelta = new Vector2 (OriginSize.x * Value.Percent_01, OriginSize.y);
                break;
            case ScaleBy.Height:
                aRectTransform_AutoSet.sizeDelta = new Vector2 (OriginSize.x, OriginSize.y * Value.Percent_01);
                break;
        }
        // With the default 0.1, a value at 5% shows the inner bar and one at 30% hides it.
        if (Value.Percent_01 > ChangeTypeFillPercent_01) {
            GameObjectController.CheckSetActive (InsideValueBar.gameObject, false);
        } else {
            GameObjectController.CheckSetActive (InsideValueBar.gameObject, true);
        }
    }
}
