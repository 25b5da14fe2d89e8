/*
 * Runs the save-slot screen, both for starting a new game and for continuing one. Update moves
 * Index through the SaveBlockz grid with the direction keys, clamps it and highlights that block.
 * Enter turns the on-screen slot into a save index with GameFlow.getRealIndex(mode, Index). It
 * then starts a new game, asking first through CheckOverridePanel when a save exists, or loads the
 * save; both happen inside MainMenuHandle.turn's fade. Escape leaves as backDoing says, and
 * OnEnable re-initialises every block.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_Continue : MonoBehaviour
{

    public MainMenuHandle aMainMenuHandle;
    /// <summary>
    /// Blocks per row: up and down move Index by this, so with 3, Index 4 goes up to 1 or down to
    /// 7.
    /// </summary>
    public int LineCount = 3;

    public enum Type
    {
        StartNewGame,
        Continue
    }

    public enum BackDoing
    {
        goBackScene,
        goBackStart
    }

    public Type aType;
    public BackDoing backDoing;

    public GameObject CheckOverridePanel;
    public Text CoverSaveText;
    public Text chooseSelectDataText;
    public Text backText;

    public int Index;

    public GameManager.Mode mode;
    
    public SaveBlock[] SaveBlockz;

    void backToChoose()
    {
        GameFlow.state = GameFlow.State.title;
        switch (backDoing)
        {
            case BackDoing.goBackScene:

                aMainMenuHandle.turn(() =>
                {
                    this.aMainMenuHandle.gameObject.SetActive(false);
                });

                break;
            case BackDoing.goBackStart:
                this.aMainMenuHandle.backToStart();

                break;
        }
    }

    void OnEnable()
    {

        switch (GameFlow.state)
        {
            case GameFlow.State.chooseToNewGame:

                // The mode is stored as a float under this key and cast back; in other states mode
                // keeps its previous value.
                mode = (GameManager.Mode)DataCenter.GlobalDataFloatTable["GameManager.mode"];
                print(mode);


                break;
            case GameFlow.State.title:
                break;
            case GameFlow.State.game:
                break;
            default:
                break;
        }

        // Runs after mode is set, because each block's ini derives its save index from this
        // component's mode.
        for (int i = 0; i < SaveBlockz.Length; i++)
        {
            SaveBlockz[i].ini();
        }
        CheckOverridePanel.SetActive(false);
    }

    void startNewGame()
    {
        // Disabling stops Update, so no further keys are read while the fade runs.
        this.enabled = false;

        aMainMenuHandle.turn(() =>
        {
            GameFlow.state = GameFlow.State.game;

            GameFlow.startNewGameAtStandard(GameFlow.getRealIndex(mode,Index));
        });
    }

    void Update()
    {
        if (!CheckOverridePanel.activeInHierarchy)
        {
            if (UIInput.GetUpKeyDown())
            {
                // Each move hides the old highlight first; the new one is shown at the end of
                // Update, after clamping.
                SaveBlockz[Index].SelectBox.SetActive(false);
                Index -= LineCount;
            }
            else if (UIInput.GetDownKeyDown())
            {
                SaveBlockz[Index].SelectBox.SetActive(false);
                Index += LineCount;
            }
            else if (UIInput.GetLeftKeyDown())
            {
                SaveBlockz[Index].SelectBox.SetActive(false);
                Index--;
            }
            else if (UIInput.GetRightKeyDown())
            {
                SaveBlockz[Index].SelectBox.SetActive(false);
                Index++;
            }
            else if (UIInput.GetEnterKeyDown())
            {

                print(Index + ":choose");

                SaveSystem aSaveSystem = new SaveSystem();
                aSaveSystem.SaveBlockIndex = GameFlow.getRealIndex(mode, Index);

                switch (aType)
                {
                    case Type.StartNewGame:

                        if (aSaveSystem.IsExist())
                        {
                            CheckOverridePanel.SetActive(true);
                        }
                        else
                        {
                            startNewGame();
                        }

                        break;
                    case Type.Continue:

                        // Continue on an empty slot does nothing.
                        if (aSaveSystem.IsExist())
                        {
                            this.enabled = false;

                            aMainMenuHandle.turn(() =>
                            {

                                GameManager.NowSaveBlockIndex = GameFlow.getRealIndex(mode, Index);

                                aSaveSystem.LoadAndRun();
                            });
                        }

                        break;
                    default:
                        break;
                }
            }

            if (UIInput.GetEscapeKeyDown())
            {
                backToChoose();
            }
        }
        else if (CheckOverridePanel.activeInHierarchy)
        {
            // The Enter that opens this panel cannot confirm it in the same frame, because the two
            // branches exclude each other; a later Enter overwrites the save.
            if (UIInput.GetEnterKeyDown())
            {
                startNewGame();
            }

            if (UIInput.GetEscapeKeyDown())
            {
                CheckOverridePanel.SetActive(false);
            }
        }

        // Clamping works on the flat index, so with 6 blocks and LineCount 3, Index 1 moving up
        // gives -2 and lands on 0, and Index 5 moving right stays at 5.
        if (Index < 0)
        {
            Index = 0;
        }
        if (Index >= SaveBlockz.Length)
        {
            Index = SaveBlockz.Length - 1;
        }

        SaveBlockz[Index].SelectBox.SetActive(true);

    }
}
