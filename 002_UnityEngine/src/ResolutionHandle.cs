/*
 * Keeps the game at an aspect ratio close to refWidth:refHeight. The object survives scene loads,
 * and Update calls fit whenever full-screen mode or window size differs from the previous frame.
 * In full screen, fit picks a supported resolution that matches the aspect; in a window, the match
 * must also be shorter than the tallest mode. If no mode matches, it computes a size from the
 * largest or smallest values in the list.
 */
using UnityEngine;
public class ResolutionHandle : MonoBehaviour
{

    public float acceptSmallAspectDifference = 0.1f;
    public float refWidth = 16;
    public float refHeight = 9;
    public static ResolutionHandle active { get; protected set; }

    bool previousFullScreen;
    int previousWidth;
    int previousHeight;
    void Awake()
    {
        active = this;
    }
    void Start () {
        DontDestroyOnLoad(gameObject);
        previousFullScreen = Screen.fullScreen;
        previousWidth = Screen.width;
        previousHeight = Screen.height;
        fit();
    }
	void Update () {
        if (Screen.fullScreen ^ previousFullScreen)
        {
            fit();
        }
        else if (Screen.width != previousWidth || Screen.height != previousHeight)
        {
            fit();
        }
        previousFullScreen = Screen.fullScreen;
        previousWidth = Screen.width;
        previousHeight = Screen.height;
    }
    public void fit()
    {
        if (Screen.resolutions.Length == 0)
        {
            return;
        }
        var noFound = true;
        // Widths and heights are maximised and minimised separately, so maxWidth and maxHeight may
        // come from different modes.
        var maxHeight = Screen.resolutions[Screen.resolutions.Length - 1].height;
        var maxWidth = Screen.resolutions[Screen.resolutions.Length - 1].width;
        var minHeight = Screen.resolutions[Screen.resolutions.Length - 1].height;
        var minWidth = Screen.resolutions[Screen.resolutions.Length - 1].width;
        for (int i = Screen.resolutions.Length - 1; i >= 0; i--)
        {
            var r = Screen.resolutions[i];
            if ((r.height) > maxHeight)
            {
                maxHeight = (r.height);
            }
            if ((r.width) > maxWidth)
            {
                maxWidth = (r.width);
            }

            if ((r.height) < minHeight)
            {
                minHeight = (r.height);
            }
            if ((r.width) < minWidth)
            {
                minWidth = (r.width);
            }
        }
        print(maxHeight);
        if (Screen.fullScreen)
        {
            for (int i = Screen.resolutions.Length - 1; i >= 0; i--)
            {
                var r = Screen.resolutions[i];
                // The list is scanned from the end and the first match wins. With 16:9 and a
                // tolerance of 0.1, 1366x768 (1.779) passes and 1920x1200 (1.6) does not.
                if (Mathf.Abs(r.width / (float)r.height - refWidth / refHeight) < acceptSmallAspectDifference)
                {
                    noFound = false;
                    Screen.SetResolution(r.width, r.height, Screen.fullScreen);
                    break;
                }
            }

            if (noFound)
            {
                print("noFound");
                //沒找到就取一個較大的 看哪個有比較大邊 在把小邊用比例運算
                int newX = (int)(maxHeight * refWidth / refHeight);
                if (newX <= maxWidth)
                {
                    Screen.SetResolution(newX, maxHeight, Screen.fullScreen);
                }
                else {
                    int newY = (int)(maxWidth * refHeight / refWidth);
                    Screen.SetResolution(maxWidth, newY, Screen.fullScreen);
                }

            }
        }
        else {
            for (int i = Screen.resolutions.Length - 1; i >= 0; i--)
            {
                var r = Screen.resolutions[i];
                // The extra height test keeps the window shorter than the tallest supported mode.
                if (Mathf.Abs(r.width / (float)r.height - refWidth / refHeight) < acceptSmallAspectDifference && (r.height) < maxHeight)
                {
                    noFound = false;
                    print("r.height < maxHeight:" + r.height + "," + maxHeight);
                    Screen.SetResolution(r.width, r.height, Screen.fullScreen);
                    break;
                }
            }

            if (noFound)
            {
                print("noFound");
                //沒找到就取一個較大的 看哪個有比較大邊 在把小邊用比例運算
                int newX = (int)(minHeight * refWidth / refHeight);
                if (newX <= maxWidth)
                {
                    Screen.SetResolution(newX, minHeight, Screen.fullScreen);
                }
                else {
                    int newY = (int)(minWidth * refHeight / refWidth);
                    Screen.SetResolution(minWidth, newY, Screen.fullScreen);
                }

            }
        }
        print("fit resolution:" + Screen.width + "," + Screen.height);
    }
}
