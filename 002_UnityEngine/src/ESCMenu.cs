/*
 * Runs the pause menu. Enabling it pauses all sounds and AVG playback and shows the main list;
 * disabling it resumes them and sets the start canvas animator speed back to 1. Up and down move
 * Index within the Menu sprites, and Enter resumes, opens Options, or returns to the main menu
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ESCMenu : MonoBehaviour
{
    public int Index;
    public GameObject MenuGameObject;
    public GameObject Options;
    public Image MenuShower;
    public Sprite[] Menu;
    /// <summary>
    /// Returns from the options panel to the main list with the first item selected.
    /// </summary>
    public void BackToFirst() {
        Index = 0;
        MenuGameObject.SetActive(true);
        Options.SetActive(false);
    }
    private void OnEnable()
    {
        Sound.active.pauseAll();
        ManyAvgManager.active.pauseAll();
        MenuGameObject.SetActive(true);
        Options.SetActive(false);
        Index = 0;
    }
    private void OnDisable()
    {
        GameManager.The.StartCanvas.GetComponent<Animator>().speed = 1 ;
        Sound.active.unPauseAll();
        ManyAvgManager.active.tryContinueAll();
    }


    void Start()
    {
    }
    void Update()
    {
        if (UIInput.GetEscapeKeyDown() && MenuGameObject.activeInHierarchy)
        {
            GameManager.The.aState = GameManager.The.aUIHandle.OldState;
            gameObject.SetActive(false);
        }


        // Up and down are not gated on the main list being shown, so they still change Index while
        // Options is open.
        if (UIInput.GetUpKeyDown()) {
            Index -= 1;
            if (Index < 0) {
                Index = 0;
            }
        }
        if (UIInput.GetDownKeyDown()) {
            Index += 1;
            if (Index >= Menu.Length) {
                Index = Menu.Length - 1;
            }
        }
        if (UIInput.GetEnterKeyDown() && MenuGameObject.activeInHierarchy) {
            switch (Index) {
                case 0:
                    GameManager.The.aState = GameManager.The.aUIHandle.OldState;
                    gameObject.SetActive(false);
                    break;
                case 1:
                    MenuGameObject.SetActive(false);
                    Options.SetActive(true);
                    break;
                case 2:
                    // Registers the cross-scene cleanup on OnEndScene before asking for the
                    // MainMenu scene.
                    GameManager.The.OnEndScene+=()=> GameFlow.clearCrossSceneObjectAndStaticPlayerzList();
                    GameManager.The.changeNewScene("MainMenu");
                    gameObject.SetActive(false);
                    break;

            }
        }

        MenuShower.sprite = Menu[Index];
    }
}
