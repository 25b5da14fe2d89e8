using UnityEngine;

public static class sub
{
    /// <summary>
    /// The component when the object has one, otherwise a new one.
    /// </summary>
    public static T Keep<T>(this GameObject gameObject) where T : Component
    {
        var component = gameObject.GetComponent<T>();
        if (component)
        {
            return component;
        }
        return gameObject.AddComponent<T>();
    }
}
