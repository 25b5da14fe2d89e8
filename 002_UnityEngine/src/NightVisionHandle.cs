/*
 * Switches night vision: Open shows the light but enables GameManager.The.nightVisionEffect only
 * when FixSetting.openNightVision is set, while Close always disables both.
 */
using UnityEngine;
[System.Serializable]
public class NightVisionHandle
{
    public GameObject NightVisionLight;
    public void Close()
    {
        NightVisionLight.SetActive(false);
        GameManager.The.nightVisionEffect.enabled = false;
    }

    public void Open()
    {
        NightVisionLight.SetActive(true);
        if (FixSetting.openNightVision)
            GameManager.The.nightVisionEffect.enabled = true;
    }
}
