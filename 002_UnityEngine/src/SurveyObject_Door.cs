/*
 * Scene-changing door. OnSurvey unregisters the door from the player and optionally removes
 * chasing monsters. It then stops the game timer, records the facing, the last position, the new
 * state and the spawn point name in GameManager, and asks GameManager to switch to GoToScene.
 */
using UnityEngine;

public class SurveyObject_Door : MonoBehaviour
{
    public GameManager.PlayerFaceTo aPlayerFaceTo;
    public bool GetRidOfMonsters;
    public PlayerControl.State SetPlayerState;
    public string GoToPosituinName = "";
    public string GoToScene = "";

    public void OnSurvey()
    {
        PlayerControl.The.ExitSurvey(GetComponent<SurveyObject>());
        if (GetRidOfMonsters)
            GameManager.RemoveChasingMonsters();

        GameTimer.The.Playing = false;
        GameManager.aPlayerFaceTo = aPlayerFaceTo;
        GameManager.PlayerLastPosition = PlayerControl.The.transform.position;
        GameManager.NewSceneState = SetPlayerState;
        GameManager.PlayerGoToPosition = GoToPosituinName;
        GameManager.The.TurnNewSceneName = GoToScene;
        GameManager.The.TurnNewScene();

    }

    void Start()
    {
        // Replaces the SurveyObject's prompt text at Start, overwriting any value set on it
        // earlier.
        GetComponent<SurveyObject>().ShowEBoxText = "ENTER";
    }

    // Update is called once per frame
    void Update()
    {
    }

}
