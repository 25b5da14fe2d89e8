using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The on-screen controls of the mobile episode. Its input (the joystick's axes, which the
/// on-screen left and right buttons drive, and the survey button) becomes aPlayerControl's input,
/// and the A button surveys.
/// </summary>
public class ControllerSetter : MonoBehaviour
{
    public Player aPlayerControl;
    public PlayerControlInput aPlayerControlInput = new PlayerControlInput
    {
        aType = PlayerControlInput.Type.Joystick,
        JoystickAxisX = "Horizontal",
        JoystickAxisY = "Vertical"
    };
    /// <summary>
    /// The on-screen A button; may be left empty.
    /// </summary>
    public Button surveyButton;

    /// <summary>
    /// GameSystem calls it after setting aPlayerControl.
    /// </summary>
    public void ControllerSetterStart()
    {
        aPlayerControl.aPlayerControlInput = aPlayerControlInput;
        if (surveyButton)
        {
            // Removed first, so a second call does not survey twice per press.
            surveyButton.onClick.RemoveListener(aPlayerControl.survey);
            surveyButton.onClick.AddListener(aPlayerControl.survey);
        }
    }
}
