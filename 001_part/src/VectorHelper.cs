using UnityEngine;

public static class VectorHelper
{
    /// <summary>
    /// The angle is in degrees, counted from the x axis towards the y axis.
    /// </summary>
    public static Vector2 CreateVector2DByRotateAndLength(float angle, float length)
    {
        float rad = angle * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(rad), Mathf.Sin(rad)) * length;
    }

    /// <summary>
    /// Keeps the direction; a zero vector stays zero.
    /// </summary>
    public static Vector3 SetLength(this Vector3 v, float length)
    {
        return v.normalized * length;
    }
}
