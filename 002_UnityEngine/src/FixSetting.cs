/*
 * Static global settings: a night-vision flag and a 1366 by 768 size.
 */
using UnityEngine;

internal class FixSetting
{
    public static bool openNightVision = false;
    public static int Width = 1366;
    public static int Height = 768;
}
