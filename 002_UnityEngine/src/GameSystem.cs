/*
 * Per-scene controller that other code reaches through the static active field. Awake restores the
 * language and the "ep" value from stored data. Start wires the controller setter and camera to
 * Player.active, hides the choice and move buttons in the game type, and then broadcasts BGWStart.
 * Update stops the joystick hint animation once the player first moves. The fade helpers play
 * "to-black" and "to-clear" states on animator and run a callback after the state's length in real
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using bgw;
using DrareTor.PlugAndPlayJoystick;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

//遊戲的系統
public class GameSystem : MonoBehaviour {
    public enum Type {
        intoGame,
        game,
    }

    public Type type = Type.game;

    [Header("章節")]
    [Tooltip("請設定1~5")]
    public int ep;

    /***暫停相關***/
    public PauseMenu pauseMenu;

    public Camera mainCamera;
    public static GameSystem active;
    public Image leftMoveButton, rightMoveButton;
    public ControllerSetter controllerSetter;
    public CameraAgent cameraAgent;
    public GameObject choosePad;

    public BgwUIButton leftChoose, rightChoose;


    public EventSystem eventSystem;
    public PointerEventData pointerEventData;
    public AudioMixerGroup[] audioMixerGroups;

    public Animator joystickAnimator;

    public Animator aButtonAnimator;
    public GameObject a;
    public UIButtonToAxis buttonLeft, buttonRight;

    public Animator animator;


    const string shineDouble = "control-ui-shine-double", none = "none";
    public Button aButton;
    const string aShine = "a-shine";

    /// <summary>
    /// Reads the chapter from active rather than from this instance; with ep 3 it yields
    /// "system-brightness-light-ep-3".
    /// </summary>
    public string getEpSaveLoadString { get => "system-brightness-light-ep-" + active.ep; }

    void Awake() {
        active = this;
        #region  ep錯誤檢測
        // A chapter of 0 is only logged; Awake carries on.
        if (ep == 0) {
            Debug.LogError("GameSystem的EP不可設定為0");
        }


        mainCamera = Camera.main;

        pointerEventData = new PointerEventData(eventSystem);

        #endregion

        // Seeds the global "ep" value from stored data only when no earlier scene has set it.
        if (!DataCenter.GlobalDataFloatTable.ContainsKey("ep")) {
            DataCenter.setOrAddValueForFloatTable("ep", f.LoadFloat("ep"));
        }

        LanguageSystem.NowLanguageIndex = f.intBook["LanguageSystem.NowLanguageIndex"];
        LanguageSystem.NowLanguage = f.stringBook["LanguageSystem.NowLanguage"];
        // An index of 0 is treated as unset, and both the index and the language name are then
        // replaced with defaults.
        if (LanguageSystem.NowLanguageIndex == 0) {
            LanguageSystem.NowLanguageIndex = 41;
            LanguageSystem.NowLanguage = "ChineseTraditional";
        }

        print("語系:" + LanguageSystem.NowLanguage);
    }

    void OnDestroy() {
    }

    public void controlA(bool open) {
    }

    void Start() {

        #region 起始場景設定 (by player1)

        // The camera agent follows Player.active and is started by hand after its target is set;
        // without a controllerSetter the camera agent is disabled instead.
        if (controllerSetter) {
            controllerSetter.aPlayerControl = Player.active;
            controllerSetter.ControllerSetterStart();
            if (cameraAgent) {
                cameraAgent.target = Player.active.gameObject;
                cameraAgent.Start();
            }
        }
        else {
            cameraAgent.enabled = false;
        }

        Cursor.visible = false;

        #endregion

        // Only the game type hides the choice buttons, the move axes and the A button; intoGame
        // keeps them.
        if (type != Type.intoGame) {
            if (type == Type.game) {
                leftChoose.gameObject.SetActive(false);
                buttonLeft.gameObject.SetActive(false);
                rightChoose.gameObject.SetActive(false);
                buttonRight.gameObject.SetActive(false);
                aButtonAnimator.gameObject.SetActive(false);
                a.SetActive(false);
            }
        }

        // Button colour changes stay off until Update sees the first move input.
        buttonLeft.enableSetColor = buttonRight.enableSetColor = false;
        // Sent to this object and its children after setup. Receivers without BGWStart are
        // ignored.
        BroadcastMessage("BGWStart", SendMessageOptions.DontRequireReceiver);
    }

    public void setMoveButtonVisible(bool open) {
        leftMoveButton.enabled = rightMoveButton.enabled = open;
    }

    void OnDisable() {
        ASoundManager.clear();
    }

    void Update() {
        #region 搖桿閃爍取消

        switch (type) {
            case Type.intoGame:
                Cursor.visible = false;
                break;
            case Type.game:
                // When the double-shine hint is still playing and the player moves, the hint is
                // cancelled for good and button colouring is switched back on.
                if (joystickAnimator.GetCurrentAnimatorStateInfo(0).IsName(shineDouble)) {
                    if (Player.active.aPlayerControlInput.IsLeftMove || Player.active.aPlayerControlInput.IsRightMove) {
                        buttonLeft.enableSetColor = buttonRight.enableSetColor = true;
                        joystickAnimator.Play(none);
                        // Update(0) applies the jump to "none" at once, before the animator is
                        // disabled and would no longer evaluate.
                        joystickAnimator.Update(0);
                        joystickAnimator.enabled = false;
                    }
                }

                break;
        }

        #endregion
    }

    /// <summary>
    /// Sets the speed and starts the state, and Update(0) makes the state info report that new
    /// state; the wait is in real time, so the callback still fires when Time.timeScale is 0.
    /// </summary>
    IEnumerator fadeToX(string stateName, System.Action onOver, float speed = 1) {
        animator.speed = speed;
        animator.Play(stateName);
        animator.Update(0);
        var time = animator.GetCurrentAnimatorStateInfo(0).length;
        yield return new WaitForSecondsRealtime(time);
        if (onOver != null) {
            onOver();
        }
    }

    public void snapToBlack() {
        // Normalized time 1 jumps straight to the end of the fade, and Update(0) applies that pose
        // in the same frame.
        animator.Play("to-black", 0, 1);
        animator.Update(0);
    }

    public void snapToClear() {
        animator.Play("to-clear", 0, 1);
        animator.Update(0);
    }

    public void fadeToBlack(System.Action onOver, float speed = 1) {
        StartCoroutine(fadeToX("to-black", onOver, speed));
    }

    public void fadeToClear(System.Action onOver, float speed = 1) {
        StartCoroutine(fadeToX("to-clear", onOver, speed));
    }

    public void setAShine(bool isShine) {
        // Nothing happens while the A-button animator is disabled.
        if (!aButtonAnimator.enabled) return;
        if (isShine) {
            aButtonAnimator.enabled = true;
            aButtonAnimator.Play(aShine);
        }
        else {
            // Stopping takes effect only if the shine is the state currently playing.
            if (aButtonAnimator.GetCurrentAnimatorStateInfo(0).IsName(aShine)) {
                aButtonAnimator.Play(none);
                aButtonAnimator.Update(0);
                aButtonAnimator.enabled = false;
            }
        }
    }

    public void gameOver() {
        print("Game Over!");
    }
}
