// Stand-in for the plug-and-play joystick asset (DrareTor.PlugAndPlayJoystick): plain. A button base
// with a virtual Start, and an on-screen button that holds an input axis at its value while pressed.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DrareTor.PlugAndPlayJoystick
{
    public class ButtonBase : MonoBehaviour
    {
        public virtual void Start() { }
    }

    public class UIButtonToAxis : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string axisName = "Horizontal";
        public float axisValue = 1f;
        public bool enableSetColor = true;
        public Color pressedColor = Color.gray;

        public void OnPointerDown(PointerEventData data)
        {
            EngineHost.Axes[axisName] = axisValue;
            SetColor(pressedColor);
        }

        public void OnPointerUp(PointerEventData data)
        {
            EngineHost.Axes.Remove(axisName);
            SetColor(Color.white);
        }

        void SetColor(Color c)
        {
            var image = GetComponent<Image>();
            if (enableSetColor && image != null) image.color = c;
        }
    }
}
