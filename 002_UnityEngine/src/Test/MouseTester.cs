/*
 * Copies mouse positions, button pressing flags and wheel state into public fields each frame. It
 * prints a line for each button's down and up moment, and when logic.MomentTrigger fires on the
 * wheel's rolling flag.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Test
{
    [HideInInspector]
    public class MouseTester : MonoBehaviour
    {

        public bool Left;
        public bool Right;
        public bool Middle;
        public bool WheelRolling;
        public Vector2 Max;
        public Vector2 Mul;
        public Vector2 Pixel;
        public Vector2 World;
        public float Wheel;
        /// <summary>
        /// Last frame's rolling flag, compared with the current one by MomentTrigger and refreshed
        /// only after that check.
        /// </summary>
        bool OldWheelRolling;
        void Start()
        {
        }

        void Update()
        {
            Max = mouse.position.GUIMax;
            Mul = mouse.position.GUIMultiply;
            Pixel = mouse.position.GUIPixel;
            World = mouse.position.ScreenPixel;

            Left = mouse.button.pressing.Left;

            Right = mouse.button.pressing.Right;

            Middle = mouse.button.pressing.Middle;
            // Adds each frame's delta, so Wheel is a running total since start: deltas of 1, 1 and
            // -1 leave 1.
            Wheel += mouse.wheel.Delta;
            WheelRolling = mouse.wheel.Rolling;
            if (mouse.button.DownMoment.Left)
            {
                print("mouse.button.DownMoment.Left");
            }
            if (mouse.button.UpMoment.Left)
            {
                print("mouse.button.UpMoment.Left");
            }

            if (mouse.button.DownMoment.Middle)
            {
                print("mouse.button.DownMoment.Middle");
            }
            if (mouse.button.UpMoment.Middle)
            {
                print("mouse.button.UpMoment.Middle");
            }

            if (mouse.button.DownMoment.Right)
            {
                print("mouse.button.DownMoment.Right");
            }
            if (mouse.button.UpMoment.Right)
            {
                print("mouse.button.UpMoment.Right");
            }
            if (logic.MomentTrigger(OldWheelRolling, mouse.wheel.Rolling))
            {
                print("Logic.MomentTrigger(OldWheelRolling, mouse.wheel.Rolling)");
            }
            OldWheelRolling = mouse.wheel.Rolling;
        }
    }
}
