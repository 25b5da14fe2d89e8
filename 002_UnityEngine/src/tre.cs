using UnityEngine;

/// <summary>
/// Transform editor: Set a transform once, then read or write single components of it.
/// Positions are world (xPos) or local (xLocalPos); zAngle is the world z rotation in degrees.
/// </summary>
public static class tre
{
    private static Transform target;

    public static void Set(Transform transform)
    {
        target = transform;
    }

    public static float xPos
    {
        get
        {
            return target.position.x;
        }
        set
        {
            Vector3 p = target.position;
            p.x = value;
            target.position = p;
        }
    }

    public static float yPos
    {
        get
        {
            return target.position.y;
        }
        set
        {
            Vector3 p = target.position;
            p.y = value;
            target.position = p;
        }
    }

    public static float xLocalPos
    {
        get
        {
            return target.localPosition.x;
        }
        set
        {
            Vector3 p = target.localPosition;
            p.x = value;
            target.localPosition = p;
        }
    }

    public static float yLocalPos
    {
        get
        {
            return target.localPosition.y;
        }
        set
        {
            Vector3 p = target.localPosition;
            p.y = value;
            target.localPosition = p;
        }
    }

    /// <summary>
    /// The facing flip: negative mirrors the object horizontally.
    /// </summary>
    public static float xLocalScale
    {
        get
        {
            return target.localScale.x;
        }
        set
        {
            Vector3 s = target.localScale;
            s.x = value;
            target.localScale = s;
        }
    }

    public static float zAngle
    {
        get
        {
            return target.eulerAngles.z;
        }
        set
        {
            Vector3 e = target.eulerAngles;
            e.z = value;
            target.eulerAngles = e;
        }
    }
}
