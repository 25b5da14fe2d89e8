/*
 * Links the player to this ladder. Surveying it starts a climb when the player is in Normal state,
 * staying in the trigger keeps the player's ladder reference set, and leaving the trigger drops
 * out of climbing and clears the reference.
 */
using UnityEngine;

public class SurveyObject_Ladder : MonoBehaviour {
    public Collider2D collider2D;

    public void OnSurvey(PlayerControl playerControl) {
        playerControl.ladder = this;
        if (playerControl.aState == PlayerControl.State.Normal) {
            playerControl.SetClimb();
        }
    }

    private void OnTriggerExit2D(Collider2D c) {
        var aPlayerControl = c.GetComponent<PlayerControl>();
        if (aPlayerControl) {
            if (aPlayerControl.aState == PlayerControl.State.Climb) {
                aPlayerControl.SetNoClimbToNormal();
            }
            aPlayerControl.ladder = null;
        }
    }

    /// <summary>
    /// The reference is set again on every physics step while the player overlaps, so it comes back
    /// if something else cleared it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D c) {
        var aPlayerControl = c.GetComponent<PlayerControl>();
        if (aPlayerControl) {
            aPlayerControl.ladder = this;
        }
    }

    // Start is called before the first frame update
    void Start() {
        collider2D = GetComponent<Collider2D>();

    }

    // Update is called once per frame
    void Update() {

    }
}
