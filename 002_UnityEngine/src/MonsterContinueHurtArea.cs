/*
 * While a collider stays in this trigger, sends one message up its parent chain each physics step:
 * the fire message when Fire is set, else the laser message carrying this area when Laser is set,
 * else the plain continue-hurt message.
 */
using UnityEngine;
//怪物的持續傷害區
//用途:
//  控制怪物持續傷害區
//使用方式:
//	碰撞角色時傳送OnMonsterContinueHurt
// 註：需求碰撞體
public class MonsterContinueHurtArea : MonoBehaviour {

    [Header("火屬性")]
    public bool Fire=false;
    [Header("雷射屬性")]
    public bool Laser;

    private void OnTriggerStay2D(Collider2D C)
    {
        if (Fire)
        {
            C.SendMessageUpwards("OnMonsterFireContinueHurt",SendMessageOptions.DontRequireReceiver);
            return;
        }
        if (Laser)
        {
            C.SendMessageUpwards("OnMonsterLaserContinueHurt",this, SendMessageOptions.DontRequireReceiver);
            return;
        }
        C.SendMessageUpwards("OnMonsterContinueHurt", SendMessageOptions.DontRequireReceiver);
       

    }

    void Start()
    {

    }

    void Update()
    {

    }
}
