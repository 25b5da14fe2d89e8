/*
 * Marks an object that players can interact with. When a collider with PlayerControl, or a
 * collider under a Player, enters or leaves the trigger, this object registers or unregisters
 * itself with that player. CanSurvey gates registration on entry, and SetDelayCanSurvey closes
 * that gate for three seconds. The survey components below set ShowEBoxText, and in one case type,
 * on this component in their Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurveyObject : MonoBehaviour
{

    public enum Type
    {
        AVG,Ladder,CarryObject,Other,bubble,door
    }

    public bool CanSurvey = true;
    public string ShowEBoxText = "";
    public Type type = Type.Other;

    public float Priority;

    bool PlayerEnter;
    public void PlayerExit()
    {
        PlayerEnter = false;
    }

    public void SetDelayCanSurvey()
    {
        StartCoroutine(m_SetDelayCanSurvey());
    }
    /// <summary>
    /// CanSurvey is false for three seconds of scaled time, then set to true whatever it was
    /// before.
    /// </summary>
    IEnumerator m_SetDelayCanSurvey()
    {
        CanSurvey = false;
        yield return new WaitForSeconds(3);
        CanSurvey = true;
    }

    private void OnDestroy()
    {
        PlayerExit();
    }

    private void OnDisable()
    {
        PlayerExit();
    }
    private void OnTriggerEnter2D(Collider2D C)
    {
        PlayerControl aPlayerControl = C.GetComponent<PlayerControl>();
        if (aPlayerControl)
        {
            if (CanSurvey)
            {
                PlayerEnter = true;
                aPlayerControl.EnterSurvey(this);
            }
        }
        // Checked separately from PlayerControl, so a collider matching both can register with
        // both.
        Player player = C.GetComponentInParent<Player>();
        if (player)
        {
            if (CanSurvey)
            {
                PlayerEnter = true;
                player.enterSuevey(this);
            }
        }
        
    }
    private void OnTriggerExit2D(Collider2D C)
    {
        PlayerControl aPlayerControl = C.GetComponent<PlayerControl>();
        if (aPlayerControl)
        {
            // Exit unregisters even when CanSurvey is false, so a player who entered before a
            // delay began is not left holding this object.
            aPlayerControl.ExitSurvey(this);
            if (CanSurvey)
            {
                PlayerEnter = false;
            }
        }
        Player player = C.GetComponentInParent<Player>();
        if (player)
        {
            player.exitSurvey(this);
            if (CanSurvey)
            {
                PlayerEnter = false;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
