/*
 * Forwards shooting and unarmed attacks to the PlayerControl on the same GameObject, and in Start
 * gives it a shot Attack that deals 1 damage and has no property.
 */
using UnityEngine;

public class PlayerControl_Carter : MonoBehaviour
{
    PlayerControl aPlayerControl;
    public void PersonalCharacteristics()
    {
        aPlayerControl.LoadShotFunction();
        aPlayerControl.ShotAndLightFunction();
    }
    public void Shot()
    {
        aPlayerControl.Shot_OneShotOneLoad_BoxType();
    }
    public void UnarmedAttack()
    {
        aPlayerControl.AttackAccordingArea();
    }
    void Start()
    {
        // The other methods use this reference, so they need Start to have run first.
        aPlayerControl = GetComponent<PlayerControl>();

        aPlayerControl.shotAttck = new Attack()
        {
            Attacker = aPlayerControl.gameObject,
            hurt = 1,
            property = Attack.Property.none,
            type = Attack.Type.shot
        };
    }
    void Update()
    {
    }
}
