/*
 * Holds the fullscreen, volume and resolution settings. The static fields load from PlayerPrefs on
 * first use, Save writes them back, and the Use methods apply them to the screen and the audio
 * listener.
 */
using UnityEngine;

public class SystemSettingz {

    public static bool FullScreen = PlayerPrefs.GetInt("SystemSettingz.FullScreen", 0) == 1;
    public static float Volume = PlayerPrefs.GetFloat("SystemSettingz.Volume", 0.5f);


    public static Resolution resolution;

    static SystemSettingz() {

        // When the last listed resolution is at most 1024 wide, the stored resolution is forced to
        // 854x480 at 59 Hz each time the class loads, before it is read below.
        if (Screen.resolutions[Screen.resolutions.Length - 1].width <= 1024) {
            PlayerPrefs.SetInt("SystemSettingz.resolution.width", 854);
            PlayerPrefs.SetInt("SystemSettingz.resolution.height", 480);
            PlayerPrefs.SetInt("SystemSettingz.resolution.refreshRate", 59);
        }

        resolution = new Resolution {
            width = PlayerPrefs.GetInt("SystemSettingz.resolution.width", 1366),
            height = PlayerPrefs.GetInt("SystemSettingz.resolution.height", 768),
            refreshRate = PlayerPrefs.GetInt("SystemSettingz.resolution.refreshRate", 60)
        };

    }

    public static void Save() {
        // Fullscreen and volume go into f's books under the same keys the static fields read. The
        // resolution goes straight to PlayerPrefs, and f.HandSave runs last.
        f.intBook["SystemSettingz.FullScreen"] = FullScreen ? 1 : 0;
        f.floatBook["SystemSettingz.Volume"] = Volume;
        
        PlayerPrefs.SetInt("SystemSettingz.resolution.width", resolution.width);
        PlayerPrefs.SetInt("SystemSettingz.resolution.height", resolution.height);
        PlayerPrefs.SetInt("SystemSettingz.resolution.refreshRate", resolution.refreshRate);

        f.HandSave();
    }

    public static void UseFullScreen() {
        Screen.fullScreen = FullScreen;
    }

    public static void UseVolume() {
        AudioListener.volume = SystemSettingz.Volume;
    }


    public static void UseResolution() {
        Screen.SetResolution(
            resolution.width, 
            resolution.height, 
            Screen.fullScreen,
            resolution.refreshRate
            );
    }
}
