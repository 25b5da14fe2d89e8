/*
 * Starts a dialogue the first time a Player enters its 2D trigger, walking the player to
 * talkPosition first when one is set, and then destroys its own object. OnTalkOver becomes the big
 * AVG system's end callback.
 */
using System;
using UnityEngine;

public class TalkTrigger : MonoBehaviour
{

    private bool once = false;
    public Action OnTalkOver;
    public TextAsset Talk;
    protected AVGSystem aAVGSystem;
    [Header("自動移動到的說話的點，未設定則不移動直接執行")]
    public Transform talkPosition;
    [Header("走到指定點說話嗎?")]
    public bool goToTalkPosition = true;
    public void ClearAVGEnd()
    {
        // Valid only after the talk has started, because aAVGSystem is assigned in
        // faceThisAndStartAvg.
        aAVGSystem.OnEnd = null;
    }
    private void OnTriggerEnter2D(Collider2D collider2D)
    {
        var PlayerBody = collider2D.GetComponentInParent<Player>();
        if (PlayerBody && !once)
        {
            // Set before any other work, so another collider of the same player cannot start the
            // talk a second time.
            once = true;
            PlayerBody.rigidbody2D.velocity = new Vector2(0, 0);
            GameSystem.active.setMoveButtonVisible(false);
            if (talkPosition != null && goToTalkPosition)
            {
                PlayerBody.controllable = false;
                PlayerBody.moveTargetX = talkPosition.position.x;
                PlayerBody.onMoveToTargeted = () => { faceThisAndStartAvg(PlayerBody); };
            }
            else
            {
                faceThisAndStartAvg(PlayerBody);
            }
        }
    }

    private void faceThisAndStartAvg(Player player)
    {
        UnitHelper.faceTo(player.transform, transform.position, player.originLocalScale.x);
        aAVGSystem = ManyAvgManager.active.GetBigAvg;
        aAVGSystem.callObject = gameObject;
        // Copies the delegate held at this moment; assigning OnTalkOver later does not change the
        // end callback.
        aAVGSystem.OnEnd = OnTalkOver;
        aAVGSystem.StartStoryWithPlayers(Talk);
        SendMessage("OnBGWDisable", SendMessageOptions.DontRequireReceiver);//紀錄
        Destroy(gameObject);
    }

    [Obsolete]
    public void Hit(PlayerControl PC)
    {
    }
}
