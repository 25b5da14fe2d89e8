using UnityEngine;

public class DEBUG_Joystick : MonoBehaviour
{
    public ControllerSetter aControllerSetter;

    public float x, y;
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Axis names come from the controller setter, so these show the raw values it would read.
        x = Input.GetAxis(aControllerSetter.aPlayerControlInput.JoystickAxisX);
        y = Input.GetAxis(aControllerSetter.aPlayerControlInput.JoystickAxisY);
    }
}
