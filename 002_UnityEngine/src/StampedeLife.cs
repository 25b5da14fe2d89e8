/*
 * Passes an OnStampede message on to parents as OnLifeStampede, with no receiver required.
 */
using UnityEngine;

public class StampedeLife : MonoBehaviour
{
    void OnStampede()
    {
        SendMessageUpwards("OnLifeStampede",SendMessageOptions.DontRequireReceiver);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
