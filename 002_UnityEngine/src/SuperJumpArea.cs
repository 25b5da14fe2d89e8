/*
 * Lets another player super jump off the owner of this trigger. On each physics step that a
 * different PlayerControl able to super jump is inside, the owner's animation state decides the
 * result. A full "pull" state calls pullSuperJump, "push" calls pushSuperJump, and either one then
 * calls the owner's OverLetSuperJump.
 */
using UnityEngine;

public class SuperJumpArea : MonoBehaviour
{
    public PlayerControl PlayerControl;
    private void OnTriggerStay2D(Collider2D collision)
    {
        PlayerControl aPlayerControl = collision.GetComponent<PlayerControl>();
        if (aPlayerControl)
        {
            // The inequality check excludes the owner, so a player cannot trigger a jump from its
            // own area.
            if (aPlayerControl.CanSuperJump && aPlayerControl != PlayerControl)
            {
                if (PlayerControl.aThreePartAniamtorController.CheckFullState("pull"))
                {
                    aPlayerControl.pullSuperJump();
                    PlayerControl.OverLetSuperJump();
                    print("a");
                }
                else if (PlayerControl.aThreePartAniamtorController.CheckFullState("push"))
                {
                    aPlayerControl.pushSuperJump();
                    PlayerControl.OverLetSuperJump();
                    print("a");
                }
            }
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
