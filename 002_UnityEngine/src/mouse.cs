using UnityEngine;

/// <summary>
/// Mouse state read from Input: where the pointer is (screen pixels from the bottom left, GUI
/// pixels from the top left), which buttons are down, and how far the wheel turned this frame.
/// </summary>
public static class mouse
{
    public static class position
    {
        /// <summary>
        /// The pointer in screen pixels, origin at the bottom left, as Camera.ScreenToWorldPoint takes it.
        /// </summary>
        public static Vector2 ScreenPixel
        {
            get
            {
                return Input.mousePosition;
            }
        }

        /// <summary>
        /// The pointer in GUI pixels, origin at the top left, as OnGUI draws.
        /// </summary>
        public static Vector2 GUIPixel
        {
            get
            {
                return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            }
        }

        /// <summary>
        /// The size of the GUI area: the screen's width and height in pixels.
        /// </summary>
        public static Vector2 GUIMax
        {
            get
            {
                return new Vector2(Screen.width, Screen.height);
            }
        }

        /// <summary>
        /// GUIPixel as a fraction of GUIMax: (0,0) at the top left, (1,1) at the bottom right.
        /// </summary>
        public static Vector2 GUIMultiply
        {
            get
            {
                Vector2 pixel = GUIPixel;
                Vector2 max = GUIMax;
                return new Vector2(pixel.x / max.x, pixel.y / max.y);
            }
        }
    }

    public static class button
    {
        /// <summary>
        /// The three buttons, by Unity's numbers: 0 left, 1 right, 2 middle.
        /// </summary>
        public class Buttons
        {
            private readonly System.Func<int, bool> read;

            public Buttons(System.Func<int, bool> read)
            {
                this.read = read;
            }

            public bool Left
            {
                get
                {
                    return read(0);
                }
            }

            public bool Right
            {
                get
                {
                    return read(1);
                }
            }

            public bool Middle
            {
                get
                {
                    return read(2);
                }
            }
        }

        /// <summary>
        /// True while the button is held.
        /// </summary>
        public static readonly Buttons pressing = new Buttons(Input.GetMouseButton);
        /// <summary>
        /// True on the frame the button goes down.
        /// </summary>
        public static readonly Buttons DownMoment = new Buttons(Input.GetMouseButtonDown);
        /// <summary>
        /// True on the frame the button is let go.
        /// </summary>
        public static readonly Buttons UpMoment = new Buttons(Input.GetMouseButtonUp);
    }

    public static class wheel
    {
        /// <summary>
        /// How far the wheel turned this frame: positive away from the user, 0 when still.
        /// </summary>
        public static float Delta
        {
            get
            {
                return Input.GetAxis("Mouse ScrollWheel");
            }
        }

        public static bool Rolling
        {
            get
            {
                return Delta != 0;
            }
        }
    }
}
