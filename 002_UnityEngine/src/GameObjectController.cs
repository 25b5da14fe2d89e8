using UnityEngine;

public static class GameObjectController
{
    /// <summary>
    /// Calls SetActive only when the state changes, so OnEnable/OnDisable do not run again for an
    /// object that is already in that state.
    /// </summary>
    public static void CheckSetActive(GameObject gameObject, bool active)
    {
        if (gameObject.activeSelf != active)
        {
            gameObject.SetActive(active);
        }
    }
}
