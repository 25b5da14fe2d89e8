/*
 * Starts loading the video placement in Start through ADTest.loadAD. toWatchAd shows the ad when
 * it is ready and otherwise activates noSign; the result callback logs failed and skipped views
 * and activates thankYou only when the ad finishes.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class WatchAd : MonoBehaviour {

    const string placementID="video";
    public GameObject thankYou,noSign;
    void Start () {
        StartCoroutine(ADTest.loadAD(placementID));

    }
    //播放廣告
    void showAd()
    {
        ShowOptions co = new ShowOptions();
        // The callback runs once playback ends, not when Show returns.
        co.resultCallback = showResult =>
        {
            switch (showResult)//看完廣告結果
            {
                case ShowResult.Failed: print("失敗"); break;
                case ShowResult.Skipped: print("跳過");break;
                case ShowResult.Finished:
                    //玩家獎勵                    
                    print("完成，感謝。");
                    thankYou.SetActive(true);                    
                   break;
            }
        };

        Advertisement.Show(placementID, co);//開始播放廣告
        print("播放廣告");
    }
    public void toWatchAd()
    {
        if (Advertisement.IsReady(placementID))
        {
            showAd();
        } else
        {
            noSign.SetActive(true);
        }
        print("玩家確認播放廣告");
    }
}
