/*
 * Base class for setting rows. The Selecting flag decides the label color and whether the arrow
 * icons show. Subclasses call base Start and Update and report changes through
 * TryCallOnValueChange.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISettingOption : MonoBehaviour
{
    public Image LeftIcon;
    public Image RightIcon;

    public Action OnValueChange;

    public bool Selecting;

    public Color SelectingColor;
    public Color NoSelectingColor;

    public Text ValueText;
    public Text LabelText;

    public void SetLeftAndRightIcon(bool open)
    {
        LeftIcon.enabled = RightIcon.enabled = open;
    }

    public void TryCallOnValueChange()
    {
        if (OnValueChange != null)
        {
            OnValueChange();
        }
    }

    public virtual void Update()
    {
        UpdateSelectColor();
    }

    public void UpdateSelectColor()
    {
        if (Selecting)
        {
            LabelText.color = SelectingColor;
        }
        else
        {
            LabelText.color = NoSelectingColor;
        }
    }

    /// <summary>
    /// Applies the starting selection look before the first frame.
    /// </summary>
    protected void Start()
    {
        UpdateSelectColor();
        SetLeftAndRightIcon(Selecting);
    }
}
