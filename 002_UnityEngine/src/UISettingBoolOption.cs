/*
 * On/off setting row. While the row is selected, right turns the option on and left turns it off,
 * and each press calls OnValueChange even if the value did not change. The value text is refreshed
 * each frame from the current language's Option_Open or Option_Close.
 */
using UnityEngine;

public class UISettingBoolOption : UISettingOption
{
    public bool IsOpen;

    private void Start()
    {
        base.Start();
    }

    private void Update()
    {
        base.Update();

        if (Selecting)
        {
            SetLeftAndRightIcon(true);
            if (UIInput.GetRightKeyDown())
            {
                IsOpen = true;
                TryCallOnValueChange();
            }
            else if (UIInput.GetLeftKeyDown())
            {
                IsOpen = false;
                TryCallOnValueChange();
            }
        }
        else
        {
            SetLeftAndRightIcon(false);
        }

        if (IsOpen)
        {
            ValueText.text = LanguageSystem.GetNowLanguageTextDatabase().Option_Open;
        }
        else
        {
            ValueText.text = LanguageSystem.GetNowLanguageTextDatabase().Option_Close;
        }
    }
}
