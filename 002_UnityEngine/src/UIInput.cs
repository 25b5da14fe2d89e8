/*
 * Maps menu actions to keys. Directions accept a letter through keyboard.DownMoment or an arrow
 * through Input.GetKeyDown, Enter accepts e or Return, talk accepts only e, item only i and escape
 * only Escape. Because Enter and talk share e, one press of e answers both.
 */
using UnityEngine;

public static class UIInput  {

        public static bool GetDownKeyDown()
        {
            return  keyboard.DownMoment["s"] || Input.GetKeyDown(KeyCode.DownArrow);
        }
        public static bool GetEnterKeyDown()
        {
            return  keyboard.DownMoment["e"] || Input.GetKeyDown(KeyCode.Return);
        }
        public static bool GetEscapeKeyDown()
        {
            return  Input.GetKeyDown(KeyCode.Escape);
        }
        public static bool GetItemKeyDown()
        {
            return  keyboard.DownMoment["i"];
        }
        public static bool GetLeftKeyDown()
        {
            return  keyboard.DownMoment["a"] || Input.GetKeyDown(KeyCode.LeftArrow);
        }
        public static bool GetRightKeyDown()
        {
            return  keyboard.DownMoment["d"] || Input.GetKeyDown(KeyCode.RightArrow);
        }
        public static bool GetTalkKeyDown()
        {
            return  keyboard.DownMoment["e"]; 
        }
        public static bool GetUpKeyDown()
        {
            return  keyboard.DownMoment["w"] || Input.GetKeyDown(KeyCode.UpArrow);
        }
}
