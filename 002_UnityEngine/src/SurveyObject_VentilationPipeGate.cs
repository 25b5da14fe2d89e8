/*
 * Moves the player into or out of a ventilation pipe when surveyed, depending on aType. Surveying
 * records the player's last position. It then either plays a transition Animator with the player
 * hidden and uncontrollable, or teleports the player at once. Update polls that Animator each
 * frame until it reaches its end state, then runs the same EnterPipe or ExitPipe step and restores
 * control. Both steps end the survey, put the player at TargetPosition, set the pipe mode on
 * GameManager and set the facing.
 */
using UnityEngine;
using System;

public class SurveyObject_VentilationPipeGate : MonoBehaviour {

    public enum Type { Enter, Exit }

    public Type aType;

    public Animator EnterAnimator;
    public Animator ExitAnimator;

    public GameManager.PlayerFaceTo TargetPlayerFaceTo;

    public GameObject TargetPosition;

    void EnterPipe() {
        PlayerControl.The.ExitSurvey(GetComponent<SurveyObject>());
        PlayerControl.The.transform.position = TargetPosition.transform.position;
        PlayerControl.The.SetCrawl();
        PlayerControl.The.ZeroRigidbody();

        GameManager.The.SetVentilationPipe(true);

        SetPlayerDirection();
    }

    void ExitPipe() {

        PlayerControl.The.ExitSurvey(GetComponent<SurveyObject>());
        PlayerControl.The.transform.position = TargetPosition.transform.position;
        PlayerControl.The.SetNormal();
        PlayerControl.The.ZeroRigidbody();

        GameManager.The.SetVentilationPipe(false);

        SetPlayerDirection();
    }

    void OnSurvey() {

        GameManager.PlayerLastPosition
            = PlayerControl.The.transform.position;

        switch (aType) {
            case Type.Enter:
                if (EnterAnimator) {
                    PlayerControl.The.Controllable = false;
                    // The player is hidden while the gate's own Animator shows the transition, and
                    // Update undoes this when the transition ends.
                    PlayerControl.The.gameObject.SetActive(false);
                    EnterAnimator.gameObject.SetActive(true);
                    EnterAnimator.Play("enter-pipe");
                }
                else {
                    EnterPipe();
                }

                break;


            case Type.Exit:
                if (ExitAnimator) {
                    PlayerControl.The.Controllable = false;
                    PlayerControl.The.gameObject.SetActive(false);
                    ExitAnimator.gameObject.SetActive(true);
                    ExitAnimator.Play("exit-pipe");
                }
                else {
                    ExitPipe();
                }
                break;
        }
    }

    void SetPlayerDirection() {
   
        // tre is pointed at the player's transform, and its xLocalScale is set to -1 for Left or 1
        // for Right. Any other value leaves the scale as it is.
        tre.Set(PlayerControl.The.transform);

        switch (TargetPlayerFaceTo) {
            case GameManager.PlayerFaceTo.Left:

                tre.xLocalScale = -1;

                break;

            case GameManager.PlayerFaceTo.Right:

                tre.xLocalScale = 1;

                break;
        }
    }
    // Start is called before the first frame update
    void Start() {
        GetComponent<SurveyObject>().ShowEBoxText = "ENTER";
    }

    // Update is called once per frame
    void Update() {
        // This is checked only while the Animator object is shown. That object is hidden once the
        // end state is reached, so the step runs once per survey.
        if (EnterAnimator && EnterAnimator.gameObject.activeInHierarchy) {
            if (EnterAnimator.GetCurrentAnimatorStateInfo(0).IsName("over-enter-pipe")) {
                
                // The player is reactivated before EnterPipe, so the teleport and state change act
                // on the active player.
                PlayerControl.The.gameObject.SetActive(true);
                EnterPipe();

                EnterAnimator.gameObject.SetActive(false);

                PlayerControl.The.Controllable = true;
            }
        }

        if (ExitAnimator && ExitAnimator.gameObject.activeInHierarchy) {
            if (ExitAnimator.GetCurrentAnimatorStateInfo(0).IsName("over-exit-pipe")) {
                
                PlayerControl.The.gameObject.SetActive(true);
                ExitPipe();

                ExitAnimator.gameObject.SetActive(false);

                PlayerControl.The.Controllable = true;
            }
        }
    }
}
