/*
 * Relays OnMonsterFireContinueHurt to the Target object by SendMessage, so Target needs a
 * receiver.
 */
using UnityEngine;


//用途:火焰傷害
//  傳送消息
public class FireHurt : MonoBehaviour
{
    public GameObject Target;

    public void OnMonsterFireContinueHurt()
    {
        Target.SendMessage("OnMonsterFireContinueHurt");
    }    

    void Start()
    {

    }

    void Update()
    {

    }
}
