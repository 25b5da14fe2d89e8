/*
 * When the world x scale turns negative, negates tre's x local scale each late update.
 */
using UnityEngine;

public class NoTurn : MonoBehaviour
{

    void Start()
    {
        
    }

    private void LateUpdate()
    {
        if (transform.lossyScale.x < 0)
        {
            tre.Set(transform);
            tre.xLocalScale = -tre.xLocalScale;
        }
    }
}
