/*
 * Pause menu with three states: the main buttons (first), a brightness panel and a game-menu
 * confirm panel. Each frame Update puts controller focus back on a fitting control when focus is
 * lost or sits on escButton, and routes Escape. doESC pauses the game timer, player control and
 * sounds, and onPointerDownResumeButton undoes this. Brightness is the global light intensity,
 * kept in f.floatBook under GameSystem.active.getEpSaveLoadString. Start loads it, and it is saved
 * on resume, on quit and on application quit. quitGame fades out and then loads the "menu" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject fullScreen;
    public GameObject pauseMenuGameObject;
    public Button pauseMenuLastChooseButton;
    public Button escButton;
    public Button resumeButton;
    public Button brightnessButton;
    public Button gameMenuButton;
    public SetPositionByIndex escIndexManager;
    public Slider brightnessSlider;
    public Button buttonYes;
    public Button buttonNo;

    public Material ibi;
    public enum State
    {
        first, brightness, gameMenu
    }
    public State state;

    public GameObject brightnessPanel;
    public GameObject gameMenuCheckerPanel;

    public bool canESC_Pause = true;
    void Start()
    {
        fullScreen.SetActive(false);
        // The chained assignment puts the saved brightness into both the light and the slider.
        brightnessSlider.value = LightManager.active.globalLight.intensity = f.floatBook[GameSystem.active.getEpSaveLoadString];
        // The true argument includes inactive Images; escButton's images get a loop of their own
        // in case they are not under this object.
        foreach (var item in escButton.GetComponentsInChildren<Image>(true))
        {
            item.material = ibi;
        }

        foreach (var item in GetComponentsInChildren<Image>(true))
        {
            item.material = ibi;
        }

        // escIndexManager.Index is 1 while playing and 0 while paused; doESC and resume switch it.
        escIndexManager.Index = 1;
    }

    void Update()
    {
        switch (state)
        {
            case State.first:
                {
                    // OnSelect is called directly so the button shows its selected state along
                    // with the EventSystem focus.
                    if (EventSystem.current.currentSelectedGameObject == escButton.gameObject || EventSystem.current.currentSelectedGameObject == null)
                    {
                        EventSystem.current.SetSelectedGameObject(resumeButton.gameObject);
                        resumeButton.OnSelect(new BaseEventData(EventSystem.current));
                    }

                    // In the main state Escape toggles: it resumes if the menu is showing and
                    // pauses otherwise.
                    if (keyboard.DownMoment["escape"])
                    {
                        if (pauseMenuGameObject.activeInHierarchy)
                        {
                            onPointerDownResumeButton();
                        }
                        else
                        {
                            doESC();
                        }
                    }
                }
                break;
            case State.brightness:
                if (EventSystem.current.currentSelectedGameObject == escButton.gameObject || EventSystem.current.currentSelectedGameObject == null)
                {

                    EventSystem.current.SetSelectedGameObject(brightnessSlider.gameObject);
                    brightnessSlider.OnSelect(new BaseEventData(EventSystem.current));
                }

                // In either sub-panel Escape returns to the main buttons.
                if (keyboard.DownMoment["escape"])
                {
                    onPointerDownBack();
                }
                break;
            case State.gameMenu:
                if (EventSystem.current.currentSelectedGameObject == escButton.gameObject || EventSystem.current.currentSelectedGameObject == null)
                {

                    EventSystem.current.SetSelectedGameObject(buttonNo.gameObject);
                    buttonNo.OnSelect(new BaseEventData(EventSystem.current));
                }

                if (keyboard.DownMoment["escape"])
                {
                    onPointerDownBack();
                }
                break;
        }
    }

    public void doESC()
    {
        // Pausing needs canESC_Pause, a controllable player and the main state. Because pausing
        // clears Player.active.controllable, a second call while paused returns here.
        if (!canESC_Pause) return;

        if (!Player.active.controllable) return;
        if (state != State.first) return;
        escIndexManager.Index = 0;

        fullScreen.SetActive(false);
        Cursor.visible = true;
        state = State.first;
        setEnablePauseMenuButton(true);
        GameTimer.The.Playing = false;
        Player.active.controllable = false;
        Player.active.walkSound.volume = 0;
        Sound.active.pauseAll();
        pauseMenuGameObject.SetActive(true);
        EventSystem.current.SetSelectedGameObject(resumeButton.gameObject);
        resumeButton.OnSelect(new BaseEventData(EventSystem.current));
    }

    private void setEnablePauseMenuButton(bool setEnable)
    {
        // The main buttons are disabled while a sub-panel is open and re-enabled on return.
        resumeButton.enabled = brightnessButton.enabled = gameMenuButton.enabled = setEnable;
    }

    void OnApplicationQuit()
    {
        saveBrightness();
    }

    public void onPointerDownResumeButton()
    {
        Player.active.walkSound.volume = 1;
        Sound.active.unPauseAll();
        escIndexManager.Index = 1;

        fullScreen.SetActive(false);
        Cursor.visible = false;
        pauseMenuGameObject.SetActive(false);
        setEnablePauseMenuButton(false);
        GameTimer.The.Playing = true;
        pauseMenuGameObject.SetActive(false);
        canESC_Pause = true;
        saveBrightness();
        pauseMenuLastChooseButton = resumeButton;

        // Control comes back one frame later; until then doESC returns early, since it needs
        // Player.active.controllable.
        StartCoroutine(delayActivePlayerControllable());
    }
    IEnumerator delayActivePlayerControllable()
    {
        yield return null;
        Player.active.controllable = true;
    }

    void saveBrightness()
    {
        // Writes under the same key Start reads from.
        f.floatBook[GameSystem.active.getEpSaveLoadString] = LightManager.active.globalLight.intensity;
    }

    public void onPointerDownBrightnessButton()
    {
        state = State.brightness;
        brightnessPanel.SetActive(true);
        setEnablePauseMenuButton(false);
        EventSystem.current.SetSelectedGameObject(brightnessSlider.gameObject);
        brightnessSlider.OnSelect(new BaseEventData(EventSystem.current));
        // Remembered so onPointerDownBack can return focus to the button that opened the panel.
        pauseMenuLastChooseButton = brightnessButton;
    }

    public void onPointerDownGameMenuButton()
    {
        state = State.gameMenu;
        gameMenuCheckerPanel.SetActive(true);
        setEnablePauseMenuButton(false);
        pauseMenuLastChooseButton = gameMenuButton;
        EventSystem.current.SetSelectedGameObject(buttonNo.gameObject);
        buttonNo.OnSelect(new BaseEventData(EventSystem.current));
    }

    public void onPointerDownBack()
    {
        // Does nothing once quitGame has disabled this component.
        if (!enabled) return;
        state = State.first;
        brightnessPanel.SetActive(false);
        gameMenuCheckerPanel.SetActive(false);
        setEnablePauseMenuButton(true);
        EventSystem.current.SetSelectedGameObject(pauseMenuLastChooseButton.gameObject);
        pauseMenuLastChooseButton.OnSelect(new BaseEventData(EventSystem.current));
    }

    public void quitGame()
    {
        if (!enabled) return;
        saveBrightness();
        // Disabling stops Update and makes later quitGame and back calls return early, so quitting
        // runs once. Without GameSystem.active, nothing further happens.
        enabled = false;
        buttonNo.interactable = false;
        buttonYes.enabled = false;
        buttonYes.image.color = Color.white;
        if (GameSystem.active)
        {
            // UnscaledTime lets the fade animator run even while Time.timeScale is 0.
            GameSystem.active.animator.updateMode = AnimatorUpdateMode.UnscaledTime;
            AsyncOperation loadMenu = SceneManager.LoadSceneAsync("menu");
            // The menu scene loads in the background but does not activate until the fade callback
            // restores the timer and time scale and allows activation.
            loadMenu.allowSceneActivation = false;
            GameSystem.active.fadeToBlack(() =>
            {
                GameTimer.The.Playing = true;
                Time.timeScale = 1;
                loadMenu.allowSceneActivation = true;
            }, 2);
        }
    }

    public void onBrightnessSlideeChange(float value)
    {
        // Applied live; it is stored only when saveBrightness runs.
        LightManager.active.globalLight.intensity = value;
    }
}
