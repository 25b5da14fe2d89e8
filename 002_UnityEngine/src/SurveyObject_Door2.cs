/*
 * Door that moves a Player into the SmallScene containing Target. OnSurvey(Player) does one of two
 * things. A locked door tries to unlock: it uses up the needed item and copies the unlocked state
 * onto SyncLocked. An open door teleports the player, camera agent and Lucy to Target, changes
 * background music only when needed, and updates lighting. The sounds are created in Start, and
 * the PlayerControl overloads do nothing or return true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurveyObject_Door2 : MonoBehaviour
{
    [Header("門鎖住嗎?")]
    public bool Locked;
    [Header("如果打勾的話，需要擁有該物品才能進門。")]
    public bool NeedItem;
    [Header("同步鎖住的門")]
    public SurveyObject_Door2 SyncLocked;
    [Header("移動的目標點，必須在小場景之下")]
    public GameObject Target;
    public FixedSoundList.SoundName whenEnterSoundName;
    public FixedSoundList.SoundName whenLockSoundName;
    public FixedSoundList.SoundName whenDelockedSoundName;

    /// <summary>
    /// Looked up from Target's parents on every access, so Target must be set. The result is null
    /// when no SmallScene sits above Target.
    /// </summary>
    public SmallScene TargetSmallScene { get => Target.GetComponentInParent<SmallScene>(); }

    ASound whenEnterSound;
    ASound whenLockSound;
    ASound whenDelockedSound;


    public Color InfoColor = Color.green;

    public string NeedItemName = "";

    /// <summary>
    /// Without NeedItem any player may unlock. With it, NeedItemName must be found in hasItemz.
    /// </summary>
    public bool CanUnlocked(Player player)
    {
        if (NeedItem)
        {
            if (player.hasItemz.Contains(NeedItemName))
            {
                return true;
            }
            else return false;
        }
        return true;
    }

    [System.Obsolete("舊PlayerControl已廢棄不用，此為空函數")]
    public void OnSurvey(PlayerControl playerControl)
    {
    }

    [System.Obsolete("舊PlayerControl已廢棄不用，此為空函數")]
    public bool CanUnlocked(PlayerControl player)
    {
        return true;
    }



    public void OnSurvey(Player p)
    {
        if (Locked)
        {
            if (CanUnlocked(p))
            {
                p.hasItemz.Remove(NeedItemName);
                Locked = false;
                if (whenDelockedSound) whenDelockedSound.play();
                if (SyncLocked)
                {
                    // Only the change to unlocked is copied, and only to the direct partner; the
                    // partner's own SyncLocked is not followed.
                    SyncLocked.Locked = Locked;
                }
            } else
            {
                if (whenLockSound) whenLockSound.play();
            }
        } 
        else if (!Locked)
        {
            // Zeroing velocity before the teleport stops the player from carrying momentum into
            // the target room.
            p.rigidbody2D.velocity = Vector2.zero;
            // Music changes unless both rooms have bgm and their clips match. For example, moving
            // between two rooms sharing one clip skips tryPlayBgm. If the player has no current
            // room, tryPlayBgm is always called.
            bool needChangeBgm = true;
            if (p.inSmallScene && TargetSmallScene)
            {
                if (p.inSmallScene.bgm && TargetSmallScene.bgm)
                {
                    needChangeBgm = p.inSmallScene.bgm.audioSource.clip != TargetSmallScene.bgm.audioSource.clip;
                }
            }

            if (needChangeBgm) SmallScene.tryPlayBgm(TargetSmallScene);

            p.inSmallScene = TargetSmallScene;
            p.transform.position = Target.transform.position;
            // Reparenting with worldPositionStays true keeps the position just set.
            // updateSmallSceneByParent runs afterwards, so it sees the new parent.
            p.transform.SetParent(p.inSmallScene.unitz.transform, true);
            p.clampInSmallScene.updateSmallSceneByParent();

            p.cameraAgent.transform.position = VectorHelper.getXyAndNoChangeZ(p.cameraAgent.transform.position, Target.transform.position);
            
            // Lucy, when present, is moved into the same room and onto the player's exact
            // position.
            if (Lucy.active)
            {
                Lucy.active.transform.SetParent(p.inSmallScene.unitz.transform);
                Lucy.active.transform.position = p.transform.position;
                Lucy.active.clampInSmallScene.updateSmallSceneByParent();
            }

            // Lights are updated after every move, so they reflect the new room.
            LightManager.active.LightUpdate();
            if (whenEnterSound) whenEnterSound.play();
        }
    }

    IEnumerator m_OnSurvey(SurveyObject aSurveyObject)
    {
        yield return new WaitForSeconds(0.5f);
    }

    private void OnTriggerEnter2D(Collider2D collider2D)
    {
        
    }



    private void OnTriggerExit2D(Collider2D collider2D)
    {
    }




    /// <summary>
    /// Sets the SurveyObject type to door and builds the three sounds from their names. Each sound
    /// is attached to this transform only if creation returned one.
    /// </summary>
    void Start()
    {
        GetComponent<SurveyObject>().type = SurveyObject.Type.door;
        whenEnterSound = ASoundManager.create(whenEnterSoundName);
        whenLockSound = ASoundManager.create(whenLockSoundName);
        whenDelockedSound = ASoundManager.create(whenDelockedSoundName);
        if (whenEnterSound) whenEnterSound.mainTransform = transform;
        if (whenLockSound) whenLockSound.mainTransform = transform;
        if (whenDelockedSound) whenDelockedSound.mainTransform = transform;

        GetComponent<SurveyObject>().ShowEBoxText = "ENTER";
        if (!Target) print("警告["+name+"]門未設定目標!");
    }



}
