/*
 * Hiding spot. Surveying it while empty plays a 0.3 second open effect, hides the player and
 * registers this spot as the player's survey target. While the player is inside, pressing the
 * survey key with DefensiveLKey allowing it plays the effect again and brings the player out.
 * aState steps Empty, Entering, PlayerInside, Outing, then Empty, and InsidePlayer is held only
 * from entry until exit. Update also turns surveying off during a monster chase and back on once
 * it ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SurveyObject_HideItem : MonoBehaviour
{
    public enum State
    {
        Empty,
        Entering,
        PlayerInside,
        Outing
    }
    public State aState;
    public Trigger.Time DefensiveLKey;
    public GameObject OpenedGameObject;

    SurveyObject aSurveyObject;
    PlayerControl InsidePlayer;
    /// <summary>
    /// Ignored unless the state is Empty, so surveying during the transitions or while occupied
    /// does nothing.
    /// </summary>
    private void OnSurvey(PlayerControl aPlayerControl)
    {
        if ( aState == State.Empty)
        {
            InsidePlayer = aPlayerControl;
            StartCoroutine(OpenAndHide());
        }
        
    }

    IEnumerator OpenAndExit()
    {
        aState =  State.Outing;
        OpenedGameObject.SetActive(true);
        InsidePlayer.Show();
        InsidePlayer.Controllable = false;
        yield return new WaitForSeconds(0.3f);
        InsidePlayer.SetEInfoShow(true);
        InsidePlayer.SetEBoxText("HIDE");
        InsidePlayer.Controllable = true;
        // IgnoreSurveyTimer is refreshed only outside a chase.
        if(!GameManager.The.MonsterChaseEnter) InsidePlayer.IgnoreSurveyTimer.RefreshTrigger();
        OpenedGameObject.SetActive(false);
        aState = State.Empty;
        InsidePlayer = null;
    }

    IEnumerator OpenAndHide()
    {
        aState = State.Entering;
        GameManager.PlayerLastPosition = InsidePlayer.transform.position;
        InsidePlayer.Controllable = false;
        OpenedGameObject.SetActive(true);
        InsidePlayer.SetEInfoShow(false);
        yield return new WaitForSeconds(0.3f);
        InsidePlayer.SetEInfoShow(true);
        OpenedGameObject.SetActive(false);
        // Refreshing DefensiveLKey here restarts the gate that Update checks before it allows an
        // exit.
        DefensiveLKey.RefreshTrigger();
        InsidePlayer.Hide();
        InsidePlayer.EnterSurvey(GetComponent<SurveyObject>());
        InsidePlayer.SetEBoxText("OUT");
        tre.Set(InsidePlayer.transform);
        tre.xPos = transform.position.x;
        aState = State.PlayerInside;
    }

    void Start()
    {
        aSurveyObject = GetComponent<SurveyObject>();
        GetComponent<SurveyObject>().ShowEBoxText = "HIDE";
    }

    /// <summary>
    /// Remembers that this spot turned surveying off for a chase. CanSurvey is then restored once,
    /// on the first frame after the chase ends, instead of being forced true every frame.
    /// </summary>
    bool IsMonsterChaseEnter;
    void Update()
    {
        if (GameManager.The.MonsterChaseEnter)
        {
            aSurveyObject.CanSurvey = false;
            IsMonsterChaseEnter = true;
        } else if (IsMonsterChaseEnter)
        {
            IsMonsterChaseEnter = false;
            aSurveyObject.CanSurvey = true;
        }

        if (aState == State.PlayerInside && DefensiveLKey.Trigger() && Input.GetKeyDown(InsidePlayer.aPlayerControlInput.Survey) )
        {
            StartCoroutine(OpenAndExit());
        }
    }
}
