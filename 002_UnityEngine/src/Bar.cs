using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A UI bar (HP, reload, flamethrower) that shows value as the fill of an Image. The fill follows
/// value at speed (share of the full bar per second); DirectSet jumps to a value at once.
/// </summary>
public class Bar : MonoBehaviour
{
    public LockFloat value = new LockFloat();
    public Image fill;
    public float speed = 1;
    private float shown;

    /// <summary>
    /// Shows v, in the units of value (for example HP.V), without the follow.
    /// </summary>
    public void DirectSet(float v)
    {
        shown = Mathf.InverseLerp(value.min, value.max, v);
        fill.fillAmount = shown;
    }

    void Update()
    {
        shown = Mathf.MoveTowards(shown, value.Percent_01, speed * Time.deltaTime);
        fill.fillAmount = shown;
    }
}
