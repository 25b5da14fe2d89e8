/*
 * Each frame, fills CircleImage with one minus the roll timer's GetPercentLessTime, so 0.25 fills
 * 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

public class RollUI : MonoBehaviour
{
    public PlayerControl aPlayerControl;
    public Image CircleImage;

    void Start()
    {
    }

    void Update()
    {
        float percent = aPlayerControl.RollTimer.GetPercentLessTime (); 
        CircleImage.fillAmount = 1-percent;
    }
}
