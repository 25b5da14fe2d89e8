/*
 * While Enabled, sends OnStampede with Owner to the entering collider's own object, not its
 * parents.
 */
using UnityEngine;



//用途： 怪物被踩到後的浮空攻擊區
//使用方式:
//  放於怪物的浮空碰撞體附近
public class StampedeArea : MonoBehaviour
{
    public bool Enabled = true;
    public PlayerControl Owner;//擁有者

    void OnTriggerEnter2D(Collider2D C)
    {
        if (!Enabled)
        {
            return;
        }
        C.SendMessage("OnStampede", Owner, SendMessageOptions.DontRequireReceiver);        
    }
}
