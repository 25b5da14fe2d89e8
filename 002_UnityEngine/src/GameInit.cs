using UnityEngine;

public class GameInit : MonoBehaviour
{
    private void Awake()
    {
        // Runs in Awake so the chapter value is in the table before other objects' Start.
        DataCenter.setOrAddValueForFloatTable("ep" , f.LoadFloat("ep"));
        print("將本地存檔EP設定到DC=>當前章節(EP)為:"+f.LoadFloat("ep"));
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
