/*
 * Fills one save-slot tile from the save it points to: the slot label, chapter name and
 * screenshot, or the none text with the image hidden. MainMenu_Continue calls ini on enable. The
 * save index comes from getRealIndex with that menu's mode, so the mode must be set first.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveBlock : MonoBehaviour
{
    public int Index;
    public bool LoadOK;

    public MainMenu_Continue mainMenu_Continue;

    public Text SaveBlockNumberText;
    public Text ChapterText;
    public Image ScreenImage;
    public GameObject SelectBox;
    private Sprite screenSprite;

    public void ini()
    {
        SaveSystem aSaveSystem = new SaveSystem();
        aSaveSystem.SaveBlockIndex = 
            GameFlow.getRealIndex(mainMenu_Continue.mode, Index);
        TextDatabase aTextDatabase = LanguageSystem.GetNowLanguageTextDatabase();

        SaveBlockNumberText.text =
            aTextDatabase.SaveBlockText + (Index + 1).ToString();
        // Every tile starts unhighlighted; the menu's Update shows the selected one.
        SelectBox.SetActive(false);

        if (aSaveSystem.IsExist())
        {
            // The saved chapter number indexes ChapterIntToString directly.
            ChapterText.text = aTextDatabase.ChapterIntToString[aSaveSystem.LoadChapter()];

            Texture2D aTexture2D = aSaveSystem.LoadScreenImage();
            ScreenImage.enabled = true;
            // A new sprite, pivoted at its centre, is built from the loaded screenshot on every
            // ini call; the one built before goes with its texture.
            if (screenSprite) { Destroy(screenSprite.texture); Destroy(screenSprite); }
            ScreenImage.sprite = screenSprite =
                Sprite.Create(aTexture2D,
                new Rect(0, 0, aTexture2D.width, aTexture2D.height),
                new Vector2(0.5f, 0.5f));
        }
        else
        {
            ChapterText.text = aTextDatabase.SaveBlockNoneText;
            ScreenImage.enabled = false;
        }
    }

    void Update()
    {
    }

}
