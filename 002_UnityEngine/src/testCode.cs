using UnityEngine;

public class testCode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
        // Prints formatted prices from 0.00 to 9.95 in steps of 0.05.
        for(int I = 0; I < 1000; I += 5)
        {
            print(RemoveAd.getShowPriceWithSign((I/100f).ToString()));
        }
        
    }
}
