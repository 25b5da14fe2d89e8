/*
 * Drives a character made of four Animators: Parent plays posture states, Full plays whole-body
 * states, and Up and Down play upper- and lower-body states. Full and the Up/Down pair take turns.
 * SetFullState and its strong form hide Up and Down, while Aim, Shoot and CarryOil hide Full and
 * show Up and Down. A part is reset to a default state before it is hidden, and PreviousFullState
 * records the last Full state name set.
 */
using UnityEngine;

[System.Serializable]
public class ThreePartAnimatorController {
    public Animator
        Parent,
        Full,
        Up,
        Down;

    public string PreviousFullState = "";

    public enum AimDirection { Up90, Up45, Up15, Horizontal, Down15, Down45 };

    private void setFullDefaultActiveFalse() {
        // Play at normalized time 0 followed by Update(0) evaluates the default pose at once, so
        // the part is left in that pose when hidden. A part that is already inactive is skipped.
        if (Full.gameObject.activeInHierarchy) {
            Full.Play("stand", 0, 0.0f);
            Full.Update(0);
            Full.gameObject.SetActive(false);
        }
    }

    private void setUpDefaultActiveFalse() {
        if (Up.gameObject.activeInHierarchy) {
            Up.Play("none", 0, 0.0f);
            Up.Update(0);
            Up.gameObject.SetActive(false);
        }
    }

    private void setDownDefaultActiveFalse() {
        if (Down.gameObject.activeInHierarchy) {
            Down.Play("none", 0, 0.0f);
            Down.Update(0);
            Down.gameObject.SetActive(false);
        }
    }

    public void SetNone() {
        Parent.Play("parent-none");
    }

    public void SetSquat() {
        Parent.Play("parent-squat");
    }

    public void SetStand() {
        Parent.Play("parent-stand");
    }

    public void SetWalkMove(bool IsMoving) {
        // Disabling the Animator stops it updating, so an idle part holds its current frame.
        if(IsMoving) {
            Down.enabled = true;
            Down.Play("walk");
        } else {
            Down.enabled = false;
        }
    }

    public void SetClimbMove(bool IsMoving) {
        if (IsMoving) {
            Full.enabled = true;
            Full.Play("ladder");
        } else {
            Full.enabled = false;
        }
    }

    public void ResetWalk() {
        Down.gameObject.SetActive(true);
        Down.enabled = true;
        Down.Play("none");
    }

    public void SetFullState(string Name) {
        Full.gameObject.SetActive(true);
        Full.enabled = true;
        Full.Play(Name);


        setUpDefaultActiveFalse();
        setDownDefaultActiveFalse();

        PreviousFullState = Name;
    }

    public void SetFullStateStrong(string Name) {
        Full.gameObject.SetActive(true);
        Full.enabled = true;
        // Unlike SetFullState, this forces the clip to start at time 0 and evaluates it in this
        // frame.
        Full.Play(Name, 0, 0.0f);
        Full.Update(0);

        setUpDefaultActiveFalse();
        setDownDefaultActiveFalse();

        PreviousFullState = Name;
    }

    public void Aim(AimDirection aAimDirection) {
        setFullDefaultActiveFalse();
        Up.gameObject.SetActive(true);
        // Down is only shown here, and its state is left to SetWalkMove and ResetWalk.
        Down.gameObject.SetActive(true);

        switch (aAimDirection) {
            case AimDirection.Up90:
                Up.Play("aim-up");
                break;

            case AimDirection.Up45:
                Up.Play("aim-u45");
                break;

            case AimDirection.Up15:
                Up.Play("aim-u15");
                break;

            case AimDirection.Horizontal:
                // Horizontal maps to the aim-90 state, and each direction has a matching fire-
                // state in Shoot.
                Up.Play("aim-90");
                break;

            case AimDirection.Down15:
                Up.Play("aim-d15");
                break;

            case AimDirection.Down45:
                Up.Play("aim-d45");
                break;
        }
    }

    public void Shoot(AimDirection aAimDirection) {
        setFullDefaultActiveFalse();
        Up.gameObject.SetActive(true);
        Down.gameObject.SetActive(true);

        switch (aAimDirection) {
            case AimDirection.Up90:
                Up.Play("fire-up");
                break;

            case AimDirection.Up45:
                Up.Play("fire-u45");
                break;

            case AimDirection.Up15:
                Up.Play("fire-u15");
                break;

            case AimDirection.Horizontal:
                Up.Play("fire-90");
                break;

            case AimDirection.Down15:
                Up.Play("fire-d15");
                break;

            case AimDirection.Down45:
                Up.Play("fire-d45");
                break;
        }
    }

    public void CarryOil() {
        setFullDefaultActiveFalse();
        Up.gameObject.SetActive(true);
        Up.Play("carry-oil");
        Down.gameObject.SetActive(true);
    }

    /// <summary>
    /// Parent is left untouched, and only the three body parts are reset and hidden.
    /// </summary>
    public void Hide() {
        setFullDefaultActiveFalse();
        setUpDefaultActiveFalse();
        setDownDefaultActiveFalse();
    }

    public bool CheckFullState(string Name) {
        // activeSelf is checked, not activeInHierarchy, so a part whose own object is inactive
        // reports false for any state name.
        if (Full.gameObject.activeSelf) {
            return Full.GetCurrentAnimatorStateInfo(0).IsName(Name);
        } else {
            return false;
        }
    }

    public bool CheckUpState(string Name) {
        if (Up.gameObject.activeSelf) {
            return Up.GetCurrentAnimatorStateInfo(0).IsName(Name);
        } else {
            return false;
        }
    }

    public bool CheckDownState(string Name) {
        if (Down.gameObject.activeSelf) {
            return Down.GetCurrentAnimatorStateInfo(0).IsName(Name);
        } else {
            return false;
        }
    }
}
