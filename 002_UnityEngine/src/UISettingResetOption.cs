/*
 * Action row that invokes OnKeyDown when it is selected and the enter key goes down.
 */
using UnityEngine;
using UnityEngine.Events;

public class UISettingResetOption : UISettingOption
{
    public UnityEvent OnKeyDown;

    private void Start()
    {
    }

    private void Update()
    {
        base.Update();

        if (Selecting && UIInput.GetEnterKeyDown())
        {
            OnKeyDown.Invoke();
        }
    }
}
