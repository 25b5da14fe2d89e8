/*
 * Fills the Text component on this object once, in Start, with the current language's string for
 * word, so a later language change does not update it.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class MultiLanguageText : MonoBehaviour
{
    public Word word;

    public enum Word
    {
        EChooseTip,//Enter/A - Choose 
        ESCBack,//Esc/B - Back
        CoverSave,//Press Left Ctrl + S to save
    }

    void Start()
    {
        TextDatabase textDatabase = LanguageSystem.GetNowLanguageTextDatabase();
        // A Word value without a case leaves the text empty.
        string text = "";
        switch (word)
        {
            case Word.EChooseTip:
                text = textDatabase.chooseSelectData;
                break;
            case Word.ESCBack:
                text = textDatabase.back;
                break;
            case Word.CoverSave:
                text = textDatabase.MorePressLCoverSaveText;
                break;
        }
        GetComponent<Text>().text = text;
    }

    void Update()
    {

    }
}
