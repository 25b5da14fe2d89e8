using System;

/// <summary>
/// A closed interval from Start to End.
/// </summary>
[Serializable]
public class Range
{
    public float Start;
    public float End;

    /// <summary>
    /// The smaller number becomes Start, whatever the order.
    /// </summary>
    public void SetRangeByTwoNumber(float a, float b)
    {
        Start = Math.Min(a, b);
        End = Math.Max(a, b);
    }

    public bool In(float v)
    {
        return Start <= v && v <= End;
    }

    public static bool In(float a, float v, float b)
    {
        var range = new Range();
        range.SetRangeByTwoNumber(a, b);
        return range.In(v);
    }
}
