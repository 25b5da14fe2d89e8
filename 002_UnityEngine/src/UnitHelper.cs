using UnityEngine;

public static class UnitHelper
{
    /// <summary>
    /// Turns a unit towards a point by its x scale: scaleX faces right, -scaleX faces left. A target
    /// straight above or below leaves the facing as it is.
    /// </summary>
    public static void faceTo(Transform transform, Vector3 target, float scaleX)
    {
        tre.Set(transform);
        if (target.x > transform.position.x)
        {
            tre.xLocalScale = scaleX;
        }
        else if (target.x < transform.position.x)
        {
            tre.xLocalScale = -scaleX;
        }
    }
}
