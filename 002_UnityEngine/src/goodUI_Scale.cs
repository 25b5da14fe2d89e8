/*
 * Runs in both edit and play mode to snap a UI element's size and position to even hundredths of a
 * unit. With fixScale it recomputes the element's scale so that its size times the top canvas
 * scale lands on such a value. With fixPosition it snaps the world position the same way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode()]
public class goodUI_Scale : MonoBehaviour
{
    public RectTransform topCanvasRectTransform;
    public Vector2 position;
    public Vector2 size;
    public Vector2 size2;
    public RectTransform rectTransform;
    public bool fixPosition, fixScale;
    public Image image;
    void Start()
    {
        topCanvasRectTransform = GetComponentInParent<Canvas>().GetComponent<RectTransform>();
        rectTransform = GetComponent<RectTransform>();
        image = GetComponent<Image>();
    }

    void Update()
    {
        if (fixScale)
        {
            var oldParent= this.transform.parent;
            // Detaching keeps the world transform, so localScale here holds the world scale until
            // the parent is restored.
            this.transform.SetParent(null);
            size =this.transform.localScale* rectTransform.sizeDelta* topCanvasRectTransform.localScale;

            var fixsize = (Vector3)size;
            fixsize.x = fixTo2(fixsize.x);
            fixsize.y = fixTo2(fixsize.y);
            fixsize.z = fixTo2(fixsize.z); ;
            var targetLocalScale =(Vector3) (rectTransform.sizeDelta*topCanvasRectTransform.localScale);

            var finallocal = new Vector3(fixsize.x / targetLocalScale.x, fixsize.y / targetLocalScale.y, this.transform.localScale.z);
            this.transform.localScale = finallocal;

            this.transform.SetParent(oldParent);
        }
        if (fixPosition) {
            var targetPosition = rectTransform.position;
            targetPosition.x = fixTo2(targetPosition.x);
            targetPosition.y = fixTo2(targetPosition.y);
            targetPosition.z = fixTo2(targetPosition.z);
            rectTransform.position = targetPosition;
        }
        position = rectTransform.position;
    }

    /// <summary>
    /// Rounds to two decimals, then moves an odd hundredths digit one step toward zero: 1.234 gives
    /// 1.23 and then 1.22, and -1.23 gives -1.22.
    /// </summary>
    float fixTo2(float v) {
        var rounded =(float) System.Math.Round(v,2);
        var remainder = (rounded * 100) % 2;

        return rounded-remainder*0.01f;
    }
}
