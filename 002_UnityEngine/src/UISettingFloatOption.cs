/*
 * Setting row that steps through a list of numbers. Start appends values from aRange.Start to
 * aRange.End in Interval steps, left and right move Index within the list, and Value reads the
 * entry at Index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISettingFloatOption : UISettingOption {
    public float Interval = 5;
    public Range aRange;
    public List<float> Valuez;

    public float Value {
        get {
            return Valuez[Index];
        }
    }

    public int Index;

    public void SetByNear(float FindValue) {
        for (int i = 0; i < Valuez.Count; i++) {
            float Value = Valuez[i];

            // Picks the first value at or above FindValue: in 0, 5, 10, 15, 20, a FindValue of 7
            // selects index 2. A value above every entry leaves Index unchanged.
            if (FindValue <= Value) {
                Index = i;
                return;
            }
        }
    }

    private void Start() {
        base.Start();

        for (float i = aRange.Start; i <= aRange.End; i += Interval) {
            Valuez.Add(i);
        }
    }

    public override void Update() {
        base.Update();

        if (Selecting) {
            SetLeftAndRightIcon(true);
            if (UIInput.GetRightKeyDown() && Index < Valuez.Count - 1) {
                Index += 1;
                TryCallOnValueChange();
            } else if (UIInput.GetLeftKeyDown() && Index > 0) {
                Index -= 1;
                TryCallOnValueChange();
            }
        } else {
            SetLeftAndRightIcon(false);
        }

        if (Valuez.Count > 0) {
            ValueText.text = Valuez[Index].ToString();
        }
    }
}
