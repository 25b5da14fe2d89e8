using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public static class ADTest
{
    /// <summary>
    /// Waits until the ad service has the placement ready to show.
    /// </summary>
    public static IEnumerator loadAD(string placementId)
    {
        while (!Advertisement.IsReady(placementId))
        {
            yield return new WaitForSeconds(0.5f);
        }
        Debug.Log("廣告[" + placementId + "]已準備好");
    }
}
