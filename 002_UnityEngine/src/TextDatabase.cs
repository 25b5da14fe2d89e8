/*
 * UI strings for one language, set in the Inspector and defaulting to Chinese text.
 * UISettingBoolOption reads Option_Open and Option_Close from the current language's copy through
 * LanguageSystem.
 */
using UnityEngine;

public class TextDatabase : MonoBehaviour
{
    public string SaveBlockText = "儲存格";
    
    public string MorePressLCoverSaveText = "再按一次L覆蓋存檔";
    public string SaveBlockNoneText = "無";

    public string Item_MoreThanInfomation = "...[完整訊息按E顯示]";
    public string Option_Open = "開";

    public string Option_Close = "關";
    
    public string chooseSelectData = "選擇";

    public string back = "返回";

    public string[] ChapterIntToString;


    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
