using UnityEngine;

namespace bgw
{
    /// <summary>
    /// The night-vision post effect on the camera, switched on and off through enabled. It is a
    /// renderer effect: on the engine stand-in it draws nothing.
    /// </summary>
    public class NightVisionEffect : MonoBehaviour
    {
    }
}
