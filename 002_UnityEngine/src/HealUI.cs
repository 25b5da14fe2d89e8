using UnityEngine;
using UnityEngine.UI;

public class HealUI : MonoBehaviour
{
  public PlayerControl aPlayerControl;
  public Image CircleImage;

  // Start is called before the first frame update
  void Start()
  {
    
  }

  // Update is called once per frame
  void Update()
  {
    // Share of the heal hold done: 0.5 s of a 1 s hold fills half the circle.
    CircleImage.fillAmount = aPlayerControl.NowHealPressTime / aPlayerControl.NeedHealPressTime;
    // Hidden once full, so the ring only shows while charging.
    if (CircleImage.fillAmount >= 1)
    {
      CircleImage.enabled = false;
    }
    else
    {
      CircleImage.enabled = true;

    }
  }
}
