/*
 * Gives a frame delta in unscaled time that can be paused or reversed. delta follows myTimeState,
 * returning the real frame time, zero, or its negative, and it ignores Time.timeScale.
 */
using UnityEngine;

public static class GameTime
{
    public enum MyTimeState { Playing, Stop, Back }

    public static float MyTime;
    public static MyTimeState myTimeState;
    public static float total { get { return Time.unscaledTime; } }
    public static float delta { get {
            switch (myTimeState)
            {
                case MyTimeState.Playing:
                    return Time.unscaledDeltaTime;
                case MyTimeState.Stop:
                    return 0;
                case MyTimeState.Back:
                    return -Time.unscaledDeltaTime;
                default:
                    throw new ExceptionDALLETRO(ExceptionDALLETRO.ErrorType.Imposible);

            }
        } }
}
