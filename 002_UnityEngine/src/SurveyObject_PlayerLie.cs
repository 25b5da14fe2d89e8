/*
 * Rescue point for a downed LiePlayer. Surveying starts a hold-to-help action: the helper plays
 * "save" and LiePlayer plays "get-up". While helping, each frame adds GameTimer.DeltaTime to
 * HelpTime as long as the helper holds the survey key. Letting go calls LoseSaveOther, which
 * resets both animations and HelpTime. Reaching NeedHelpTime wakes LiePlayer, frees the helper and
 * deactivates this object.
 */
using UnityEngine;

public class SurveyObject_PlayerLie : MonoBehaviour
{
    public float HelpTime;
    public float NeedHelpTime = 3;
    public PlayerControl LiePlayer;
    bool Helping;
    PlayerControl HelpPlayer;

    internal void LoseSaveOther()
    {
        LiePlayer.aThreePartAniamtorController.SetFullState("lie");
        HelpPlayer.aThreePartAniamtorController.SetFullState("stand");
        HelpPlayer.aSurveyObject_PlayerLie = null;
        print("救援失敗");
        Helping = false;
        HelpTime = 0;
    }

    private void OnSurvey(PlayerControl aPlayerControl)
    {
        HelpPlayer = aPlayerControl;
        HelpPlayer.aSurveyObject_PlayerLie = this;
        Helping = true;
        HelpTime = 0;
        HelpPlayer.aThreePartAniamtorController.SetFullState("save");
        LiePlayer.aThreePartAniamtorController.SetFullState("get-up");
    }

    void Start()
    {
        GetComponent<SurveyObject>().ShowEBoxText = "HELP";
    }

    void SuccessSaveOther()
    {
        Helping = false;
        print("救援成功");
        LiePlayer.WakeUp();
        HelpPlayer.aThreePartAniamtorController.SetFullState("stand");
        HelpPlayer.aSurveyObject_PlayerLie = null;
        // Deactivating also runs SurveyObject's OnDisable. GetComponent still finds components on
        // an inactive object, so the ExitSurvey call that follows still works.
        gameObject.SetActive(false);
        HelpPlayer.ExitSurvey(GetComponent<SurveyObject>());
    }

    // Update is called once per frame
    void Update()
    {
        // Removing LiePlayer's own registration every frame stops the downed player from surveying
        // its own rescue point.
        if (LiePlayer.EnterSurveyObject)
        {
            if (LiePlayer.EnterSurveyObject.gameObject == gameObject)
            {
                LiePlayer.ExitSurvey(GetComponent<SurveyObject>());
            }
        }
        if (Helping)
        {
            if (!Input.GetKey(HelpPlayer.aPlayerControlInput.Survey))
            {
                LoseSaveOther();
            }
            else
            {
                HelpTime += GameTimer.DeltaTime;
                // With NeedHelpTime 3, the key must stay held until the DeltaTime values add up to
                // 3 seconds. A single release resets HelpTime to 0.
                if (HelpTime >= NeedHelpTime)
                {
                    SuccessSaveOther();
                }
            }
        }
    }
}
