/*
 * Runs a dialogue from the Talk asset when surveyed, through the shared big AVGSystem with this
 * object as the caller. The PlayerControl overload starts at once, while the Player overload may
 * first walk the player to talkPosition and start on arrival. A Once talk records its name as true
 * in DataCenter's global bool table and destroys itself. On later loads, Start destroys it at once
 * when that flag is already set.
 */
using System;
using UnityEngine;

public class SurveyObject_Talk : MonoBehaviour {
    /// <summary>
    /// Start overwrites this with nameGameObject's name.
    /// </summary>
    string GlobalSetName = "TalkOnce-1";
    public bool Once = true;
    public GameObject nameGameObject;
    public TextAsset Talk;

    protected AVGSystem aAVGSystem;

    [HeaderAttribute("走到指定點說話嗎?")]
    public bool goToTalkPosition = true;
    [HeaderAttribute("自動移動到的說話的點，未設定則不移動直接執行")]
    public Transform talkPosition;

    public void OnSurvey(PlayerControl playerControl) {
        aAVGSystem = ManyAvgManager.active.GetBigAvg;
        aAVGSystem.callObject = gameObject;

        aAVGSystem.StartStoryWithPlayer(playerControl, Talk);

        if (Once) {
            DataCenter.GlobalDataBoolTable[GlobalSetName] = true;
            Destroy(gameObject);
        }
    }

    public void OnSurvey(Player player) {
        // Start fills a null talkPosition with this transform. After Start, this branch therefore
        // runs whenever goToTalkPosition is true, and the player walks to this object's own x.
        if (talkPosition != null && goToTalkPosition) {
            player.controllable = false;
            if (GameSystem.active.pauseMenu)
                GameSystem.active.pauseMenu.canESC_Pause = false;
            player.moveTargetX = talkPosition.position.x;
            player.onMoveToTargeted = () => {
                faceThisAndStartAvg(player);
            };
        } else {
            faceThisAndStartAvg(player);
        }

        
    }

    private void faceThisAndStartAvg(Player player) {
        // 面向這個AVG觸發者
        UnitHelper.faceTo(player.transform, transform.position, player.originLocalScale.x);

        aAVGSystem = ManyAvgManager.active.GetBigAvg;
        aAVGSystem.callObject = gameObject;

        aAVGSystem.StartStoryWithPlayers(Talk);

        if (Once) {
            DataCenter.GlobalDataBoolTable[GlobalSetName] = true;
            Destroy(gameObject);
        }
    }

    private void OnDestroy() {
        
        // Destroying the object also ends the player's survey of it, when a PlayerControl exists.
        if (PlayerControl. IsPlayerControlExist) {
            PlayerControl.The.ExitSurvey(GetComponent<SurveyObject>());
        }
        
    }

    // Start is called before the first frame update
    void Start() {
        GetComponent<SurveyObject>().type = SurveyObject.Type.bubble;

        GlobalSetName = nameGameObject.name;

        if(DataCenter.GlobalDataBoolTable.ContainsKey(GlobalSetName) && DataCenter.GlobalDataBoolTable[GlobalSetName]) {
            Destroy(gameObject);
            return;
        }

        if(talkPosition == null) {
            talkPosition = transform;
        }
    }
}
