/*
 * Test UI for ClipManager. Buttons add five rounds or fire one, reloading from the reserve when
 * the clip is empty, and Update shows the ClipManager text each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test_ClipManager : MonoBehaviour
{
    public ClipManager OneShotWeapen;
    public Text ShowInfomationText;

    public void UICall_Get5Clip() {
        float OverMaxCount = 0;
        OneShotWeapen.GetClip(5, out OverMaxCount);

        if (OverMaxCount > 0) {
            print("多出" + OverMaxCount + "顆彈藥");
        }

        if (!OneShotWeapen.HasEnoughClipToShot()) {
            OneShotWeapen.PutReserveToEquip();
        }
    }

    public void UICall_Shot1Clip() {
        if (OneShotWeapen.HasEnoughClipToShot()) {
            OneShotWeapen.Shot1Clip();
            // The clip reloads right after the last shot: with clip 1, reserve 4 and max 6, the
            // clip goes to 0 and then 4 rounds move in.
            if (!OneShotWeapen.HasEnoughClipToShot()) {
                OneShotWeapen.PutReserveToEquip();
            }
        } else {
            // An empty clip reloads first, and the shortage message appears only if the reserve
            // was empty too.
            OneShotWeapen.PutReserveToEquip();
            if (!OneShotWeapen.HasEnoughClipToShot()) {
                print("彈藥不足");
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ShowInfomationText.text = OneShotWeapen.ToString();
    }
}
