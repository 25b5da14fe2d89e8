/*
 * Maps player actions to Unity's legacy Input queries, choosing per action between key names and
 * joystick axes according to aType. Held-state properties read the input each time they are asked.
 * In joystick mode the single-press properties instead return flags that only Update refreshes.
 * Update therefore has to run once per frame, before any OnceDown property or AnyKeyDown is read,
 * so that a joystick press counts for exactly one frame. In keyboard mode Update does nothing and
 * the OnceDown properties come straight from Input.GetKeyDown.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerControlInput
{
    public enum Type
    {
        Keyboard,
        Joystick
    }

    public Type aType;

    /// <summary>
    /// Key names are passed as strings to Input.GetKey and GetKeyDown. By default Squat and
    /// DownMove share "s", and Jump and Space share "space", so one key press satisfies both
    /// members of each pair.
    /// </summary>
    public string LeftMove= "a";
    public string RightMove = "d";
    public string UpMove = "w";
    public string DownMove = "s";
    public string Jump = "space";
    public string Squat = "s";
    public string Survey = "e";
    public string Attack = "j";
    public string SwitchAimMode = "k";
    public string AddHp = "o";
    public string SwitchSuperJump = "i";
    public string Space = "space";
    public string Roll = "l";
    public string JoystickAxisX;
    public string JoystickAxisY;
    public string JoystickRoll;
    /// <summary>
    /// Dead zone for the joystick axes: with 0.2, an X reading of -0.5 counts as left, while -0.1
    /// counts as neither direction.
    /// </summary>
    public float JoystickAxisSmall = 0.2f;
    /// <summary>
    /// Each Trigger field latches a direction once it has fired. The matching TriggerOnce field is
    /// true only for the Update call in which that latch was set.
    /// </summary>
    public bool JoystickUpTrigger;
    public bool JoystickDownTrigger;
    public bool JoystickLeftTrigger;
    public bool JoystickRightTrigger;
    public bool JoystickUpTriggerOnce;
    public bool JoystickDownTriggerOnce;
    public bool JoystickLeftTriggerOnce;
    public bool JoystickRightTriggerOnce;

    /// <summary>
    /// The four directions go through the OnceDown properties, so they follow the joystick flags in
    /// joystick mode. Survey, Attack, SwitchAimMode, AddHp, SwitchSuperJump and Roll are read as
    /// keyboard keys whatever aType is.
    /// </summary>
    public bool AnyKeyDown {
        get {
            return LeftOnceDown ||
                         RightOnceDown ||
                         UpOnceDown ||
                         DownOnceDown ||
                         Input.GetKeyDown(Survey) ||
                         Input.GetKeyDown(Attack) ||
                         Input.GetKeyDown(SwitchAimMode)||
                         Input.GetKeyDown(AddHp) ||
                         Input.GetKeyDown(SwitchSuperJump) ||
                         Input.GetKeyDown(Roll);
        }
    }
    public bool DownOnceDown
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    return Input.GetKeyDown(Squat);
                case Type.Joystick:
                    return JoystickDownTriggerOnce;
            }
            // Reached only when aType holds a value outside the two enum members; every switch
            // here falls back to the keyboard reading in that case.
            return Input.GetKeyDown(Squat);
        }
    }
    public bool IsDown
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    return Input.GetKey(DownMove);
                case Type.Joystick:
                    return Input.GetAxis(JoystickAxisY) < -JoystickAxisSmall;
            }
            return Input.GetKey(DownMove);
        }
    }
    /// <summary>
    /// Jump, SwitchSuperJump and Space are read from the keyboard whatever aType is.
    /// </summary>
    public bool IsJump { get { return Input.GetKeyDown(Jump); } }
    public bool IsKeyDownSwitchSuperJump { get { return Input.GetKeyDown(SwitchSuperJump); } }
    public bool IsLeftMove
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    return Input.GetKey(LeftMove);
                case Type.Joystick:
                    return Input.GetAxis(JoystickAxisX) < -JoystickAxisSmall;
            }
            return Input.GetKey(LeftMove);
        }
    }
    public bool IsRightMove
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    return Input.GetKey(RightMove);
                case Type.Joystick:
                    return Input.GetAxis(JoystickAxisX) > JoystickAxisSmall;
            }
            return Input.GetKey(RightMove);
        }
    }
    public bool IsSpaceDown { get { return Input.GetKeyDown(Space); } }
    public bool IsSpacing { get { return Input.GetKey(Space); } }
    public bool IsSquat
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    return Input.GetKey(Squat);
                case Type.Joystick:
                    // Squatting needs a much deeper push than IsDown: a Y reading of -0.5 passes
                    // IsDown (below -0.2) but not IsSquat (below -0.8).
                    return Input.GetAxis(JoystickAxisY) < -0.8f;
            }
            return Input.GetKey(Squat);
        }
    }
    public bool IsUp
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    return Input.GetKey(UpMove);
                case Type.Joystick:
                    return Input.GetAxis(JoystickAxisY) > JoystickAxisSmall;
            }
            return Input.GetKey(UpMove);
        }
    }

    public bool LeftOnceDown
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    return Input.GetKeyDown(LeftMove);
                case Type.Joystick:
                    return JoystickLeftTriggerOnce;
            }
            return Input.GetKeyDown(LeftMove);
        }
    }
    public bool NoJumpAndSquat
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    // On keyboard this is true only while the Jump and Squat keys are both held.
                    // On joystick it is true only while the Y axis reads exactly zero, and Update
                    // treats that as the rest position.
                    return Input.GetKey(Jump) ? Input.GetKey(Squat) : false;
                case Type.Joystick:
                    return Input.GetAxis(JoystickAxisY) == 0;
            }
            return Input.GetKey(Jump) ? Input.GetKey(Squat) : false;
        }
    }
    public bool NoLeftAndRight
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    return Input.GetKey(LeftMove) ? Input.GetKey(RightMove) : false;
                case Type.Joystick:
                    // Same pattern for the X axis: keyboard needs left and right both held,
                    // joystick needs X at exactly zero.
                    return Input.GetAxis(JoystickAxisX) == 0;
            }
            return Input.GetKey(LeftMove) ? Input.GetKey(RightMove) : false;
        }
    }
    public bool RightOnceDown
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    return Input.GetKeyDown(RightMove);
                case Type.Joystick:
                    return JoystickRightTriggerOnce;
            }
            return Input.GetKeyDown(RightMove);
        }
    }
    public bool UpOnceDown
    {
        get
        {
            switch (aType)
            {
                case Type.Keyboard:
                    // In keyboard mode the up press is the Jump key, not UpMove.
                    return Input.GetKeyDown(Jump);
                case Type.Joystick:
                    return JoystickUpTriggerOnce;
            }
            return Input.GetKeyDown(Jump);
        }
    }

    public void Update()
    {
        // Every direction uses the same edge detector. Example for up: with the stick at Y 0.5,
        // the first frame sets the latch and UpTriggerOnce; on the next frame the latch blocks it
        // and Once drops to false. The latch clears only when Y reads exactly zero or the stick
        // points down, so the stick must come back to rest or cross over before up fires again.
        if (aType == Type.Joystick)
        {
            if (IsUp && (!IsDown) && (!JoystickUpTrigger))
            {
                JoystickUpTrigger = true;
                JoystickUpTriggerOnce = true;
            }
            else
            {
                JoystickUpTriggerOnce = false;
            }

            if (NoJumpAndSquat || IsDown)
            {
                JoystickUpTrigger = false;
            }

            if ((!IsUp) && IsDown && (!JoystickDownTrigger))
            {
                JoystickDownTrigger = true;
                JoystickDownTriggerOnce = true;
            }
            else
            {
                JoystickDownTriggerOnce = false;
            }
            if (IsUp || NoJumpAndSquat)
            {
                JoystickDownTrigger = false;
            }

            // Left and right work the same way on the X axis, with NoLeftAndRight as the rest
            // test.
            if ((!IsRightMove) && IsLeftMove && (!JoystickLeftTrigger))
            {
                JoystickLeftTrigger = true;
                JoystickLeftTriggerOnce = true;
            }
            else
            {
                JoystickLeftTriggerOnce = false;
            }

            if (IsRightMove || NoLeftAndRight)
            {
                JoystickLeftTrigger = false;
            }
            if ((!IsLeftMove) && IsRightMove && (!JoystickRightTrigger))
            {
                JoystickRightTrigger = true;
                JoystickRightTriggerOnce = true;
            }
            else
            {
                JoystickRightTriggerOnce = false;
            }

            if (IsLeftMove || NoLeftAndRight)
            {
                JoystickRightTrigger = false;
            }

        }
    }
}
