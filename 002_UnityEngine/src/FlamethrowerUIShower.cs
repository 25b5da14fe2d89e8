using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlamethrowerUIShower : MonoBehaviour
{
    public Bar ContetntBar;
    // Start is called before the first frame update
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
