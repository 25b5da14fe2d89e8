/*
 * Hides its own game object when Over is called.
 */
using UnityEngine;

public class Monster3JumpFace : MonoBehaviour
{
    public void Over()
    {
        
        gameObject.SetActive (false);

    }


    void Start()
    {
    }

    void Update()
    {
        
    }
}
