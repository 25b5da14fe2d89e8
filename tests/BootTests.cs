using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : EngineTest
{
    // SystemSettingz loads when the class is first used, once a run: its static constructor is run again,
    // as a new run of the game would.
    internal static unsafe void ReloadSettings()
    {
        ((delegate*<void>)typeof(SystemSettingz).TypeInitializer.MethodHandle.GetFunctionPointer())();
    }

    [Fact]
    public void PcBootCountsRunsAppliesSettingsAndGoesToTheMenu()
    {
        // These are set before ReloadSettings so that the rerun static constructor picks them up.
        PlayerPrefs.SetInt("SystemSettingz.FullScreen", 1);
        PlayerPrefs.SetFloat("SystemSettingz.Volume", 0.3f);
        PlayerPrefs.SetInt("SystemSettingz.resolution.width", 1280);
        PlayerPrefs.SetInt("SystemSettingz.resolution.height", 720);
        ReloadSettings();
        Scenes.RegisterAll(false);
        // MainMenu is a scene holding one empty object, so the boot has somewhere to go.
        EngineHost.RegisterScene("MainMenu", () => new GameObject("menu-root"));
        EngineHost.LoadScene("GameStart");
        // One frame is enough for the boot to count the run, apply the settings and switch to
        // MainMenu.
        EngineHost.Frame();

        Assert.Equal(1, PlayerPrefs.GetInt("play-count"));
        Assert.Equal("ChineseTraditional", f.stringBook["LanguageSystem.NowLanguage"]);
        Assert.True(Screen.fullScreen);
        Assert.Equal(1280, Screen.width);
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.False(Cursor.visible);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // A second load of GameStart raises play-count from 1 to 2, one per boot.
        EngineHost.LoadScene("GameStart");
        EngineHost.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("play-count"));
    }

    [Fact]
    public void SmallScreensAlwaysGetTheSmallResolution()
    {
        Environment.SetEnvironmentVariable("UNITY_SCREEN_RESOLUTIONS", "800x600,1024x768");
        // Only two modes are offered, the largest 1024x768, and the stored width of 1920 is not
        // honoured: the settings come out as 854x480 at 59 Hz. The list is cleared in finally so
        // that it does not reach later tests if an assert fails.
        try
        {
            PlayerPrefs.SetInt("SystemSettingz.resolution.width", 1920);
            ReloadSettings();
            Assert.Equal(854, SystemSettingz.resolution.width);
            Assert.Equal(480, SystemSettingz.resolution.height);
            Assert.Equal(59, SystemSettingz.resolution.refreshRate);
        }
        finally { Environment.SetEnvironmentVariable("UNITY_SCREEN_RESOLUTIONS", null); }
        // Reloaded with no list set, the width is still 854, so the small resolution holds once it
        // has been chosen.
        ReloadSettings();
        Assert.Equal(854, SystemSettingz.resolution.width);
    }

    [Fact]
    public void TheStoreKeepsItsValuesInPlayerPrefs()
    {
        // Keys never written read as false, 0 and null, and isExist reports them as missing.
        Assert.False(f.boolBook["nothing"]);
        Assert.Equal(0, f.intBook["nothing"]);
        Assert.Null(f.stringBook["nothing"]);
        Assert.False(f.isExist("count"));

        // Each ++ reads the stored value and writes it back, so the value goes 0 to 1 to 2, and
        // the prefs value and the save file both show the key straight away.
        f.intBook["count"]++;
        f.intBook["count"]++;
        Assert.Equal(2, PlayerPrefs.GetInt("count"));
        Assert.Contains("count", System.IO.File.ReadAllText(System.IO.Path.Combine(DataPath, "PlayerPrefs.json")));

        // With InTimeSave off, writes reach the file only when HandSave is called; finally turns
        // it back on even if an assert fails.
        f.InTimeSave = false;
        try
        {
            f.boolBook["late"] = true;
            Assert.DoesNotContain("late", System.IO.File.ReadAllText(System.IO.Path.Combine(DataPath, "PlayerPrefs.json")));
            f.HandSave();
            Assert.Contains("late", System.IO.File.ReadAllText(System.IO.Path.Combine(DataPath, "PlayerPrefs.json")));
        }
        finally { f.InTimeSave = true; }

        f.SaveFloat("ep", 3);
        Assert.Equal(3f, f.LoadFloat("ep"));
        // Once PlayerPrefs alone has been cleared, f no longer finds ep, so f's lookups go to
        // PlayerPrefs and not to a copy of their own.
        PlayerPrefs.DeleteAll();
        Assert.False(f.isExist("ep"));
        f.stringBook["x"] = "y";
        // f.DeleteAll also rewrites the save file, which then holds no quoted x key.
        f.DeleteAll();
        Assert.DoesNotContain("\"x\"", System.IO.File.ReadAllText(System.IO.Path.Combine(DataPath, "PlayerPrefs.json")));
    }

    [Fact]
    public void LogoActivatesTheMenuOnItsEventOrAfterMaxTime()
    {
        Scenes.RegisterAll(true);
        // The menu is given a 0.5 s load, the same third argument the loading-screen test uses for
        // its load times.
        EngineHost.RegisterScene("menu", () => new GameObject("menu-root"), 0.5f);
        EngineHost.LoadScene("LOGO");
        // With LOGO's own settings, the menu is not shown yet at 2.5 s but is by 3.1 s.
        EngineHost.Seconds(2.5f);
        Assert.Equal("LOGO", SceneManager.GetActiveScene().name);
        EngineHost.Seconds(0.6f);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);

        // A bare LOGO whose maxTime is 1 moves the switch to between 0.9 s and 1.1 s, even though
        // the menu takes 0.5 s to load, so the menu's load runs during the logo's time.
        EngineHost.RegisterScene("LOGO", () => new GameObject("LOGO").AddComponent<LOGO>().maxTime = 1f);
        EngineHost.LoadScene("LOGO");
        EngineHost.Seconds(0.9f);
        Assert.Equal("LOGO", SceneManager.GetActiveScene().name);
        EngineHost.Seconds(0.2f);
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadingScreenShowsOnlyForSlowLoads()
    {
        Scenes.RegisterAll(false);
        EngineHost.RegisterScene("fast", () => new GameObject("fast-root"), 0.1f);
        EngineHost.RegisterScene("slow", () => new GameObject("slow-root"), 0.6f);

        // fast takes 0.1 s to load: the loading object is picked up after one frame, and by 0.2 s
        // the scene is active and that object reads as false.
        MiddleScene.LoadNewScene("fast");
        EngineHost.Frame();
        var loading = GameObject.Find("MiddleScene").GetComponent<MiddleScene>().LoadGameObject;
        EngineHost.Seconds(0.2f);
        Assert.Equal("fast", SceneManager.GetActiveScene().name);
        Assert.False(loading);

        MiddleScene.LoadNewScene("slow");
        // slow takes 0.6 s: the loading object is inactive two frames in and active 0.3 s later,
        // and the scene is active 0.4 s after that, so the screen appears only once a load has run
        // for a while.
        EngineHost.Frames(2);
        loading = GameObject.Find("MiddleScene").GetComponent<MiddleScene>().LoadGameObject;
        Assert.False(loading.activeSelf);
        EngineHost.Seconds(0.3f);
        Assert.True(loading.activeSelf);
        EngineHost.Seconds(0.4f);
        Assert.Equal("slow", SceneManager.GetActiveScene().name);
    }
}
