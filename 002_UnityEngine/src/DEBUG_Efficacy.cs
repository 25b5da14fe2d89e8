/*
 * Logs a warning on every frame whose rate, computed as one over GameTime.delta, is at or below
 * WarningLowFPS.
 */
using UnityEngine;

public class DEBUG_Efficacy : MonoBehaviour
{
    public float WarningLowFPS = 15;

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        float fps = 1 / GameTime.delta;
        if (WarningLowFPS >= fps)
        {
            Debug.LogWarning("FPS過低，已經低於" + fps.ToString("0.0"));
        }
    }
}
