/*
 * Handles the title menu: up and down move TitleChooseIndex within the range of Choosez and show
 * the matching sprite. Enter opens the start panel for 0 and the options for 1, and quits for 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_First : MonoBehaviour
{
    public MainMenu_Continue aMainMenu_Continue;
    public Image ChooseShower;
    public Sprite[] Choosez;
    public GameObject Title;
    public GameObject StartPanel;
    public GameObject Continue;
    public GameObject Options;
    public int TitleChooseIndex;

    void Start()
    {
    }

    void Update()
    {
        if (UIInput.GetUpKeyDown())
        {
            TitleChooseIndex--;
            if (TitleChooseIndex < 0)
            {
                TitleChooseIndex = 0;
            }
        }

        if (UIInput.GetDownKeyDown())
        {
            TitleChooseIndex++;
            // With three sprites the index stops at 2, so the last sprite is the one shown for
            // quitting.
            if (TitleChooseIndex > Choosez.Length - 1)
            {
                TitleChooseIndex = Choosez.Length - 1;
            }
        }

        if (UIInput.GetEnterKeyDown())
        {
            switch (TitleChooseIndex)
            {
                case 0:


                    Title.SetActive(false);
                    StartPanel.SetActive(true);
                    Options.SetActive(false);


                    break;
                case 1:
                    Title.SetActive(false);
                    Continue.SetActive(false);
                    Options.SetActive(true);
                    break;
                case 2:
                    game.Quit();
                    break;
                default:
                    break;
            }
        }

        // Set every frame, even without input, so the shown sprite follows the index.
        ChooseShower.sprite = Choosez[TitleChooseIndex];

    }
}
