using UnityEngine;

/// <summary>
/// The banner ad of the Google ad service. The service is not here: the banner is a plain object
/// that HideBanner takes off the screen.
/// </summary>
public class GoogleAD : MonoBehaviour
{
    public static GoogleAD active;

    public GameObject banner;

    void Awake()
    {
        active = this;
    }

    public void HideBanner()
    {
        if (banner)
        {
            banner.SetActive(false);
        }
    }
}
