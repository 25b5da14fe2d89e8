/*
 * Fullscreen toggle whose yes and no images show the current mode. They are refreshed every frame,
 * so a change made elsewhere also shows.
 */
using UnityEngine;
using UnityEngine.UI;
public class FullScreenSwitch : MonoBehaviour
{
    public Image yes;
    public Image no;
    private void Start()
    {
        updateDisplay();
    }
    public void onToggleDown()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }
    private void Update()
    {
        updateDisplay();
    }
    private void updateDisplay()
    {
        if (Screen.fullScreen)
        {
            yes.enabled = true;
            no.enabled = false;
        }
        else
        {
            yes.enabled = false;
            no.enabled = true;
        }
    }
}
