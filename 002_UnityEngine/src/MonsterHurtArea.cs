/*
 * Delivers an Attack once to each collider that enters this trigger. Colliders in ignorez,
 * including the attacker's whole hierarchy when ignoreAttacker is set, and colliders on ground or
 * sense layers are skipped. A key built from both objects' paths and instance IDs is recorded in
 * attacked, so a target is hit only once until OnEnable clears the list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

//用途:
//	怪物碰撞體
//	被觸碰者以 OnMonsterHurt傳PlayerControl
//使用方式:
//	子物件MonsterHurtArea功能:碰撞被攻擊者時傳送OnMonsterHurt
//	*需求:碰撞體

public class MonsterHurtArea : MonoBehaviour
{
    public Attack attack;
    public bool ignoreAttacker=true;
    [Header("忽略的對象")]
    public List<GameObject> ignorez=new List<GameObject>();
    [Header("持續傷害")]
    public bool HurtStay;

    public List<string> attacked = new List<string>();//射中陣列
    void OnTriggerEnter2D(Collider2D C)
    {
        for(int i = 0; i < ignorez.Count;i++)
        {
            GameObject ignoreItem = ignorez[i];
            if (C.gameObject == ignoreItem)
            {
                return;
            }
        }

        if ((C.gameObject.layer == LayerMap.SenseArea
             || C.gameObject.layer == LayerMap.Ground
             || C.gameObject.layer == LayerMap.PenetrateGround
             || C.gameObject.layer == LayerMap.PenetrateAirGround))
        {
            return;
        }
        PlayerControl aPlayerControl = attack.Attacker.GetComponent<PlayerControl>();
        // The key pairs this area's path and ID with the target's, so hitting two child colliders
        // of one monster records two keys, while re-entering the same collider records nothing
        // new.
        string hitKey = GameManager.GetGameObjectPath(transform) + "::" + gameObject.GetInstanceID() + "::"+ GameManager.GetGameObjectPath(C.transform) + "::" + C.gameObject.GetInstanceID();

        if (!attacked.Contains(hitKey))
        {
            attacked.Add(hitKey);
            // With DontUpperSend on the collider the messages go only to that object; without it
            // they travel up to its parents. OnMonsterHurt is sent only when the attacker has a
            // PlayerControl, but OnMonsterHurt2 always follows Attack.register.
            if (C.GetComponent<DontUpperSend>())
            {
                if (aPlayerControl)
                {
                    aPlayerControl.isAttackEffect = true;
                    C.SendMessage("OnMonsterHurt", aPlayerControl, SendMessageOptions.DontRequireReceiver);
                }
                Attack.register(attack);
                C.SendMessage("OnMonsterHurt2", attack, SendMessageOptions.DontRequireReceiver);
            } else
            {
                if (aPlayerControl)
                {
                    aPlayerControl.isAttackEffect = true;
                    C.SendMessageUpwards("OnMonsterHurt", aPlayerControl, SendMessageOptions.DontRequireReceiver);
                }
                Attack.register(attack);
                C.SendMessageUpwards("OnMonsterHurt2", attack, SendMessageOptions.DontRequireReceiver);
            }
            
        }        
    }

    void OnTriggerStay2D(Collider2D C)
    {
        if (HurtStay)
        {
            OnTriggerEnter2D(C);
        }
    }

    private void Start()
    {
        if (ignoreAttacker)
        {
            // The true argument includes inactive children, so attacker parts enabled later are
            // ignored as well.
            var attackerTransforms = attack.Attacker.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < attackerTransforms.Length; i++)
            {
                ignorez.Add(attackerTransforms[i].gameObject);
            }
        }
    }


    private void OnEnable()
    {
        // Clearing here lets a re-enabled area hit the same targets again.
        attacked.Clear();
    }
}
