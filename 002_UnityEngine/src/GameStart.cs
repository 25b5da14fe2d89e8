/*
 * Startup scene logic that runs once before the main menu. It counts launches in PlayerPrefs and,
 * on the first launch only, picks the interface language and stores it in f.stringBook. It then
 * applies the saved screen and volume settings, hides the cursor and goes to the "MainMenu" scene.
 */
using UnityEngine;
using bgw;

public class GameStart : MonoBehaviour {
    void Start() {
        /*** 起始預熱緩衝區開啟 ***/
        #region 設定語言

        var count = PlayerPrefs.GetInt("play-count", 0);
        count++;
        // Only the first launch chooses a language; every branch of this switch ends on the
        // "ChineseTraditional" string, since English and unlisted system languages are redirected
        // to it.
        if (count == 1) {
            switch (Application.systemLanguage) {
                case SystemLanguage.Chinese:
                    LanguageSystem.NowLanguage = SystemLanguage.ChineseTraditional.ToString();
                    break;
                case SystemLanguage.English:
                    print("未開放使用英文，自動轉成中文");
                    LanguageSystem.NowLanguage = SystemLanguage.ChineseTraditional.ToString();
                    break;
                case SystemLanguage.ChineseTraditional:
                    LanguageSystem.NowLanguage = Application.systemLanguage.ToString();
                    break;
                default:
                    print("未開放使用英文，自動轉成中文");
                    LanguageSystem.NowLanguage = SystemLanguage.ChineseTraditional.ToString();
                    break;
            }

            f.stringBook["LanguageSystem.NowLanguage"] = LanguageSystem.NowLanguage;
        }

        print("設定語言:" + LanguageSystem.NowLanguage);

        PlayerPrefs.SetInt("play-count", count);
        PlayerPrefs.Save();
        #endregion

        // Lists the resolutions the display reports, for the log only.
        foreach (var resolution in Screen.resolutions) {
            Debug.Log(resolution.width + "x" + resolution.height);
        }

        SystemSettingz.UseFullScreen();
        SystemSettingz.UseResolution();
        SystemSettingz.UseVolume();
        Cursor.visible = false;

        scene.Go("MainMenu");

        /*** 起始預熱緩衝區結束 ***/
    }

    // Update is called once per frame
    void Update() {
    }
}
