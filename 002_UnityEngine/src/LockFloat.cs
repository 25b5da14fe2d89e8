using UnityEngine;

/// <summary>
/// A float kept within min..max (HP, ammo, heal items). Setting V clamps it; changing min or max
/// directly does not touch V, SetLock does.
/// </summary>
[System.Serializable]
public class LockFloat
{
    public float min;
    public float max;
    [SerializeField]
    private float v;

    public float V
    {
        get
        {
            return v;
        }
        set
        {
            v = Mathf.Clamp(value, min, max);
        }
    }

    /// <summary>
    /// V as a share of the range: 0 at min, 1 at max. Setting 1 fills it to max.
    /// </summary>
    public float Percent_01
    {
        get
        {
            return Mathf.InverseLerp(min, max, v);
        }
        set
        {
            V = Mathf.Lerp(min, max, value);
        }
    }

    /// <summary>
    /// Sets the range and clamps V into it.
    /// </summary>
    public void SetLock(float min, float max)
    {
        this.min = min;
        this.max = max;
        V = v;
    }
}
