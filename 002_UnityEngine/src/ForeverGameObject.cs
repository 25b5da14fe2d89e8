/*
 * Keeps an object's active state in DataCenter's bool table under the object's name, so the state
 * carries across scene loads. BGWStart records the current state the first time (if DoInitialize
 * is set) or applies the stored one. BGWUpdate then enforces either the stored flag or, when
 * ResidentScene is set, whether scene.Name matches it. The enable and disable hooks write true or
 * false back to the table.
 */
using UnityEngine;

//用於常駐物件
public class ForeverGameObject : MonoBehaviour
{
    public bool DoInitialize = true;
    //如果不是空值會，會以加載場景來和場景名稱進行比對，只要是此場景的名稱，物件就會顯示
    public string ResidentScene;

    public void BGWStart()
    {
        // Objects that share a name share one entry.
        if (!DataCenter.GlobalDataBoolTable.ContainsKey(name))
        {
            if (DoInitialize)
            {
                DataCenter.GlobalDataBoolTable[name] = gameObject.activeSelf;
            }
        }
        else
        {
            if (DataCenter.GlobalDataBoolTable[name] == true)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void BGWUpdate()
    {
        if (string.IsNullOrEmpty(ResidentScene))
        {
            if (DataCenter.GlobalDataBoolTable.ContainsKey(name))
            {
                // With DoInitialize off and no entry, nothing is enforced here.
                GameObjectController.CheckSetActive(gameObject, DataCenter.GlobalDataBoolTable[name]);
            }
        }
        else
        {
            GameObjectController.CheckSetActive(gameObject, scene.Name == ResidentScene);
        }
    }

    public void OnBGWDisable()
    {
        DataCenter.GlobalDataBoolTable[name] = false;
    }

    public void OnBGWEnable()
    {
        DataCenter.GlobalDataBoolTable[name] = true;
    }

    // Start is called before the first frame update
    private void Start()
    {
    }
}
