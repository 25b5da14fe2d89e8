/*
 * Lights a UI button while it is pressed or hovered, with at most one lit under the same parent.
 * press makes everything under that parent run disPressed, then marks itself, and FixedUpdate
 * paints the image with the pressed or disabled colour from that flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DrareTor.PlugAndPlayJoystick
{
	[RequireComponent (typeof(Rect))]
	public class BgwUIButton : ButtonBase, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		/// <summary>
		/// When true, pointer up and exit leave the button lit until another press clears it.
		/// </summary>
		public bool exitNoShine;
        public bool pressed;
		public Button button;

        void OnEnable()
        {
            button.image.color = button.colors.disabledColor;
            pressed = false;
        }
		public override void Start ()
		{
			base.Start();
		}

		public void FixedUpdate()
        {

            if (pressed)
                button.image.color = button.colors.pressedColor;
            else
                button.image.color = button.colors.disabledColor;
        }

		public void press ()
		{
			// The broadcast also reaches this button, so pressed is set afterwards; in the other
			// order it would be cleared at once.
			transform.parent.BroadcastMessage ("disPressed",SendMessageOptions.DontRequireReceiver);
			pressed = true;

		}

		public virtual void OnPointerDown (PointerEventData data)
		{
            press();
		}

		public void disPressed ()
		{
			pressed = false;
		}

		public virtual void OnPointerUp (PointerEventData data)
		{
			if (!exitNoShine)
				pressed = false;
		}

		public void OnPointerEnter (PointerEventData eventData)
		{
            press();
		}

		public void OnPointerExit (PointerEventData eventData)
		{
			if (!exitNoShine)
				pressed = false;
		}
	}
}
