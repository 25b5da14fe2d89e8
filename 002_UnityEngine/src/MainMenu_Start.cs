/*
 * Title menu. Up and down move TitleChooseIndex, clamped to the range of Choosez, and the matching
 * sprite shows the choice. On Enter, index 0 starts a new game after the menu transition, 1 and 2
 * open the continue panel in one- or two-player mode, and 3 returns to Title.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_Start : MonoBehaviour
{
  public Image ChooseShower;
  public Sprite[] Choosez;

  public MainMenu_Continue mainMenu_Continue;

  public GameObject Title;

  public int TitleChooseIndex;

  // Start is called before the first frame update
  void Start()
  {
    
  }

  // Update is called once per frame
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
      // With four sprites, the index stops at 3 no matter how many times down is pressed.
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
          // Disabling first ignores further input while the transition plays.
          this.enabled = false;
          mainMenu_Continue.aMainMenuHandle.turn(() =>
          {
            GameFlow.startNewGameAtChooseDoor();
          });
          break;

        case 1:
          mainMenu_Continue.mode = GameManager.Mode.onePlayer;
          mainMenu_Continue.gameObject.SetActive(true);
          this.gameObject.SetActive(false);
          break;

        case 2:
          mainMenu_Continue.mode = GameManager.Mode.twoPlayer;
          mainMenu_Continue.gameObject.SetActive(true);
          this.gameObject.SetActive(false);
          break;

        case 3:
          Title.SetActive(true);
          this.gameObject.SetActive(false);
          break;
      }
    }

    
    ChooseShower.sprite = Choosez[TitleChooseIndex];
  }
}
