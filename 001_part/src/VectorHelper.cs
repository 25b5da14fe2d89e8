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

    /// <summary>
    /// The direction of v in the xy plane as a z rotation: degrees from the x axis towards the y
    /// axis, -180..180.
    /// </summary>
    public static float GetZRotationAngle(Vector3 v)
    {
        return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Keeps the length of v and points it at angle degrees.
    /// </summary>
    public static Vector2 SetDirection(Vector2 v, float angle)
    {
        return CreateVector2DByRotateAndLength(angle, v.magnitude);
    }

    /// <summary>
    /// x and y from takeXY, z from keepZ (for example to move a camera without changing its depth).
    /// </summary>
    public static Vector3 getXyAndNoChangeZ(Vector3 keepZ, Vector3 takeXY)
    {
        return new Vector3(takeXY.x, takeXY.y, keepZ.z);
    }
}
