/*
 * Settings menu linking full-screen, volume and resolution options to SystemSettingz. Start copies
 * the stored values into the UI and then subscribes handlers, and each handler applies and saves
 * its change at once. Update moves the selection with up and down and raises OnEscapeKeyDown on
 * Escape.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
    public List<UISettingOption> UISettingOptionz;
    public UISettingBoolOption FullScreenOption;
    public UISettingFloatOption VolumeOption;
    public UISettingResolutionOption ResolutionOption;

    public int Index;

    public UnityEvent OnEscapeKeyDown;

    // Start is called before the first frame update
    void Start()
    {
        SetupValueToUI();

        FullScreenOption.OnValueChange += new System.Action(() => { FullScreenValueChange(FullScreenOption.IsOpen); });
        VolumeOption.OnValueChange += new System.Action(() => { VolumeValueChange(VolumeOption.Value); });
        ResolutionOption.OnValueChange += new System.Action(() => { ResolutionValueChange(ResolutionOption.resolution); });
    }

    public void ResetToDefault()
    {
        // The last entry of Valuez is taken as the default resolution.
        ResolutionOption.Index = ResolutionOption.Valuez.Count - 1;
        ResolutionOption.Update();
        SystemSettingz.resolution = ResolutionOption.resolution;
        SystemSettingz.UseResolution();

        // The chained assignment sets the UI, the stored setting and the actual screen mode to
        // full screen together.
        FullScreenOption.IsOpen = SystemSettingz.FullScreen = Screen.fullScreen = true;
        SystemSettingz.UseFullScreen();

        SystemSettingz.Volume = .5f;
        SystemSettingz.UseVolume();

        FullScreenOption.IsOpen = SystemSettingz.FullScreen = Screen.fullScreen = true;

        SetupValueToUI();

        SystemSettingz.Save();

        FullScreenOption.IsOpen = true;
    }

    public void FullScreenValueChange(bool yes)
    {
        SystemSettingz.FullScreen = yes;
        SystemSettingz.UseFullScreen();

        SystemSettingz.Save();
    }

    public void VolumeValueChange(float value)
    {
        // The option works in 0–100 while SystemSettingz stores 0–1: 50 becomes 0.5.
        SystemSettingz.Volume = value / 100f;
        SystemSettingz.UseVolume();

        SystemSettingz.Save();
    }

    public void ResolutionValueChange(Resolution resolution)
    {
        SystemSettingz.resolution = resolution;
        SystemSettingz.UseResolution();
        SystemSettingz.Save();
    }

    void SetupValueToUI()
    {
        // Full screen is read from the current Screen state, not the saved value, and written back
        // into SystemSettingz.
        FullScreenOption.IsOpen = SystemSettingz.FullScreen = Screen.fullScreen;
        // SetByNear picks the first step at or above the stored value, rounded so that a float
        // product such as 0.6f * 100 = 60.000004 still picks 60.
        VolumeOption.SetByNear(Mathf.Round(SystemSettingz.Volume * 100));
        ResolutionOption.trySet(SystemSettingz.resolution);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape wins over up and down in the same frame. Up and down keep Index within 0 to Count
        // - 1, clearing the old option's highlight before moving.
        if (UIInput.GetEscapeKeyDown())
        {
            OnEscapeKeyDown.Invoke();
        }
        else if (UIInput.GetUpKeyDown() && Index > 0)
        {
            UISettingOptionz[Index].Selecting = false;
            --Index;
        }
        else if (UIInput.GetDownKeyDown() && Index < UISettingOptionz.Count - 1)
        {
            UISettingOptionz[Index].Selecting = false;
            ++Index;
        }

        // Requires a non-empty UISettingOptionz; the current option is marked selected every
        // frame.
        UISettingOptionz[Index].Selecting = true;
    }
}
