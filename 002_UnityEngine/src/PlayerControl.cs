/*
 * Drives one playable character each frame: it reads input through aPlayerControlInput, sets the
 * velocity of a Rigidbody2D, and picks poses on a three-part animator controller according to the
 * State enum. Update is the hub. It runs separation and survey handling first, then sends control
 * to climbing, lying, normal or frozen handling, and ends by clamping speed, regenerating HP and
 * recording the move direction. A character can spawn a copy from SeparatePrefab; both instances
 * point at each other through mainPlayerControl and separatePlayerControl and share mode, control
 * and camera hand-offs. Static lists hold registered players by PlayerIndex and the spawned copies
 * used by doForAllPlayers and getNearestPlayerControl.
 */
using System.Collections;
using System.Collections.Generic;
using Trigger;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家狀態
/// </summary>
public class PlayerControl : MonoBehaviour,IInSmallScene
{
    /// <summary>
    /// 玩家移動姿勢狀態
    /// </summary>
    public enum FaceMoveState
    {
        /// <summary>
        /// The sign encodes facing: negative members are backward poses and positive members are
        /// forward poses. OutBulletClip relies on this by testing aFaceMoveState &gt;= StopForward
        /// to flip the shell ejection force for every forward pose.
        /// </summary>
        StopBack = -1,//停止後退姿勢
        BackMove = -2,//後退移動姿勢
        BackFallBackMove = -3,//後退踉蹌移動姿勢
        StopForward = 1,//停止前進姿勢
        ForwardMove = 2,//前進移動姿勢
        ForwardFallBackMove = 3//前進踉蹌移動姿勢
    }
    /// <summary>
    /// Separation lifecycle: none, then becoming while space is held and "call" plays, then
    /// separate once the copy exists, then backing while a recall press or a forced recall is in
    /// progress. CloseSeparate returns the main body to none.
    /// </summary>
    public enum SeparateMode
    {
        none,
        becoming,
        separate,
        backing
    }
    /// <summary>
    /// Supplies the live players that each receive AddhealValue and a heal effect when HpFunction
    /// spends a heal cup.
    /// </summary>
    public PlayerChecker HealAreaPlayerChecker;
    /// <summary>
    /// The spawned copy's GameObject. OpenSeparate creates it, AnimatorRecallOver deactivates it
    /// and CloseSeparate destroys it; SeparateHandle does nothing while it is null.
    /// </summary>
    public GameObject SeparateReal;
    public GameObject SeparatePrefab;
    /// <summary>
    /// IInSmallScene accessor; it returns the same scene reference as In.
    /// </summary>
    public SmallScene getSmallScene()
    {
        return In;
    }
    /// <summary>
    /// Setting a non-null scene also re-parents this transform under that scene, so the player
    /// moves with the scene's hierarchy. Setting null only clears the field and leaves the current
    /// parent unchanged.
    /// </summary>
    public SmallScene In
    {
        get
        {
            return private_inPlace;
        }
        set
        {
            private_inPlace = value;
            if (private_inPlace) transform.SetParent(private_inPlace.transform);
        }
    }
    /// <summary>
    /// AttackAccordingArea sets this so that attackOver later knows whether to play the buttstock
    /// or the kick hit sound.
    /// </summary>
    public enum AttackType
    {
        up,
        down
    }
    public ThreePartAnimatorController aThreePartAniamtorController;
    /// <summary>
    /// 玩家狀態
    /// </summary>
    public enum State
    {
        /// <summary>
        /// Update dispatches on this value. Normal, Crawl and CarryObject take input through
        /// Control (or NoControl without control), Climb goes through ClimbHandle, Against and Stop
        /// zero the velocity, WakingUp ends the frame early, and died returns right after input
        /// polling.
        /// </summary>
        Normal,//正常
        Against,
        Lying,
        Stop,//停止不動
        Hide,//躲藏
        Crawl,
        CarryObject,
        WakingUp,
        Climb,
        died,
    }
    /// <summary>
    /// Start overwrites this with GameManager.NewSceneState, so the inspector value only matters
    /// before Start runs.
    /// </summary>
    [HeaderAttribute("玩家狀態")]
    public State aState;

    /// <summary>
    /// 玩家移動姿勢狀態
    /// </summary>
    [HeaderAttribute("玩家移動姿勢狀態")]
    public FaceMoveState aFaceMoveState;

    /// <summary>
    /// RunMove sets velocity x to xforce * direction * DeltaTime; with 3000 and a 0.02 s frame,
    /// running gives 60 units per second before ControlSpeed clamps it to fMaxForceSpeedX. yforce
    /// is the upward force added for a normal jump and is scaled for super jumps.
    /// </summary>
    [HeaderAttribute("水平推力"), RangeAttribute(0,5000)]
    public float xforce;
    /// <summary>
    /// 垂直向上推力
    /// </summary>
    [HeaderAttribute("垂直向上推力"),RangeAttribute(3000, 8000)]
    public float yforce;
    /// <summary>
    /// HpFunction adds DeltaTime * HpUpSpeed to HP every frame in every state, so 0.1 restores one
    /// point every ten seconds.
    /// </summary>
    public float HpUpSpeed = 0.1f;//生命回復速度
    public float HpBigAddPercentage = 0.6f;
    public float HpSmallAddPercentage = 0.3f;
    /// <summary>
    /// When HP.V reaches exactly 0 on a non-copy, Update calls OnLie; each bloodHandle entry is
    /// given this same HP object in Start.
    /// </summary>
    [HeaderAttribute("生命值與上限")]
    public LockFloat HP;//生命值與上限
    public float AddHpDownTime;//補充按鍵按下時間
    /// <summary>
    /// Seconds the AddHp key must stay held after a valid press before one heal cup is spent;
    /// NowHealPressTime counts toward it.
    /// </summary>
    public float NeedHealPressTime=1;//補充時間
    /// <summary>
    /// HP added to every live player in the heal area for each completed heal.
    /// </summary>
    public float AddhealValue=5;
    /// <summary>
    /// Toggled in ShotAndLightFunction. While it is on, movement walks instead of running, jumping
    /// and surveying are blocked, and LoadShotFunction pauses reloading and stops its sound.
    /// </summary>
    public bool AimMode;//瞄準模式

    private const string HORIZONTAL = "Horizontal";
    /// <summary>
    /// 感應地板的距離
    /// </summary>
    [HeaderAttribute("感應地板的距離"), RangeAttribute(0, 0.5f)]
    public float distacne;
    /// <summary>
    /// IsGround and IsOnPenetrateGround cast two downward rays of length distacne, from groundCheck
    /// plus and minus this offset, so the character counts as standing if either edge touches.
    /// </summary>
    public Vector3 IsGroundOffset;
    public float offset;
    /// <summary>
    /// ControlSpeed clamps horizontal velocity to plus or minus this value, except while knocked
    /// back or while hurt in the air.
    /// </summary>
    public float fMaxForceSpeedX;//速度限制
    /// <summary>
    /// 目前速度
    /// </summary>
    [HeaderAttribute("目前速度")]
    public float NowMoveSpeedX;//目前速度

    /// <summary>
    /// 水平方向
    /// </summary>
    [HeaderAttribute("水平方向")]
    private float horizontalDirection;
    /// <summary>
    /// Spawn point for shell casings from OutBulletClip; each casing is jittered within a 0.01
    /// radius around it.
    /// </summary>
    public GameObject BulletClipOutPosition;//彈殼生成點

    /// <summary>
    /// 射擊射線起點
    /// </summary>
    [HeaderAttribute("射擊射線起點")]
    public Transform shotCheck;
    /// <summary>
    /// 蹲下射擊射線起點
    /// </summary>
    [HeaderAttribute("蹲下射擊射線起點")]
    public Transform shotSquatCheck;

    /// <summary>
    /// 向上射擊射線起點
    /// </summary>
    [HeaderAttribute("向上射擊射線起點")]
    public Transform shotUpCheck;

    /// <summary>
    /// 射擊到的物件名稱
    /// </summary>
    [HeaderAttribute("射擊到的物件名稱")]
    public string HitName;

    /// <summary>
    /// 射擊冷卻計時器
    /// </summary>
    [HeaderAttribute("射擊冷卻計時器")]
    public Trigger.Time ShotAttackTimer;

    /// <summary>
    /// 翻滾距離
    /// </summary>
    [HeaderAttribute("翻滾距離")]
    public float rollDistance;



    /// <summary>
    /// 射擊濾鏡物件
    /// </summary>
    [HeaderAttribute("射擊濾鏡物件")]
    public GameObject ShotLight;

    /// <summary>
    /// Each frame the anchor is rotated to the aim angle and moved to the shot start plus
    /// ShotLightOffset. Its transform is also the origin for the nearest-monster and wall check in
    /// box-type shots.
    /// </summary>
    [HeaderAttribute("射擊濾鏡物件軸心")]
    public GameObject ShotLightAnchor;
    /// <summary>
    /// Plays "shot" at the start of both shot methods.
    /// </summary>
    public Animator ShotLightAnimator;


    /// <summary>
    /// Added to the shot start position when the light anchor is placed at the end of
    /// ShotAndLightFunction.
    /// </summary>
    [HeaderAttribute("射擊濾鏡物件位移修正")]
    public Vector2 ShotLightOffset;

    /// <summary>
    /// 生命值補充物件
    /// </summary>
    public GameObject HealGameObjectPrefab;

    /// <summary>
    /// In Start, each entry has its Awake called, receives this HP object, and appends its shader
    /// controls to PlayerShaderControlz.
    /// </summary>
    public BloodHandle[] bloodHandle;
    /// <summary>
    /// OnLie detaches and activates this so it stays where the player fell; WakingUp parents it
    /// back to the player after the one-second get-up.
    /// </summary>
    public GameObject HelpArea;

    /// <summary>
    /// Must trigger before a new heal press can begin; it is refreshed each time a cup is spent.
    /// </summary>
    public Trigger.Time HealCoolDownTimer;
    /// <summary>
    /// Heal uses left. It must be above zero to start a press, and each completed heal lowers it by
    /// one.
    /// </summary>
    public LockFloat HealCup;
    public LockFloat HealBox;
    public LockFloat AdrenalineNeedle;

    /// <summary>
    /// Held time toward NeedHealPressTime. It resets to 0 whenever the key is up, no press is
    /// active, control is lost, or separation is becoming or backing.
    /// </summary>
    public float NowHealPressTime;
    /// <summary>
    /// 1 while a valid heal press is in progress and 0 otherwise; only state 1 lets held time
    /// accumulate.
    /// </summary>
    private int HealState;

    /// <summary>
    /// 彈夾母物件
    /// </summary>
    [HeaderAttribute("彈夾母物件")]
    public GameObject BulletClip;//彈夾
    /// <summary>
    /// Set to 1 at the start of OutBulletClip, which gives one casing per call, and back to 0
    /// afterwards.
    /// </summary>
    private int OutBulletClipCount;

    /// <summary>
    /// The interaction prompt panel. EIcon is the key icon inside it and EBoxText its label;
    /// SurveyHandle shows, hides and fills all three every frame.
    /// </summary>
    public GameObject EBox;//E物件
    public GameObject EIcon;//E物件
    public Text EBoxText;//e物件
    /// <summary>
    /// Recomputed every frame by SurveyHandle as the highest-priority object that passes
    /// CheckCanSurvey, or null if none passes.
    /// </summary>
    public SurveyObject EnterSurveyObject;
    /// <summary>
    /// The door component of EnterSurveyObject, taken from the soToDoor2 cache; it is null when the
    /// chosen object is not a door.
    /// </summary>
    public SurveyObject_Door2 aSurveyObject_Door2;
    /// <summary>
    /// Objects the player is in range of. EnterSurvey adds them without duplicates, ExitSurvey
    /// removes them, and SurveyHandle prunes inactive ones.
    /// </summary>
    public List<SurveyObject> SurveyObjectz;
    /// <summary>
    /// Refreshed after each survey. CanSurvey stays false until it triggers again, which spaces out
    /// repeated presses of the survey key.
    /// </summary>
    public Trigger.Time IgnoreSurveyTimer;
    /// <summary>
    /// When set, up or down input in SurveyHandle can start climbing, and ClimbHandle snaps the
    /// player's x to this ladder's x.
    /// </summary>
    public SurveyObject_Ladder ladder;
    /// <summary>
    /// When set, a quick second down-tap calls its Down method. It also drives the forced forward
    /// run in the airborne branch of Control.
    /// </summary>
    public Ground OnTheGround;



    /// <summary>
    /// 地面圖層
    /// </summary>
    [HeaderAttribute("地面圖層")]
    public LayerMask groundLayer;

    /// <summary>
    /// 地板射線起點
    /// </summary>
    [HeaderAttribute("地板射線起點")]
    public Transform groundCheck;

    /// <summary>
    /// Shared result written by IsGround, IsMiddleGround and IsOnPenetrateGround, so it holds
    /// whatever the probe evaluated last reported.
    /// </summary>
    public bool grounded;


    /// <summary>
    /// 無敵狀態計時器
    /// </summary>
    [HeaderAttribute("無敵狀態計時器")]
    public Trigger.Time IgnoreHurtTimer;

    /// <summary>
    /// AttackAccordingArea counts monsters in the upper and lower checkers to choose between a high
    /// and a low unarmed attack.
    /// </summary>
    public MonsterChecker aMonsterCheckerUp;
    public MonsterChecker aMonsterCheckerDown;
    public AttackType attckType;
    /// <summary>
    /// Cleared at the start of each unarmed attack; attackOver plays a hit sound only if it was set
    /// during the swing.
    /// </summary>
    public bool isAttackEffect;

    /// <summary>
    /// Box-type shots take the nearest monster inside this area that has no wall between it and the
    /// light anchor.
    /// </summary>
    public MonsterChecker ShotArea;
    /// <summary>
    /// Blood effect prefab instantiated at monsters hit by either shot type, unless they are tagged
    /// "no-blood".
    /// </summary>
    public GameObject MonsterBlood;

    public bool BePull;

    public Attack shotAttck;

    /// <summary>
    /// Raised from BeHurtAndRepel after the invulnerability check passes, with the raw damage, the
    /// source transform and the knockback vector.
    /// </summary>
    public System.Action<float, Transform, Vector2> OnBeHurtAndRepel;

    /// <summary>
    /// OnLie sets its limits to HP's min and max and sets the value to max; WakingUp copies it back
    /// into HP when the player gets up.
    /// </summary>
    public LockFloat LieHP;

    /// <summary>
    /// 除錯用按鍵輸入顯示
    /// </summary>
    [HeaderAttribute("除錯用按鍵輸入顯示")]
    public string KeyState;

    /// <summary>
    /// Holds EquipClip and ReserveClip. A shot needs HasEnoughClipToShot and spends one round, and
    /// LoadShotFunction moves rounds one at a time from reserve to equipped.
    /// </summary>
    public ClipManager clipManager;

    /// <summary>
    /// Passed to the copy in OpenSeparate and retargeted by separation. Climbing switches its
    /// OpenUpDownMove on and leaving the ladder switches it off.
    /// </summary>
    [HideInInspector]
    public CameraMove aCameraMove;

    /// <summary>
    /// When false, Update runs NoControl instead of Control. Separation moves this flag between the
    /// main body and the copy.
    /// </summary>
    public bool Controllable = true;//控制權

    /// <summary>
    /// Polled at the very top of every Update, before any early return, so its once-per-press flags
    /// stay current even while dead or hurt.
    /// </summary>
    [HideInInspector]
    public PlayerControlInput aPlayerControlInput;

    /// <summary>
    /// Handed to the copy in OpenSeparate. The night vision opens while the copy is driven and
    /// closes when control returns to the main body.
    /// </summary>
    public CharacterUI characterUI;
    public NightVisionHandle nightVisionHandle;
    /// <summary>
    /// Any running dialogue system is ended and cleared when this player is hurt.
    /// </summary>
    public AVGSystem usingAvgSystem;
    /// <summary>
    /// Plays "recall" when a copy is being pulled back and "none" when a recall press is released.
    /// </summary>
    public Animator RecallAnimator;
    public AudioClip KnifeAudioClip;

    /// <summary>
    /// Active only while the body is falling, that is, while vertical velocity is negative.
    /// </summary>
    public GameObject Foot;

    /// <summary>
    /// LateUpdate records this. IsMoving compares it with the current position, so it reports
    /// movement made since the last LateUpdate.
    /// </summary>
    public Vector2 PreviousPosition;
    /// <summary>
    /// SetMoveDirectionNumber compares this with the current x each Update to set MoveDirection to
    /// -1, 0 or 1, and then stores the new x.
    /// </summary>
    public float PreviousXPosition;

    /// <summary>
    /// The miss sounds play as soon as a swing starts in AttackAccordingArea; the matching hit
    /// sound plays in attackOver only when isAttackEffect is set.
    /// </summary>
    public ASound buttstock;
    public ASound kick;
    public ASound buttstock_miss;
    public ASound kick_miss;

    /// <summary>
    /// The landing sound plays once when vertical velocity becomes exactly 0 after having been
    /// negative; see dropInCheckCycle in Control.
    /// </summary>
    public ASound jumpUpSound;
    public ASound jumpOnGroundSound;

    /// <summary>
    /// A new instance is made for each box-type shot, activated, played and flagged autoDestroy, so
    /// shots that overlap each get their own sound object.
    /// </summary>
    public ASound shotSoundPrefab;
    /// <summary>
    /// Copied from the rigidbody's vertical velocity at the start of ControlSpeed.
    /// </summary>
    public float NowJumpSpeedY=0;
    public ASound tweTsuDanKerSound;
    /// <summary>
    /// Seconds space has been held during a recall press. Reaching changeSeparateLimitTime starts
    /// the recall animation; releasing before that counts as a tap.
    /// </summary>
    public float nowSeparateDownTimer;
    /// <summary>
    /// A recall press released within this time swaps control between the two bodies; holding past
    /// it plays the full recall.
    /// </summary>
    public float changeSeparateLimitTime = 0.3f;
    public float overSeparateNeedTime = 1;
    /// <summary>
    /// Plays once for each round being loaded; it is stopped while aiming.
    /// </summary>
    public ASound drunDanSound;
    /// <summary>
    /// Plays during the "call" pose and stops on cancel or when the copy spawns.
    /// </summary>
    public ASound startSeparateSound;
    public ASound separateSuccess;
    public ASound deleteSeparate;

    /// <summary>
    /// The carried object. LoseOil drops it at the player's position and clears this reference.
    /// </summary>
    public SurveyObject_Oil Oil;

    /// <summary>
    /// 翻滾計時器
    /// </summary>
    public Trigger.Time RollTimer;
    /// <summary>
    /// Units per second that MoveTowards advances the body toward rollPosition while the duck
    /// animation plays.
    /// </summary>
    public float RollSpeed = 1;
    /// <summary>
    /// Multiplier on xforce in WalkMove, used while aiming or carrying: with 3000 and a 0.02 s
    /// frame, walking gives 3000*0.6*0.02 = 36 units per second.
    /// </summary>
    public float walkSpeed = 0.6f;
    /// <summary>
    /// Multiplier on xforce in CrawlMove while lying.
    /// </summary>
    public float CrawlSpeed = 0.5f;
    /// <summary>
    /// After OpenSeparate, both bodies point mainPlayerControl at the original; the copy's
    /// separatePlayerControl points at itself and the original's points at the copy.
    /// </summary>
    public PlayerControl mainPlayerControl;
    public PlayerControl separatePlayerControl;
    /// <summary>
    /// During a recall and when it is committed or cancelled, the value is written on both bodies
    /// together so they stay in the same mode.
    /// </summary>
    public PlayerControl.SeparateMode separateMode;
    /// <summary>
    /// How long space must be held in becoming before OpenSeparate runs. It is refreshed when
    /// becoming starts and whenever the player is hurt.
    /// </summary>
    public Trigger.Time separateTimer;
    /// <summary>
    /// Units per second along the ladder, applied through MovePosition in ClimbHandle.
    /// </summary>
    public float ClimbSpeed=1.0f;
    [HeaderAttribute("射擊起點的間隙")]
    public float DistanceOfShotStart = 0.1f;
    /// <summary>
    /// Shown while a copy exists and hidden by CloseSeparate.
    /// </summary>
    public GameObject SeparateSign;
    /// <summary>
    /// ForwardIsNotRoad casts downward from this point to choose between the pull pose (no ground
    /// ahead) and the push pose.
    /// </summary>
    public GameObject SuperJumpPullChecker;
    /// <summary>
    /// Filled in Start from bloodHandle. isBeHurt reads element 0, so at least one entry must exist
    /// before that property is used.
    /// </summary>
    public List<PlayerShaderControl> PlayerShaderControlz;

    public ASound hurtSound;
    /// <summary>
    /// Snapshot of both bodies' control flags when a recall press starts. A cancel restores them; a
    /// short tap inverts them.
    /// </summary>
    private bool originControllable;
    private bool originSeparateControllable;
    /// <summary>
    /// Cached in Awake; most movement in this class writes its velocity directly.
    /// </summary>
    private Rigidbody2D playerRigidbody2D;
    /// <summary>
    /// True from roll until the duck animation ends or rollPosition is reached. It blocks aim
    /// toggling, surveying and normal move input.
    /// </summary>
    private bool Rolling;
    /// <summary>
    /// Set by the super-jump methods and cleared once grounded with zero vertical velocity;
    /// CanSuperJump requires it to be false.
    /// </summary>
    private bool SuperJumping;
    /// <summary>
    /// Set by SetClimb so that ClimbHandle does not clear the climb-move flag on the first climbing
    /// frame.
    /// </summary>
    private bool WaitOnceFrameToClimb;
    /// <summary>
    /// True once the reload sound has played for the round currently being loaded; it is reset when
    /// a round lands or loading stops.
    /// </summary>
    private bool loadSymbol;
    /// <summary>
    /// Set when knocked back. While true, ControlSpeed skips clamping and Control leaves velocity
    /// alone; Update clears it once grounded and HurtFlyingTimer triggers.
    /// </summary>
    public bool HurtFlying;
    /// <summary>
    /// Tears down the copy, running on the main body; AniamtorDestroy forwards here. It restores
    /// this body's pose for its state, drops oil the copy carries, unregisters and destroys the
    /// copy, points the camera back at this body, and resets separation input, mode and control.
    /// </summary>
    public void CloseSeparate()
    {
        SeparateSign.SetActive(false);
        SetNormalCorrectAnimationState();
        // LoseOil clears Oil, so it is only called when the copy is actually carrying.
        if (separatePlayerControl.aState == PlayerControl.State.CarryObject)
            separatePlayerControl.LoseOil();
        playersWithSeparate.Remove(separatePlayerControl);
        Destroy(SeparateReal);
        WellCamera.trySetPlayerControlTarget(aCameraMove, this);
        separateMode = SeparateMode.none;
        nowSeparateDownTimer = 0;
        pressSeparate = false;
        Controllable = true;
        nightVisionHandle.Close();
    }

    /// <summary>
    /// Forces a recall without input. It takes the copy off a ladder, marks both bodies backing
    /// with control removed, plays hurt on the copy and disables its component so its Update stops,
    /// then starts the recall animation on the main body.
    /// </summary>
    private void hurtThenRecallSeparate()
    {
        if (separatePlayerControl.aState == State.Climb)
        {
            separatePlayerControl.SetNoClimbToNormal();
        }
        mainPlayerControl.deleteSeparate.play();
        separatePlayerControl.separateMode = mainPlayerControl.separateMode = SeparateMode.backing;
        separatePlayerControl.Controllable = mainPlayerControl.Controllable = false;
        separatePlayerControl.aThreePartAniamtorController.SetFullState("hurt");
        separatePlayerControl.enabled = false;
        mainPlayerControl.RecallAnimator.Play("recall");
    }

    /// <summary>
    /// Runs when HP reaches 0. It lets monsters pass through the player's layer, refills LieHP,
    /// plays the fall pose, leaves the help area in place, stops all motion and the shot light, and
    /// cancels running coroutines such as WakingUp or the delayed pose resets before replaying the
    /// hurt shader effect.
    /// </summary>
    void OnLie()
    {
        print("角色無血趴下。");
        // IgnoreLayerCollision applies to the whole layer pair, not just this body; WakingUp and
        // OnDestroy switch it back.
        Physics2D.IgnoreLayerCollision(this.gameObject.layer, LayerMap.Monster, true);
        // LieHP gets the same range as HP and starts full; WakingUp later hands its value back to
        // HP.
        LieHP.SetLock(HP.min, HP.max);
        LieHP.V = HP.max;
        {
            aThreePartAniamtorController.SetNone();
            aThreePartAniamtorController.SetFullStateStrong("fall");
        }
        HelpArea.transform.SetParent(null);
        HelpArea.SetActive(true);

        aState = State.Lying;
        playerRigidbody2D.velocity = Vector2.zero;
        ShotLight.SetActive(false);
        StopAllCoroutines();
        for (int i = 0; i < PlayerShaderControlz.Count; i++)
        {
            PlayerShaderControlz[i].proxyHurtAnimation(this);
        }
    }

    public SurveyObject_PlayerLie aSurveyObject_PlayerLie;
    public Collider2D MainCollider;
    [HideInInspector]
    public UIHandle aUIHandle;
    public bool noUsePlayer;
    public bool IsSeparate;
    public GameObject Top;
    public GameObject Bottom;
    public GameObject UI;
    /// <summary>
    /// World-space vertical distance from the Bottom marker up to the Top marker.
    /// </summary>
    public float Height
    {
        get
        {
            return Top.transform.position.y - Bottom.transform.position.y;
        }
    }
    /// <summary>
    /// World-space midpoint between the Top and Bottom markers.
    /// </summary>
    public Vector2 Center
    {
        get
        {
            return (Top.transform.position + Bottom.transform.position) / 2;
        }
    }
    public Rigidbody2D GetPlayerRigidbody2D
    {
        get
        {
            return playerRigidbody2D;
        }
    }
    /// <summary>
    /// True only while the body moves vertically and no super jump is running; standing still on
    /// the ground gives velocity y 0 and therefore false.
    /// </summary>
    public bool CanSuperJump
    {
        get
        {
            return playerRigidbody2D.velocity.y != 0 && !SuperJumping;
        }
    }
    /// <summary>
    /// Requires one of five states, control, the survey cooldown triggered, HP above zero, the game
    /// in GameWorld state, and the UI not in the middle of a transition.
    /// </summary>
    public bool CanSurvey
    {
        get
        {
            if (aState == State.Normal || aState == State.Lying || aState == State.CarryObject || aState == State.Hide || aState == State.Crawl)
            {
                if (Controllable && IgnoreSurveyTimer.Trigger() && HP.V > 0 && GameManager.The.aState == GameManager.State.GameWorld)
                {
                    return !GameManager.The.aUIHandle.IsChanging;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// True if the position differs from the one recorded in the last LateUpdate.
    /// </summary>
    public bool IsMoving
    {
        get
        {
            return (PreviousPosition - (Vector2)transform.position).magnitude > 0;
        }
    }

    /// <summary>
    /// Caches the rigidbody and binds In to the nearest SmallScene ancestor. Non-copies register at
    /// PlayerIndex, padding the list with nulls: PlayerIndex 1 on an empty list adds two nulls and
    /// fills index 1, leaving index 0 null. Copies skip registration and are tracked through
    /// playersWithSeparate instead.
    /// </summary>
    void Awake()
    {
        playerRigidbody2D = GetComponent<Rigidbody2D>();
        In = GetComponentInParent<SmallScene>(); if (In == null) print("In is Null");
        if (!IsSeparate)
        {
            while (players.Count < PlayerIndex+1)
            {
                players.Add(null);
            }
            players[PlayerIndex] = this;
            GameManager.The.SetupPlayerControl(this);
        }
    }
    public void BeHurtAndRepel(float damage, Transform Repeler, Vector2 RepelPower)
    {

        // A lying player ignores all hits, including any forwarded from a copy.
        if (aState == PlayerControl.State.Lying) return;

        // Any dialogue in progress is closed before damage is handled, even on a copy.
        if (usingAvgSystem)
        {
            usingAvgSystem.CallEnd();
            usingAvgSystem = null;
        }
        // A copy takes no damage itself. It forwards exactly 1 damage with no knockback to the
        // main body, whatever damage it received.
        if (IsSeparate)
        {
            mainPlayerControl.BeHurtAndRepel(1, Repeler, Vector2.zero);
            return;
        }
        // Invulnerability gates everything below: nothing happens until IgnoreHurtTimer triggers,
        // and a hit refreshes it, so hits within that window are dropped. The Stop state is also
        // immune.
        if (IgnoreHurtTimer.Trigger() && aState != State.Lying && aState != State.Stop)
        {
            if (aState == State.Climb)
            {
                SetNoClimbToNormal();
            }
            AimMode = false;
            if (OnBeHurtAndRepel != null)
                OnBeHurtAndRepel(damage, Repeler, RepelPower);
            if (aSurveyObject_PlayerLie)
                aSurveyObject_PlayerLie.LoseSaveOther();

            // A hit while a copy is out or being recalled pulls the copy back at once.
            if (separateMode == SeparateMode.separate || separateMode == SeparateMode.backing)
            {
                hurtThenRecallSeparate();
            }

            hurtSound.play();
            IgnoreHurtTimer.RefreshTrigger();
            pressSeparate = false;
            nowSeparateDownTimer = 0;
            separateTimer.RefreshTrigger();
            // The worked order matters here: damage is subtracted after invulnerability starts. If
            // HP reaches exactly 0, Update calls OnLie on a later frame.
            HP.V -= damage;
            if (HP.V > 0)
            {
                // The hurt pose and JumpOnceAnimator apply only in Normal or CarryObject. A
                // carrier drops the oil first and returns to Normal.
                if (aState == State.Normal)
                {
                    aThreePartAniamtorController.SetFullState("hurt");
                    JumpOnceAnimator = true;
                }
                else if (aState == State.CarryObject)
                {
                    aState = State.Normal;
                    LoseOil();
                    aThreePartAniamtorController.SetFullState("hurt");
                    JumpOnceAnimator = true;
                }

                StopAllCoroutines();
                for (int i = 0; i < PlayerShaderControlz.Count; i++)
                {
                    PlayerShaderControlz[i].proxyHurtAnimation(this);
                }
                // Knockback pushes away from the source. With player x 2, source x 5 and
                // RepelPower (3,4), the velocity becomes (-3,4). Against state and a zero vector
                // give no knockback.
                if (RepelPower != Vector2.zero && aState != State.Against)
                {

                    if (transform.position.x < Repeler.position.x)
                    {
                        playerRigidbody2D.velocity = new Vector2(-RepelPower.x, RepelPower.y);
                        HurtFlying = true;
                        HurtFlyingTimer.RefreshTrigger();
                    }
                    else
                    {
                        playerRigidbody2D.velocity = new Vector2(RepelPower.x, RepelPower.y);
                        HurtFlying = true;
                        HurtFlyingTimer.RefreshTrigger();
                    }
                }
            }
            GameManager.The.callWaitSecond();
        }
    }
    /// <summary>
    /// -1, 0 or 1 depending on whether x fell, stayed the same or rose since the previous Update.
    /// </summary>
    public float MoveDirection;
    public void AnaimtorDead()
    {

    }
    /// <summary>
    /// Forwards to the main body's CloseSeparate, so it works when called on either body.
    /// </summary>
    public void AniamtorDestroy()
    {
        mainPlayerControl.CloseSeparate();
    }

    /// <summary>
    /// Hides the copy's object and gives control back to this body; the copy is only destroyed
    /// later by CloseSeparate.
    /// </summary>
    public void AnimatorRecallOver()
    {
        SeparateReal.SetActive(false);
        Controllable = true;
    }

    public void AnimatorSetLieDownFalse()
    {
    }

    /// <summary>
    /// Chooses the attack by monster counts. Any monster above, or none anywhere, gives the high
    /// "attack1"; the low "attack2" is used only when the upper checker is empty and the lower one
    /// is not. For example, up 0 and down 2 gives attack2 with the kick-miss sound.
    /// </summary>
    public void AttackAccordingArea()
    {
        isAttackEffect = false;
        int upNum = aMonsterCheckerUp.GetNoDeleteNullMonsterz().Count, downNum = aMonsterCheckerDown.GetNoDeleteNullMonsterz().Count;
        if (upNum == 0 && downNum == 0)
        {
            aThreePartAniamtorController.SetFullState("attack1");
            attckType = AttackType.up;
            buttstock_miss.play();
        }
        else if (upNum > 0)
        {
            aThreePartAniamtorController.SetFullState("attack1");
            attckType = AttackType.up;
            buttstock_miss.play();
        }
        else
        {
            aThreePartAniamtorController.SetFullState("attack2");
            attckType = AttackType.down;
            kick_miss.play();
        }
    }
    /// <summary>
    /// Plays the hit sound matching attckType only if isAttackEffect was set during the swing;
    /// otherwise the miss sound played at the start stands alone.
    /// </summary>
    public void attackOver()
    {
        if (isAttackEffect)
        {
            switch (attckType)
            {
                case AttackType.up:
                    buttstock.play();
                    break;
                case AttackType.down:
                    kick.play();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Filters one candidate for SurveyHandle: no rolling, no aiming, the object active and
    /// surveyable, and CanSurvey true.
    /// </summary>
    public bool CheckCanSurvey(SurveyObject aSurveyObject)
    {
        if (Rolling)
        {
            return false;
        }
        if (AimMode)
        {
            return false;
        }
        if (!aSurveyObject.gameObject.activeInHierarchy)
        {
            return false;
        }
        if ((!CanSurvey || !aSurveyObject.CanSurvey))
        {
            return false;
        }

        // The door lookup is cached per object, including null for non-doors, so GetComponent runs
        // at most once per SurveyObject.
        SurveyObject_Door2 aDoor;
        if (!soToDoor2.ContainsKey(aSurveyObject))
        {
            aDoor = aSurveyObject.GetComponent<SurveyObject_Door2>();
            soToDoor2[aSurveyObject] = aDoor;
        }
        else
        {
            aDoor = soToDoor2[aSurveyObject];
        }

        // A lying or carrying player can use doors only. A normal or crawling player (in a
        // ventilation pipe, whose exit gate is surveyed) can use any object that passes the checks
        // above.
        if (aState == State.Lying && aDoor)
        {
            return true;
        }
        if (aState == State.CarryObject && aDoor)
        {
            return true;
        }
        if (aState == State.Normal || aState == State.Crawl)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Offsets added to the shot start for aim indices 1, 2, 4 and 5, using entries 0, 1, 4 and 5,
    /// so the array needs at least six entries.
    /// </summary>
    public Vector2[] StartLightOffsetz;

    /// <summary>
    /// 控制玩家速度限制
    /// </summary>
    public void ControlSpeed()
    {
        // Copies velocity into NowMoveSpeedX and NowJumpSpeedY, then clamps x unless knocked back
        // or hurt in the air: with fMaxForceSpeedX 5, an x of -8 becomes -5 while y is kept.
        NowMoveSpeedX = playerRigidbody2D.velocity.x;
        NowJumpSpeedY= playerRigidbody2D.velocity.y;

        float LockNowMoveSpeedX = Mathf.Clamp(NowMoveSpeedX, -fMaxForceSpeedX, fMaxForceSpeedX);
        if (!isBeHurt && !HurtFlying)
        {
            playerRigidbody2D.velocity = new Vector2(LockNowMoveSpeedX, NowJumpSpeedY);
        }
        // Crawling cancels vertical velocity every frame, so the body neither falls nor jumps in
        // this state.
        if (aState == State.Crawl)
        {
            playerRigidbody2D.velocity = new Vector2(playerRigidbody2D.velocity.x, 0);
        }
    }
    /// <summary>
    /// Returns to the standing pose; StartAgainstAnimation switches to "HurtPull".
    /// </summary>
    public void EndAgainstAnimation()
    {
        aThreePartAniamtorController.SetFullState("stand");
    }

    /// <summary>
    /// Duplicate entries are ignored, so repeated enter calls from the same object are harmless.
    /// </summary>
    public void EnterSurvey(SurveyObject NewSurveyObject)
    {
        if (!SurveyObjectz.Contains(NewSurveyObject))
            SurveyObjectz.Add(NewSurveyObject);
    }


    /// <summary>
    /// The object is notified before it leaves the candidate list.
    /// </summary>
    public void ExitSurvey(SurveyObject aSurveyObject)
    {
        aSurveyObject.PlayerExit();
        SurveyObjectz.Remove(aSurveyObject);
    }

    /// <summary>
    /// Enters Hide: hides the animator, turns the shot light off and removes control; Show reverses
    /// all three and returns to Normal.
    /// </summary>
    public void Hide()
    {
        aThreePartAniamtorController.Hide();
        GameObjectController.CheckSetActive(ShotLight, false);
        aState = State.Hide;
        Controllable = false;
    }

    /// <summary>
    /// Plays the shot sounds and light, then takes the nearest monster in ShotArea with no wall
    /// between it and the anchor. A ShotIgnore-layer target counts as a miss and returns before any
    /// damage. Other hits send PlayerShotMonster or PlayerShotNormal upward, and any Life found in
    /// the target's parents takes 1 damage.
    /// </summary>
    public void Shot_OneShotOneLoad_BoxType()
    {
        playShotAndTweTsuDankerSound();
        ShotLightAnimator.Play("shot");
        Monster hitObject = ShotArea.GetNearestAndNoWallBetween(ShotLightAnchor.transform);
        if (hitObject)
        {
            HitName = hitObject.name;
            GameObject go = hitObject.gameObject;
            if (go.layer == LayerMap.ShotIgnore)
            {
                HitName = "(未射擊到任何物件)";
                print("射擊::" + HitName);
                return;
            }
            if (go.layer == LayerMap.Monster && !go.CompareTag("no-blood"))
            {

                GameObject BloodEffect = Instantiate(MonsterBlood, hitObject.bloodPosition.transform.position, go.transform.rotation);
                BloodEffect.transform.SetParent(hitObject.transform);
                float rotation;
                // Blood is tilted -45 when the player is to the right of the target and -135 when
                // to the left.
                if (transform.position.x > go.transform.position.x)
                {
                    rotation = -45;
                } else
                    rotation = -135;
                tre.Set( BloodEffect.transform);
                tre.zAngle = rotation;
                hitObject.SendMessageUpwards("PlayerShotMonster", this, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                go.SendMessageUpwards("PlayerShotNormal", this, SendMessageOptions.DontRequireReceiver);
            }
            Life aLife = go.GetComponentInParent<Life>();
            if (aLife)
            {
                aLife.BeHurt(this, 1f);
                print("生命::" + aLife.HP.V); ;
            }
        }
        else
        {
            HitName = "(未射擊到任何物件)";
        }
        print("射擊::" + HitName);
    }

    /// <summary>
    /// Casts one ray per entry of directionz from start, so it depends on ShotAndLightFunction
    /// having set start, needAngle and directionz. For example, needAngle 45 gives 45 rays. The
    /// nearest hit is taken; a miss only records the miss text.
    /// </summary>
    public void Shot_OneShotOneLoad_SectorType()
    {
        ShotLightAnimator.Play("shot");

        RaycastHit2D[] raycastHit2DList = new RaycastHit2D[(int)needAngle];
        PlayerShotter Shotter = new PlayerShotter();
        for (int i = 0; i < raycastHit2DList.Length; i++)
        {
            raycastHit2DList[i] = Shotter.Shot(start, directionz[i]);
        }
        RaycastHit2D? hit = Shotter.GetNearest(raycastHit2DList);
        if (hit != null)
        {
            HitName = hit.Value.transform.name;
            GameObject go = hit.Value.transform.gameObject;

            if (go.layer == LayerMap.Monster && !go.CompareTag("no-blood"))
            {
                Monster hitObject = go.GetComponent<Monster>();

                // For a monster, a line to the monster's centre finds its surface on the "monster"
                // mask, and a second line to that point places the blood, which is then rotated to
                // point away from the shot start.
                RaycastHit2D hit2 = Physics2D.Linecast(start, (hitObject.Top.transform.position + hitObject.Bottom.transform.position) / 2, LayerMask.GetMask("monster"));

                GameObject BloodEffect = Instantiate(MonsterBlood, (Physics2D.Linecast(start, hit2.point, 1 << LayerMap.Monster).point), go.transform.rotation);

                float rotation = VectorHelper.GetZRotationAngle(BloodEffect.transform.position - (Vector3)start);
                tre.Set( BloodEffect.transform);
                tre.zAngle = rotation;

                hitObject.SendMessageUpwards("PlayerShotMonster", this, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                go.SendMessageUpwards("PlayerShotNormal", this, SendMessageOptions.DontRequireReceiver);
            }
            Life aLife = go.GetComponentInParent<Life>();
            if (aLife)
            {
                aLife.BeHurt(this, 1f);
                print("生命::" + aLife.HP.V); ;
            }
        }
        else
        {
            HitName = "(未射擊到任何物件)";
        }
        print("射擊::" + HitName);
    }

    /// <summary>
    /// Spawns a fresh shot sound instance so overlapping shots do not share one player, and plays
    /// the shared second sound.
    /// </summary>
    private void playShotAndTweTsuDankerSound()
    {
        ASound asound = Instantiate(shotSoundPrefab);
        asound.gameObject.SetActive(true);
        asound.play();
        asound.autoDestroy = true;
        tweTsuDanKerSound.play();
    }

    /// <summary>
    /// 射擊和燈光照射處理
    /// </summary>
    public void ShotAndLightFunction()
    {
        // start is set before the copy check, so a copy still has a valid shot origin even though
        // it never aims.
        start = shotCheck.position;

        if (IsSeparate) return;

        GameObjectController.CheckSetActive(ShotLight, true);

        Vector2 EndOfLightPosition;
        // True when no fire animation is playing. Toggling aim and changing the angle wait until a
        // fire animation has finished.
        var notInShotAnimator =
            !aThreePartAniamtorController.CheckUpState("fire-90") &&
            !aThreePartAniamtorController.CheckUpState("fire-d15") &&
            !aThreePartAniamtorController.CheckUpState("fire-d45") &&
            !aThreePartAniamtorController.CheckUpState("fire-u15") &&
            !aThreePartAniamtorController.CheckUpState("fire-u45") &&
            !aThreePartAniamtorController.CheckUpState("fire-up") &&
            !aThreePartAniamtorController.CheckFullState("fire-down");
        // When the middle ground probe misses, for example in a jump, aiming is forced off and the
        // angle resets to horizontal.
        if (!IsMiddleGround)
        {
            AimAngleIndex = 3;
            AimMode = false;
        }
        // Entering aim while squatting uses index -1 (crouched aim), otherwise 3 (horizontal).
        // Leaving aim restores the down or stand pose.
        if (!Rolling && Input.GetKeyDown(aPlayerControlInput.SwitchAimMode) && notInShotAnimator &&IsMiddleGround)
        {
            AimMode = !AimMode;
            if (AimMode)
            {
                aThreePartAniamtorController.ResetWalk();
                if (aPlayerControlInput.IsSquat)
                {
                    AimAngleIndex = -1;
                }else AimAngleIndex = 3;
            }
            else
            {
                if (aPlayerControlInput.IsSquat)
                {
                    aThreePartAniamtorController.SetFullState("down");
                }
                else aThreePartAniamtorController.SetFullState("stand");
            }
        }
        if (AimMode)
        {
            //打開射擊模式時設定
            if (AimAngleIndex != -1 && notInShotAnimator)
            {
                if (aPlayerControlInput.UpOnceDown)
                    AimAngleIndex--;
                if (aPlayerControlInput.DownOnceDown)
                    AimAngleIndex++;
                // Up moves the index toward 0 (straight up) and down toward 5 (45 degrees down),
                // clamped to 0..5. Crouched aim at -1 is not changed by these keys.
                AimAngleIndex = MathUtil.Lock(AimAngleIndex, 0, 5);
            }

            //子彈和彈夾
            bool BulletShot = Input.GetKeyDown(aPlayerControlInput.Attack) && ShotAttackTimer.Trigger() && clipManager.HasEnoughClipToShot();
            // A round is spent only when attack is pressed, the cooldown has triggered and the
            // clip has enough; the same flag then fires SendMessage("Shot") in the case below.
            if (BulletShot)
            {
                clipManager.Shot1Clip();
            }
            // Index to aim: -1 crouched horizontal, 0 up 90, 1 up 45, 2 up 15, 3 horizontal, 4
            // down 15, 5 down 45. needAngle is the width of the ray fan for that aim.
            switch (AimAngleIndex)
            {
                case -1:
                    start = shotSquatCheck.position;
                    EndOfLightPosition = new Vector2(1, 0);
                    ShotLightAnchor.transform.localEulerAngles = new Vector3(0, 0, 0);
                    needAngle = 30;
                    if (BulletShot)
                    {
                        ShotAttackTimer.RefreshTrigger();
                        SendMessage("Shot", SendMessageOptions.DontRequireReceiver);
                        aThreePartAniamtorController.SetFullState("fire-down");
                    }else if(!aThreePartAniamtorController.CheckFullState("fire-down"))
                        aThreePartAniamtorController.SetFullState("aim-down");
                    break;
                case 0:
                    start = shotUpCheck.position;
                    EndOfLightPosition = new Vector2(0, 1);
                    ShotLightAnchor.transform.localEulerAngles = new Vector3(0, 0, 90);
                    needAngle = 30;
                    if (BulletShot)
                    {
                        ShotAttackTimer.RefreshTrigger();
                        SendMessage("Shot", SendMessageOptions.DontRequireReceiver);
                        aThreePartAniamtorController.Shoot(ThreePartAnimatorController.AimDirection.Up90);
                    }
                    else if(!aThreePartAniamtorController.CheckUpState("fire-up"))
                        aThreePartAniamtorController.Aim(ThreePartAnimatorController.AimDirection.Up90);
                    break;
                case 1:
                    start += StartLightOffsetz[0];
                    EndOfLightPosition = VectorHelper.CreateVector2DByRotateAndLength(45, 1);
                    ShotLightAnchor.transform.localEulerAngles = new Vector3(0, 0, 45);
                    needAngle = 45;
                    if (BulletShot)
                    {
                        ShotAttackTimer.RefreshTrigger();
                        SendMessage("Shot", SendMessageOptions.DontRequireReceiver);
                        aThreePartAniamtorController.Shoot(ThreePartAnimatorController.AimDirection.Up45);
                    }
                    else if (!aThreePartAniamtorController.CheckUpState("fire-u45"))
                        aThreePartAniamtorController.Aim(ThreePartAnimatorController.AimDirection.Up45);
                    break;
                case 2:
                    start += StartLightOffsetz[1];
                    EndOfLightPosition = VectorHelper.CreateVector2DByRotateAndLength(15, 1);
                    ShotLightAnchor.transform.localEulerAngles = new Vector3(0, 0, 15);
                    needAngle = 15;
                    if (BulletShot)
                    {
                        ShotAttackTimer.RefreshTrigger();
                        SendMessage("Shot", SendMessageOptions.DontRequireReceiver);
                        aThreePartAniamtorController.Shoot(ThreePartAnimatorController.AimDirection.Up15);
                    }
                    else if (!aThreePartAniamtorController.CheckUpState("fire-u15"))
                        aThreePartAniamtorController.Aim(ThreePartAnimatorController.AimDirection.Up15);
                    break;
                case 3:
                    start = shotCheck.position;
                    EndOfLightPosition = new Vector2(1, 0);
                    ShotLightAnchor.transform.localEulerAngles = new Vector3(0, 0, 0);
                    needAngle = 30;
                    if (BulletShot)
                    {
                        ShotAttackTimer.RefreshTrigger();
                        SendMessage("Shot", SendMessageOptions.DontRequireReceiver);
                        aThreePartAniamtorController.Shoot(ThreePartAnimatorController.AimDirection.Horizontal);
                    }
                    else if (!aThreePartAniamtorController.CheckUpState("fire-90"))
                        aThreePartAniamtorController.Aim(ThreePartAnimatorController.AimDirection.Horizontal);
                    break;
                case 4:
                    start += StartLightOffsetz[4];
                    EndOfLightPosition = VectorHelper.CreateVector2DByRotateAndLength(-15, 1);
                    ShotLightAnchor.transform.localEulerAngles = new Vector3(0, 0, -15);
                    needAngle = 15;
                    if (BulletShot)
                    {
                        ShotAttackTimer.RefreshTrigger();
                        SendMessage("Shot", SendMessageOptions.DontRequireReceiver);
                        aThreePartAniamtorController.Shoot(ThreePartAnimatorController.AimDirection.Down15);
                    }
                    else if (!aThreePartAniamtorController.CheckUpState("fire-d15"))
                        aThreePartAniamtorController.Aim(ThreePartAnimatorController.AimDirection.Down15);
                    break;
                case 5:
                    start += StartLightOffsetz[5];
                    EndOfLightPosition = VectorHelper.CreateVector2DByRotateAndLength(-45, 1);
                    ShotLightAnchor.transform.localEulerAngles = new Vector3(0, 0, -45);
                    needAngle = 45;
                    if (BulletShot)
                    {
                        ShotAttackTimer.RefreshTrigger();
                        SendMessage("Shot", SendMessageOptions.DontRequireReceiver);
                        aThreePartAniamtorController.Shoot(ThreePartAnimatorController.AimDirection.Down45);
                    }
                    else if (!aThreePartAniamtorController.CheckUpState("fire-d45"))
                        aThreePartAniamtorController.Aim(ThreePartAnimatorController.AimDirection.Down45);
                    break;
                // Any other index throws, so AimAngleIndex must stay within -1..5 while aiming.
                default:
                    print("[ERROR]錯誤的AimAngleIndex");
                    throw (new System.Exception());
            }

            // A mirrored body (negative lossy x scale) flips the light direction horizontally so
            // the fan points the way the player faces.
            if (transform.lossyScale.x < 0)
            {
                EndOfLightPosition.x = -EndOfLightPosition.x;
            }
            // The fan starts half of needAngle before the aim direction's angle and adds one step
            // per ray. For index 3 facing right, needAngle 30 gives 30 directions from the aim
            // angle minus 15 up to the aim angle plus 14.
            float StartAngle = VectorHelper.GetZRotationAngle(EndOfLightPosition) - needAngle / 2;
            directionz = new Vector2[(int)needAngle];
            for (int i = 0; i < needAngle; i++)
            {
                EndOfLightPosition = VectorHelper.SetDirection(EndOfLightPosition, StartAngle + i);
                directionz[i] = EndOfLightPosition;
                Debug.DrawRay(start, EndOfLightPosition, Color.white);
            }
        }

        // After the aim switch, crouch poses move start to the squat origin and the stand pose
        // moves it back to shotCheck, overriding the per-index start for light placement.
        if (aThreePartAniamtorController.CheckFullState("aim-down") || aThreePartAniamtorController.CheckFullState("down"))
        {
            start = shotSquatCheck.position;
            EndOfLightPosition = new Vector2(1, 0);
            ShotLightAnchor.transform.localEulerAngles = new Vector3(0, 0, 0);

        }
        if (aThreePartAniamtorController.CheckFullState("stand"))
        {
            start = shotCheck.position;
            EndOfLightPosition = new Vector2(0, 1);
            ShotLightAnchor.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        // The light anchor is placed at start plus ShotLightOffset every frame for non-copies,
        // aiming or not.
        tre.Set( ShotLightAnchor.transform);
        tre.xPos =  start.x +ShotLightOffset.x;
        tre.yPos =  start.y +ShotLightOffset.y;
    }
    public void Show()
    {
        aThreePartAniamtorController.SetFullState("stand");
        GameObjectController.CheckSetActive(ShotLight, true);
        aState = State.Normal;
        Controllable = true;
    }

    public void StartAgainstAnimation()
    {
        aThreePartAniamtorController.SetFullState("HurtPull");
    }

    /// <summary>
    /// Stops all motion and shows the standing pose.
    /// </summary>
    public void StopAndStand()
    {
        playerRigidbody2D.velocity = Vector2.zero;
        aThreePartAniamtorController.SetFullState("stand");
    }

    /// <summary>
    /// Each frame it collects candidates backwards and picks the highest Priority. Because of
    /// &gt;=, a tie goes to the earliest in SurveyObjectz: with [A,B] at equal priority,
    /// CanSurveyObjectz becomes [B,A] and A wins. It then prunes the list, updates the prompt,
    /// handles the survey key and starts ladder climbs.
    /// </summary>
    public void SurveyHandle()
    {
        EnterSurveyObject = null;
        CanSurveyObjectz.Clear();
        for (int i = SurveyObjectz.Count - 1; i >= 0; i--)
        {
            SurveyObject aSurveyObject = SurveyObjectz[i];
            if (CheckCanSurvey(aSurveyObject))
                CanSurveyObjectz.Add(aSurveyObject);
        }
        float maxPriority = float.NegativeInfinity;
        for (int i = 0; i < CanSurveyObjectz.Count; i++)
        {
            SurveyObject aSurveyObject = CanSurveyObjectz[i];
            if (aSurveyObject.Priority >= maxPriority)
            {
                maxPriority = aSurveyObject.Priority;
                EnterSurveyObject = aSurveyObject;
            }
        }


        // After RemoveAt, i-- lets the loop revisit the index that now holds the next element.
        for (int i = 0; i < SurveyObjectz.Count; i++)
        {
            if (!SurveyObjectz[i].gameObject.activeInHierarchy)
            {
                SurveyObjectz.RemoveAt(i); i--;
            }
        }

        // A lying player keeps only door candidates for the following frames.
        if (aState == State.Lying)
        {
            for (int i = 0; i < SurveyObjectz.Count; i++)
            {
                if (!SurveyObjectz[i].GetComponent<SurveyObject_Door2>())
                {
                    SurveyObjectz.RemoveAt(i); i--;
                }
            }
        }

        // Prompt rules: a locked door shows UNLOCK with the icon if this player can unlock it,
        // otherwise LOCK without the icon; an unlocked door shows ENTER; any other object shows
        // its own text.
        if (EnterSurveyObject != null)
        {
            SetEInfoShow(true);
            if (!soToDoor2.ContainsKey(EnterSurveyObject))
                soToDoor2.Add(EnterSurveyObject, EnterSurveyObject.GetComponent<SurveyObject_Door2>());
            aSurveyObject_Door2 = soToDoor2[EnterSurveyObject];
            if (aSurveyObject_Door2)
            {
                if (aSurveyObject_Door2.Locked)
                {
                    if (aSurveyObject_Door2.CanUnlocked(this))
                    {
                        SetEIconShow(true);
                        SetEBoxText("UNLOCK",aSurveyObject_Door2.InfoColor);
                    }
                    else
                    {
                        SetEIconShow(false);
                        SetEBoxText("LOCK", aSurveyObject_Door2.InfoColor);
                    }
                }
                else
                {
                    SetEIconShow(true);
                    SetEBoxText("ENTER");
                }
            }
            else
            {
                SetEIconShow(true);
                SetEBoxText(EnterSurveyObject.ShowEBoxText);
            }
        }
        else
            if (aState != State.Hide)
        {
            SetEInfoShow(false);SetEIconShow(false);
        }

        // A survey press refreshes the cooldown, hides the prompt, clears horizontal input and
        // sends OnSurvey to the chosen object.
        if (EnterSurveyObject && Input.GetKeyDown(aPlayerControlInput.Survey))
        {
            print("[" + PlayerIndex + "]調查:" + EnterSurveyObject.name);
            IgnoreSurveyTimer.RefreshTrigger();
            SetEInfoShow(false);
            horizontalDirection = 0;
            EnterSurveyObject.SendMessage("OnSurvey", this, SendMessageOptions.DontRequireReceiver);
        }
        // Up starts climbing only while the player is at least 0.3 below the top of the ladder's
        // collider. Down starts it when airborne or standing on a pass-through platform, such as
        // the top of the ladder.
        if (ladder && !aThreePartAniamtorController.CheckFullState("jump-down")&&aState==State.Normal&&!AimMode&&Controllable)
        {
            if (aPlayerControlInput.IsUp)
            {
                if (this.transform.position.y<=ladder.collider2D.bounds.max.y-0.3f)
                {
                    ladder.OnSurvey(this);
                }
            }
            if (aPlayerControlInput.IsDown)
            {
                if (!IsGround || IsOnPenetrateGround)
                {
                    ladder.OnSurvey(this);
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the whole prompt panel.
    /// </summary>
    public void SetEInfoShow(bool enabled)
    {
        GameObjectController.CheckSetActive(EBox, enabled);
    }
    /// <summary>
    /// Shows or hides only the key icon inside the prompt.
    /// </summary>
    public void SetEIconShow(bool enabled)
    {
        GameObjectController.CheckSetActive(EIcon, enabled);
    }

    /// <summary>
    /// Leaves a ladder: it restores the gravity scale captured in Start, stops vertical camera
    /// follow, and returns to Normal with the stand pose.
    /// </summary>
    public void SetNoClimbToNormal()
    {
        tre.Set(ShotLightAnchor.transform);
        tre.zAngle = 0;
        aCameraMove.OpenUpDownMove = false;
        aThreePartAniamtorController.SetFullState("stand");
        aState = State.Normal;
        playerRigidbody2D.gravityScale = OriginGravityScale;
    }

    /// <summary>
    /// Enters a ladder: it faces right, turns on vertical camera follow, shows the ladder pose,
    /// removes gravity and stops all motion, so the body stays put until ClimbHandle moves it.
    /// </summary>
    internal void SetClimb()
    {
        tre.Set(ShotLightAnchor.transform);
        tre.zAngle = 90;
        tre.Set(transform);
        tre.xLocalScale = 1;
        aCameraMove.OpenUpDownMove = true;
        WaitOnceFrameToClimb = true;
        aThreePartAniamtorController.SetFullState("ladder");
        aState = State.Climb;
        playerRigidbody2D.gravityScale = 0;
        playerRigidbody2D.velocity = Vector2.zero;
    }

    /// <summary>
    /// Cancels downward vertical velocity only; upward motion is kept.
    /// </summary>
    internal void IfLowerZeroThenZeroRigidbodyY()
    {
        if (playerRigidbody2D.velocity.y < 0)
        {
            playerRigidbody2D.velocity = new Vector2(playerRigidbody2D.velocity.x, 0);
        }
    }

    /// <summary>
    /// Pressing down on solid, non-pass-through ground ends the climb. Otherwise x snaps to the
    /// ladder and y moves by ClimbSpeed * DeltaTime through MovePosition.
    /// </summary>
    private void ClimbHandle()
    {
        if (IsGround && !IsOnPenetrateGround && aPlayerControlInput.IsDown)
        {
            SetNoClimbToNormal();
            return;
        }
        if (aPlayerControlInput.IsDown || aPlayerControlInput.IsUp)
        {
            aThreePartAniamtorController.SetClimbMove(true);
        }
        else if (!WaitOnceFrameToClimb)
        {
            aThreePartAniamtorController.SetClimbMove(false);
        }
        else
        {
            WaitOnceFrameToClimb = false;
        }
        tre.Set(transform);
        tre.xPos = ladder.transform.position.x;
        if (aPlayerControlInput.IsUp)
        {
            tre.Set(ShotLightAnchor.transform);
            tre.zAngle = 90;
            tre.Set(transform);
            tre.xLocalScale = 1;
            playerRigidbody2D.MovePosition(new Vector2(playerRigidbody2D.position.x, tre.yPos + GameTimer.DeltaTime * ClimbSpeed));
        }
        else if (aPlayerControlInput.IsDown)
        {
            tre.Set(ShotLightAnchor.transform);
            tre.zAngle = -90;
            tre.Set(transform);
            tre.xLocalScale = 1;
            playerRigidbody2D.MovePosition(new Vector2(playerRigidbody2D.position.x, tre.yPos - GameTimer.DeltaTime * ClimbSpeed));
        }
        // With no vertical input and exactly one of left or right held, the player drops off that
        // side with speed 1, the jump-down pose and gravity restored.
        if (!aPlayerControlInput.IsUp && !aPlayerControlInput.IsDown)
        {
            if (!aPlayerControlInput.IsLeftMove || !aPlayerControlInput.IsRightMove)
            {
                if (aPlayerControlInput.IsLeftMove)
                {
                    aState = State.Normal;
                    tre.Set(transform);
                    tre.xLocalScale = -1;
                    playerRigidbody2D.velocity = new Vector2(-1, 0);
                    StartJumpDownAnimation();
                    SetNoClimbToNormal();
                    return;
                }
                if (aPlayerControlInput.IsRightMove)
                {
                    aState = State.Normal;
                    tre.Set(transform);
                    tre.xLocalScale = 1;
                    playerRigidbody2D.velocity = new Vector2(1, 0);
                    StartJumpDownAnimation();
                    SetNoClimbToNormal();
                }
            }
        }
    }

    private void Control()
    {
        // Separation is available only when exactly one player is registered, the body is not a
        // copy, and the global flag allows it.
        if (PLAYERS.Count == 1)
        {
            if (!IsSeparate &&DataCenter.GlobalDataBoolTable["PlayerControl.canUseSeparate"])
            {
                // Space pressed while standing starts becoming with the "call" pose. Releasing
                // before separateTimer triggers cancels back to stand; holding until it triggers
                // calls OpenSeparate.
                if (aPlayerControlInput.IsSpaceDown && separateMode == SeparateMode.none && !IsSeparate)
                {
                    if (aThreePartAniamtorController.CheckFullState("stand"))
                    {
                        startSeparateSound.play();
                        aThreePartAniamtorController.SetFullState("call");
                        separateMode = SeparateMode.becoming;
                        separateTimer.RefreshTrigger();
                    }
                }
                else if (!aPlayerControlInput.IsSpacing && separateMode == SeparateMode.becoming)
                {
                    startSeparateSound.stop();
                    aThreePartAniamtorController.SetFullState("stand");
                    separateMode = SeparateMode.none;
                }
                else if (aPlayerControlInput.IsSpacing && separateMode == SeparateMode.becoming)
                {
                    if (separateTimer.Trigger())//分身
                    {
                        startSeparateSound.stop();
                        //分身
                        OpenSeparate();

                    }
                }

            }
            // While becoming, the body is held still and no other input is processed.
            if (separateMode == SeparateMode.becoming)
            {
                ZeroRigidbody();
                return;
            }
        }

        // Landing detection: a frame with negative vertical velocity arms the flag, and the first
        // later frame with exactly zero vertical velocity plays the landing sound once.
        if (playerRigidbody2D.velocity.y < 0) dropInCheckCycle = true;
        if (playerRigidbody2D.velocity.y == 0 && dropInCheckCycle)
        {
            dropInCheckCycle = false;
            playJumpOnGroundSound();
        }
        GameObjectController.CheckSetActive(Foot, playerRigidbody2D.velocity.y < 0);

        if (SuperJumping && IsGround && playerRigidbody2D.velocity.y == 0)
        {
            print("SuperJumping = false;");
            SuperJumping = false;
        }
        // The flag is set by a hit this frame, so the remaining input is skipped; Update clears it
        // at the end of the frame.
        if (JumpOnceAnimator) return;
        // push2 and pull2 lock input until any key is pressed. push and pull also block unless a
        // key is pressed, in which case the body stands and processing continues.
        if (aThreePartAniamtorController.CheckFullState("push2") || aThreePartAniamtorController.CheckFullState("pull2"))
        {
            if (aPlayerControlInput.AnyKeyDown)
            {
                aThreePartAniamtorController.SetFullState("stand");
            }
            return;
        }
        else if (aThreePartAniamtorController.CheckFullState("push") || aThreePartAniamtorController.CheckFullState("pull"))
        {
            if (aPlayerControlInput.AnyKeyDown)
            {
                aThreePartAniamtorController.SetFullState("stand");
            }
            else return;
        }
        if (aThreePartAniamtorController.CheckFullState("save"))
        {
            return;
        }
        // The hurt pose blocks input only while knockback is still flying.
        if (aThreePartAniamtorController.CheckFullState("hurt"))
        {
            if (HurtFlying) return;
        }

        // The super-jump key shows the pull pose when there is no ground ahead and the push pose
        // otherwise, and stops the body.
        if (aPlayerControlInput.IsKeyDownSwitchSuperJump && !AimMode)
        {
            if (ForwardIsNotRoad)
            {
                aThreePartAniamtorController.SetFullState("pull");
            }
            else
            {
                aThreePartAniamtorController.SetFullState("push");
            }
            ZeroRigidbody();
            return;
        }
        // A second down-tap that arrives before KeyDownTimer triggers again calls Down on the
        // current ground; each tap refreshes the timer.
        if (!AimMode)
        {
            if (OnTheGround)
            {
                if (aPlayerControlInput.DownOnceDown)
                {
                    if (!KeyDownTimer.Trigger())
                    {
                        OnTheGround.Down(this);
                    }
                    KeyDownTimer.RefreshTrigger();
                }
            }
        }
        // While the duck animation plays and the target x is not reached, the body moves toward
        // rollPosition at RollSpeed with monster collisions off. When either condition ends,
        // rolling stops and monster collisions come back.
        if (Rolling)
        {
            if (aThreePartAniamtorController.CheckFullState("duck") && transform.position.x != rollPosition.x)
            {
                Physics2D.IgnoreLayerCollision(gameObject.layer, LayerMap.Monster);
                tre.Set( transform);
                float rollX = Mathf.MoveTowards(tre.xPos, rollPosition.x, RollSpeed * GameTimer.DeltaTime);
                playerRigidbody2D.MovePosition(new Vector2(rollX, playerRigidbody2D.position.y));
                playerRigidbody2D.velocity = new Vector2(playerRigidbody2D.velocity.x,
                    MathUtil.LockBig(playerRigidbody2D.velocity.y, 0)
                    );
                transform.localScale = BeforRollScale;
            }
            else
            {
                if (Rolling)
                {
                    Rolling = false;
                    transform.localScale = BeforRollScale;
                }
                Physics2D.IgnoreLayerCollision(gameObject.layer, LayerMap.Monster, false);
            }
            horizontalDirection = 0;
            return;
        }
        // Opposing keys cancel out: both held or neither held gives 0.
        if (aPlayerControlInput.IsLeftMove && !aPlayerControlInput.IsRightMove)
        {
            horizontalDirection = -1;
        }
        else if (aPlayerControlInput.IsRightMove && !aPlayerControlInput.IsLeftMove)
        {
            horizontalDirection = 1;
        }
        else
        {
            horizontalDirection = 0;
        }


        // Squatting cancels horizontal movement unless the player is aiming.
        if (!AimMode && aPlayerControlInput.IsSquat)
        {
            horizontalDirection = 0;
        }



        // On solid ground outside knockback, horizontal velocity is zeroed here, so the player
        // stops unless a move call below sets it again this frame.
        if (!aPlayerControlInput.IsLeftMove || !aPlayerControlInput.IsRightMove || (aPlayerControlInput.IsLeftMove && aPlayerControlInput.IsRightMove))
        {
            if (!isBeHurt && IsGround && !HurtFlying)
            {
                playerRigidbody2D.velocity = new Vector2(0, playerRigidbody2D.velocity.y);
            }
        }

        // A grounded jump needs Normal state, no aiming, no rolling and a fresh up press; it adds
        // yforce upward once.
        if (IsGround && !HurtFlying)
        {
            if (!AimMode)
                if (aState == State.Normal)
                    if (aPlayerControlInput.UpOnceDown)
                        if (!Rolling)
                        {
                            playJumpUpSound();

                            playerRigidbody2D.AddForce(Vector2.up * yforce);
                        }
            // Attack on the ground from the stand or run pose sends UnarmedAttack to this object's
            // components.
            if (Input.GetKeyDown(aPlayerControlInput.Attack))
            {
                if (aThreePartAniamtorController.CheckFullState("stand") || aThreePartAniamtorController.CheckFullState("run"))
                    this.SendMessage("UnarmedAttack", SendMessageOptions.DontRequireReceiver);
            }
            if (!aThreePartAniamtorController.CheckFullState("attack1") && !aThreePartAniamtorController.CheckFullState("attack2"))
            {
                // With a direction held: aiming (not crouched) walks with the walk pose and keeps
                // the facing; carrying walks and turns; otherwise the player runs, turns and shows
                // the run pose.
                if (horizontalDirection == 1 || horizontalDirection == -1)
                {
                    if (AimMode && AimAngleIndex != -1)
                    {
                        WalkMove();
                        aThreePartAniamtorController.SetWalkMove(true);
                    }
                    else if (aState == State.CarryObject)
                    {
                        WalkMove();
                        aThreePartAniamtorController.SetWalkMove(true);
                        if (horizontalDirection > 0)
                        {
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                        }
                        else
                        if (horizontalDirection < 0)
                        {
                            gameObject.transform.localScale = new Vector3(-1, 1, 1);
                        }
                    }
                    else if (!AimMode)
                    {
                        RunMove();
                        if (horizontalDirection > 0)
                        {
                            gameObject.transform.localScale = new Vector3(1, 1, 1);
                        }
                        else
                        if (horizontalDirection < 0)
                        {
                            gameObject.transform.localScale = new Vector3(-1, 1, 1);
                        }
                        aThreePartAniamtorController.SetFullState("run");
                    }
                }
                else
                if (AimMode || aState == State.CarryObject)
                {
                    aThreePartAniamtorController.SetWalkMove(false);
                }
                else
                {
                    // Squat from stand, run or jump-down stops the body and switches to the crouch
                    // pose.
                    if (aPlayerControlInput.IsSquat)
                    {
                        if (aThreePartAniamtorController.CheckFullState("stand") || aThreePartAniamtorController.CheckFullState("run") || aThreePartAniamtorController.CheckFullState("jump-down"))
                        {
                            playerRigidbody2D.velocity = new Vector2(0, playerRigidbody2D.velocity.y);
                            aThreePartAniamtorController.SetFullState("down");
                            aThreePartAniamtorController.SetSquat();
                        }
                    }
                    // The stand pose is restored unless the previous pose was a push or pull, so
                    // those poses are not cut off when idle.
                    if (aThreePartAniamtorController.PreviousFullState != "pull" && aThreePartAniamtorController.PreviousFullState != "pull2" && aThreePartAniamtorController.PreviousFullState != "push" && aThreePartAniamtorController.PreviousFullState != "push2")
                        if (!aPlayerControlInput.IsSquat)
                        {
                            aThreePartAniamtorController.SetFullState("stand");
                            aThreePartAniamtorController.SetStand();
                        }
                }
                //前滾翻和側滾翻設定
                if (aState == State.Normal&& RollTimer.Trigger()&& IsMiddleGround &&playerRigidbody2D.velocity.y==0)
                {
                    // The roll key is picked by input type; keyboard and any other type use Roll.
                    bool rollKey;
                    switch (aPlayerControlInput.aType)
                    {
                        case PlayerControlInput.Type.Joystick:
                             rollKey = Input.GetKeyDown(aPlayerControlInput.JoystickRoll);
                            break;
                        case PlayerControlInput.Type.Keyboard:
                        default:
                             rollKey = Input.GetKeyDown(aPlayerControlInput.Roll);
                            break;
                    }
                    if (rollKey)
                    {
                        // A held direction sets the facing first, so the roll goes the way the
                        // player is pressing; otherwise it follows the current facing.
                        tre.Set( transform);
                        if (horizontalDirection != 0)
                        {
                            tre.xLocalScale = horizontalDirection;
                        }
                        if (transform.localScale.x > 0)
                        {
                            roll(1);
                        }
                        else
                        {
                            roll(-1);
                        }
                    }
                }
            }
        }
        else
        {
            // In the air, horizontal input still steers at run speed and turns the body, except
            // during knockback.
            if (!IsGround && !HurtFlying)
            {
                RunMove();
                if (horizontalDirection > 0)
                {
                    gameObject.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                if (horizontalDirection < 0)
                {
                    gameObject.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
            if (aState == State.Normal)
            {
                if (playerRigidbody2D.velocity.y > 0)
                {
                    aThreePartAniamtorController.SetFullState("jump-up");

                }
                else
                {
                    aThreePartAniamtorController.SetFullState("jump-down");
                }

                // If the body is fully at rest in this non-grounded branch while OnTheGround is
                // set, it is pushed forward in its facing direction with the run pose.
                if (playerRigidbody2D.velocity == Vector2.zero)
                {
                if (OnTheGround)
                {
                        if (transform.localScale.x < 0)
                        {
                            horizontalDirection = -1;
                        }
                        else
                        {
                            horizontalDirection = 1;
                        }
                        RunMove();
                        aThreePartAniamtorController.SetFullState("run");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Armed by a falling frame and cleared when the landing sound plays.
    /// </summary>
    bool dropInCheckCycle;
    public void playJumpOnGroundSound()
    {
        jumpOnGroundSound.play();
    }
    public void playJumpUpSound()
    {
        jumpUpSound.play();
    }

    /// <summary>
    /// Overwrites only x: xforce 3000, direction -1 and DeltaTime 0.02 give -60, while y is kept.
    /// </summary>
    private void RunMove()
    {
        playerRigidbody2D.velocity = new Vector2(xforce * horizontalDirection * GameTimer.DeltaTime, playerRigidbody2D.velocity.y);
    }

    /// <summary>
    /// Like RunMove scaled by walkSpeed.
    /// </summary>
    private void WalkMove()
    {
        playerRigidbody2D.velocity = new Vector2(xforce * walkSpeed * horizontalDirection * GameTimer.DeltaTime, playerRigidbody2D.velocity.y);
    }

    /// <summary>
    /// Like RunMove scaled by CrawlSpeed; LieControl uses it for crawling while lying.
    /// </summary>
    private void CrawlMove()
    {
        playerRigidbody2D.velocity = new Vector2(xforce * horizontalDirection * CrawlSpeed * GameTimer.DeltaTime, playerRigidbody2D.velocity.y);
    }
    /// <summary>
    /// Facing saved when a roll starts and reapplied every rolling frame, so the roll keeps its
    /// facing.
    /// </summary>
    private Vector3 BeforRollScale;
    /// <summary>
    /// Target point of the current roll.
    /// </summary>
    private Vector3 rollPosition;
    /// <summary>
    /// 翻滾
    /// </summary>
    /// <param name="direction">
    /// 1:右方
    /// -1左方
    /// </param>
    private void roll(float direction)
    {
        // Rolling resets aim to horizontal and off, faces the roll direction, and sets the target
        // to x + rollDistance * direction: x 4, distance 3 and direction -1 give a target x of 1.
        AimAngleIndex = 3;
        AimMode = false;
        tre.Set( transform);
        tre.xLocalScale = direction;
        BeforRollScale = transform.localScale;
        Rolling = true;
        aThreePartAniamtorController.SetFullState("duck");
        rollPosition = new Vector3(gameObject.transform.position.x + rollDistance * direction, gameObject.transform.position.y, gameObject.transform.position.z);
        RollTimer.RefreshTrigger();
    }

    private void HpFunction()//生命值增加
    {

        // Regeneration runs every frame in every state that reaches this call.
        HP.V += GameTimer.DeltaTime * HpUpSpeed;
        // A heal is possible only on a non-copy with control, outside becoming and backing: press
        // AddHp with cooldown ready and cups left, then hold it for NeedHealPressTime.
        if (Controllable)
        {
            if (separateMode == SeparateMode.none || separateMode == SeparateMode.separate)
            {
                if (!IsSeparate)
                {
                    if (Input.GetKeyDown(aPlayerControlInput.AddHp) && HealCoolDownTimer.Trigger() && HealCup.V > 0)
                    {
                        HealState =1;
                        NowHealPressTime = 0;
                    }
                    else
                    if (Input.GetKey(aPlayerControlInput.AddHp) && HealState==1)
                    {
                        NowHealPressTime += GameTimer.DeltaTime;
                        if (NowHealPressTime >= NeedHealPressTime)
                        {
                            NowHealPressTime = 0;
                            HealState = 0;
                            HealCup.V -= 1;
                            HealCoolDownTimer.RefreshTrigger();
                            print("add hp,reset cd");
                            // Every live player in the heal area, which can include this player,
                            // receives AddhealValue and a heal effect parented to it.
                            List<PlayerControl> players = HealAreaPlayerChecker.GetLivePlayerz();
                            for (int i = 0; i < players.Count; i++)
                            {
                                PlayerControl player = players[i];
                                var aHealObj = Instantiate(HealGameObjectPrefab, player.transform);
                                aHealObj.transform.localPosition = Vector3.zero;
                                player.HP.V += AddhealValue;
                            }
                        }
                    }
                }
            }

        }
        // Any break in the conditions resets the held time, so a heal must be held in one go.
        if (!Input.GetKey(aPlayerControlInput.AddHp) || HealState != 1 || !Controllable || separateMode == SeparateMode.becoming || separateMode == SeparateMode.backing)
        {
            NowHealPressTime = 0;
        }

    }

    private void InIni()
    {
    }

    /// <summary>
    /// Crawling while lying reads the raw move keys, keeps gravity at 1 and monster collisions off,
    /// and moves only when the get-up and fall poses and this frame's hurt flag are clear.
    /// </summary>
    private void LieControl()//趴地
    {

        Physics2D.IgnoreLayerCollision(gameObject.layer, LayerMap.Monster);
        playerRigidbody2D.gravityScale = 1;
        if (Input.GetKey(aPlayerControlInput.LeftMove) && !Input.GetKey(aPlayerControlInput.RightMove))
        {
            horizontalDirection = -1;//左
        }
        else
        if (Input.GetKey(aPlayerControlInput.RightMove) && !Input.GetKey(aPlayerControlInput.LeftMove))//右
        {
            horizontalDirection = 1;
        }
        else//靜止
        {
            horizontalDirection = 0;
        }
        if (!aThreePartAniamtorController.CheckFullState("get-up") && !aThreePartAniamtorController.CheckFullState("fall"))
        {
            if (!JumpOnceAnimator)
            {
                CrawlMove();
                if (horizontalDirection != 0)//爬行
                {
                    aThreePartAniamtorController.SetFullState("climb");
                    if (horizontalDirection > 0)
                    {
                        transform.localScale = new Vector3(1, 1, 1);
                    }
                    else
                    if (horizontalDirection < 0)
                    {
                        transform.localScale = new Vector3(-1, 1, 1);
                    }
                }
                else
                {
                    aThreePartAniamtorController.SetFullState("lie");
                }
            }
        }
    }

    /// <summary>
    /// Reactivates the oil and drops it unparented at the player's position, then returns to
    /// Normal. Oil is null afterwards, so callers check for CarryObject first.
    /// </summary>
    private void LoseOil()
    {
        Oil.gameObject.SetActive(true);
        Oil.transform.SetParent(null);
        Oil.transform.position = transform.position;
        aState = State.Normal;
        Oil = null;
    }

    /// <summary>
    /// Without control and outside a recall, a grounded body is stopped and shows the crawl or
    /// stand pose; a stand after push or pull is skipped.
    /// </summary>
    private void NoControl()//不可被控制
    {
        if (separateMode == SeparateMode.backing)
        {
            return;
        }

        if (IsGround)
        {
            if (aState == State.Crawl)
            {
                aThreePartAniamtorController.SetFullState("crawl");
            }
            else
            if (aState == State.Normal)
            {
                if (aThreePartAniamtorController.PreviousFullState != "pull" && aThreePartAniamtorController.PreviousFullState != "pull2" && aThreePartAniamtorController.PreviousFullState != "push" && aThreePartAniamtorController.PreviousFullState != "push2")
                    aThreePartAniamtorController.SetFullState("stand");
            }
            playerRigidbody2D.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// White-text variant used for ENTER and for the object's own text.
    /// </summary>
    internal void SetEBoxText(string showEBoxText)
    {
        EBoxText.color = Color.white;
        EBoxText.text = showEBoxText;
    }

    /// <summary>
    /// Colored variant used for the door's LOCK and UNLOCK labels.
    /// </summary>
    internal void SetEBoxText(string showEBoxText, Color color)
    {
        EBoxText.color = color;
        EBoxText.text = showEBoxText;
    }

    private void OnEnable()
    {

    }

    /// <summary>
    /// Spawns the copy inside the current scene. The copy ignores every registered Ground collider
    /// and is added to playersWithSeparate; its UI is moved onto this UI's layer. The copy then
    /// gets the shared references, this position and scale, and the camera, while the main body
    /// loses control and the mode becomes separate.
    /// </summary>
    private void OpenSeparate()
    {
        nightVisionHandle.Open();
        separateSuccess.play();
        SeparateReal = Instantiate(SeparatePrefab, private_inPlace ? private_inPlace.transform : null);
        separatePlayerControl = SeparateReal.GetComponent<PlayerControl>();
        for (int i = 0; i < Ground.grounds.Count; i++)
        {
            Physics2D.IgnoreCollision(separatePlayerControl.MainCollider, Ground.grounds[i].aCollider2D, true);
        }
        playersWithSeparate.Add(separatePlayerControl);
        GameManager.SetLayerRecursively(separatePlayerControl.UI, UI.gameObject.layer);
        mainPlayerControl = separatePlayerControl.mainPlayerControl = this;
        separatePlayerControl.separatePlayerControl = separatePlayerControl;
        separatePlayerControl.Controllable = true;
        separatePlayerControl.aCameraMove = aCameraMove;
        separatePlayerControl.pullSuperJumpScale = pullSuperJumpScale;
        separatePlayerControl.pushSuperJumpScale = pushSuperJumpScale;
        separatePlayerControl.In = In;
        // This assigns the same list object, so items gained by either body are visible to both.
        separatePlayerControl.HasItems = HasItems;
        separatePlayerControl.characterUI = characterUI;
        SeparateSign.SetActive(true);
        SeparateReal.SetActive(true);
        SeparateReal.transform.position = transform.position;
        SeparateReal.transform.localScale = transform.localScale;
        separatePlayerControl.aThreePartAniamtorController.SetFullState("stand");
        WellCamera.trySetPlayerControlTarget(aCameraMove, separatePlayerControl);
        aThreePartAniamtorController.SetFullState("stand");
        Controllable = false;
        separateMode = SeparateMode.separate;
    }
    public float LieWaitSubstractHp = 0.1f;
    public float LieCrawlSubstractHp = 0.5f;
    /// <summary>
    /// Ejects one casing with force (100,50) plus a random offset of radius 30; x is flipped for
    /// forward poses. Each casing is destroyed after 5 seconds.
    /// </summary>
    private void OutBulletClip()
    {
        OutBulletClipCount = 1;//彈殼生成數
        for (int i = 0; i < OutBulletClipCount; i++)
        {
            var aBulletClip = Instantiate(BulletClip, BulletClipOutPosition.transform.position + (Vector3)stochastic.Circle(0.01f), transform.rotation);
            var BulletRigidbody2D = aBulletClip.GetComponent<Rigidbody2D>();

            Vector2 Outforce = new Vector2(100, 50) + stochastic.Circle(30);
            if (aFaceMoveState >= FaceMoveState.StopForward)
            {
                Outforce.x = -Outforce.x;
            }
            BulletRigidbody2D.AddForce(Outforce);
            Destroy(aBulletClip, 5);
        }
        OutBulletClipCount = 0;
    }

    /// <summary>
    /// The TalkTrigger lookup is cached per collider, including null for colliders without one. Hit
    /// is called every physics step the player overlaps it while CanSurvey holds.
    /// </summary>
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (GameManager.The.aState == GameManager.State.GameWorld)
        {
            if (!cToTalk.ContainsKey(collision)) cToTalk[collision] = collision.GetComponent<TalkTrigger>();
            TalkTrigger talkTrigger = cToTalk[collision];
            if (talkTrigger && CanSurvey)
            {
                talkTrigger.Hit(this);
            }
        }
    }

    /// <summary>
    /// Component lookup caches; entries are never removed, so destroyed objects stay as keys.
    /// </summary>
    private Dictionary<SurveyObject, SurveyObject_Door2> soToDoor2 = new Dictionary<SurveyObject, SurveyObject_Door2>();
    private Dictionary<Collider2D, TalkTrigger> cToTalk = new Dictionary<Collider2D, TalkTrigger>();


    float advanceTimerA;
    float advanceTimerD;

    /// <summary>
    /// Returns to Normal with the stand pose and the shot light off.
    /// </summary>
    public void SetNormal()
    {
        aState = State.Normal;
        GameObjectController.CheckSetActive(ShotLight, false);
        aThreePartAniamtorController.SetFullState("stand");
        GameObjectController.CheckSetActive(ShotLight, false);
    }

    /// <summary>
    /// Enters Crawl with the crawl pose and the shot light on; Start uses it when a scene begins in
    /// Crawl.
    /// </summary>
    public void SetCrawl()
    {
        aState = State.Crawl;
        aThreePartAniamtorController.SetFullState("crawl");
        GameObjectController.CheckSetActive(ShotLight, true);
    }
    /// <summary>
    /// Reapplies the pose that fits the current state. Carry and climb re-enter their state and
    /// clear the walk or climb-move flag two frames later through coroutines.
    /// </summary>
    public void SetNormalCorrectAnimationState()
    {
        switch (aState)
        {
            case State.Normal:
                if (!aThreePartAniamtorController.CheckFullState("pull") && !aThreePartAniamtorController.CheckFullState("push")) aThreePartAniamtorController.SetFullState("stand");
                break;
            case State.CarryObject:
                {
                    SetCarryOil();
                    StartCoroutine(NextSetWalk(false));
                }
                break;
            case State.Climb:
                {
                    SetClimb();
                    StartCoroutine(NextSetClimbMove(false));
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Multipliers on yforce for super jumps; OpenSeparate copies them to the copy.
    /// </summary>
    public float pullSuperJumpScale = 2;
    public float pushSuperJumpScale = 2;

    /// <summary>
    /// Starts the WakingUp coroutine; OnLie's StopAllCoroutines would cancel it if the player falls
    /// again.
    /// </summary>
    internal void WakeUp()
    {
        StartCoroutine(WakingUp());
    }//起床
    /// <summary>
    /// Interval for loading each round; while loading is not possible it is refreshed every frame,
    /// so the wait restarts when loading resumes.
    /// </summary>
    [HeaderAttribute("裝填彈夾計時器")]
    public Trigger.Time LoadBulletTimer=new Trigger.Time();
    /// <summary>
    /// Loading pauses while aiming, with a full clip, or with an empty reserve. Otherwise each
    /// trigger moves one round: equipped 3/6 and reserve 10 become 4/6 and 9. The bar shows the
    /// remaining share of the timer with max 1.
    /// </summary>
    public void LoadShotFunction()//裝填彈夾
    {
        if (AimMode || clipManager.EquipClip.V == clipManager.EquipClip.max || clipManager.ReserveClip.V == 0)
        {
            LoadBulletTimer.RefreshTrigger();
            loadSymbol = false;
        }
        else
        {
            if (!loadSymbol)
            {
                drunDanSound.play();
                loadSymbol = true;
            }
            if (clipManager.EquipClip.V < clipManager.EquipClip.max && LoadBulletTimer.Trigger())
            {
                if (clipManager.EquipClip.V != 0 || clipManager.ReserveClip.V != 0)
                {
                    if (clipManager.ReserveClip.V > 0)
                    {
                        clipManager.EquipClip.V += 1;
                        clipManager.ReserveClip.V -= 1;
                        loadSymbol = false;
                    }
                }
            }

        }
        if (AimMode)
        {
            drunDanSound.stop();
        }
        BulletBar.value.V = LoadBulletTimer.GetPercentLessTime();
        BulletBar.value.max = 1;
    }
    public Bar BulletBar;

    /// <summary>
    /// Restores gravity and monster collisions and crouches for one second. The player then gets
    /// the help area back, takes HP from LieHP and returns to Normal standing.
    /// </summary>
    IEnumerator WakingUp()
    {
        playerRigidbody2D.gravityScale = OriginGravityScale;
        Physics2D.IgnoreLayerCollision(this.gameObject.layer, LayerMap.Monster, false);
        aState = State.WakingUp;
        aThreePartAniamtorController.SetSquat();
        aThreePartAniamtorController.SetFullState("down");
        yield return new WaitForSeconds(1);
        HelpArea.transform.SetParent(this.transform);
        HP.V = LieHP.V;
        aState = State.Normal;
        aThreePartAniamtorController.SetStand();
        aThreePartAniamtorController.SetFullState("stand");
    }


    /// <summary>
    /// Runs on the main body only while a copy exists and no dialogue is open. When the global flag
    /// is off, the copy is recalled at once.
    /// </summary>
    private void SeparateHandle()
    {
        if (IsSeparate || !SeparateReal)
        {
            return;
        }
        if (ManyAvgManager.active.isSomethingAvgOpen)
        {
            return;
        }

        if (!DataCenter.GlobalDataBoolTable["PlayerControl.canUseSeparate"])
        {
            if (separateMode != SeparateMode.backing)
                hurtThenRecallSeparate();
            return;
        }
        // Recall input is ignored while either body shows the hurt pose.
        var neitherInHurtAnimation = !separatePlayerControl.aThreePartAniamtorController.CheckFullState("hurt") && !mainPlayerControl.aThreePartAniamtorController.CheckFullState("hurt");
        // Pressing space with a copy out starts a recall press: both bodies go to backing, their
        // control is saved and removed, poses are reset and motion stops.
        if (neitherInHurtAnimation && separateMode == SeparateMode.separate && aPlayerControlInput.IsSpaceDown)//開始收回
        {
            deleteSeparate.play();
            nowSeparateDownTimer = 0;
            separateMode = separatePlayerControl.separateMode = SeparateMode.backing;
            pressSeparate = true;
            originControllable = Controllable;
            originSeparateControllable = separatePlayerControl.Controllable;
            separatePlayerControl.Controllable = Controllable = false;//停止控制
            SetNormalCorrectAnimationState();
            separatePlayerControl.SetNormalCorrectAnimationState();
            ZeroRigidbody();
            separatePlayerControl.ZeroRigidbody();
        }
        else if (neitherInHurtAnimation && separateMode == SeparateMode.backing && aPlayerControlInput.IsSpacing)//回收中
        {
            nowSeparateDownTimer+=GameTimer.DeltaTime;
            if (nowSeparateDownTimer>=changeSeparateLimitTime)
            {
                separatePlayerControl.aThreePartAniamtorController.SetFullState("call-in");
                separatePlayerControl.separateMode = mainPlayerControl.separateMode = SeparateMode.backing;
                separatePlayerControl.Controllable = mainPlayerControl.Controllable = false;
                RecallAnimator.Play("recall");
            }
        }

        if (pressSeparate)
        {
            // Releasing within the limit inverts the saved control flags, swapping which body is
            // driven. For example, main false and copy true become main true and copy false, with
            // the camera on the main body and night vision closed.
            if (nowSeparateDownTimer >= 0 && nowSeparateDownTimer < changeSeparateLimitTime && !aPlayerControlInput.IsSpacing)//commit  for a non-cancled operation
            {
                deleteSeparate.stop();
                RecallAnimator.Play("none");
                SetNormalCorrectAnimationState();
                separatePlayerControl.SetNormalCorrectAnimationState();
                separatePlayerControl.Controllable = !originSeparateControllable;
                Controllable = !originControllable;
                separatePlayerControl.separateMode = mainPlayerControl.separateMode = SeparateMode.separate;
                if (Controllable)
                {
                    WellCamera.trySetPlayerControlTarget(aCameraMove, mainPlayerControl);
                    nightVisionHandle.Close();
                }
                else
                {
                    WellCamera.trySetPlayerControlTarget(aCameraMove, separatePlayerControl);
                    nightVisionHandle.Open();
                }
                nowSeparateDownTimer = 0;
                pressSeparate = false;
            }
            else if (!aPlayerControlInput.IsSpacing)//cancled
            {
                deleteSeparate.stop();
                RecallAnimator.Play("none");
                SetNormalCorrectAnimationState();
                separatePlayerControl.SetNormalCorrectAnimationState();
                separatePlayerControl.separateMode = mainPlayerControl.separateMode = SeparateMode.separate;
                nowSeparateDownTimer = 0;
                pressSeparate = false;
                Controllable = originControllable;
                separatePlayerControl.Controllable = originSeparateControllable;
            }
        }
    }
    /// <summary>
    /// Set by a hit in Normal or CarryObject; it skips the rest of Control for that frame and is
    /// cleared at the end of Update or at the start of WakingUp.
    /// </summary>
    bool JumpOnceAnimator;
    public float PreviousXScale = 1;
    /// <summary>
    /// A stationary frame gives 0, so MoveDirection only reports movement since the previous
    /// Update.
    /// </summary>
    void SetMoveDirectionNumber()
    {
        if (PreviousXPosition > transform.position.x) MoveDirection = -1;
        else if (PreviousXPosition < transform.position.x) MoveDirection = 1;
        else MoveDirection = 0;
        PreviousXPosition = transform.position.x;
    }
    /// <summary>
    /// Minimum knockback time before landing can clear HurtFlying.
    /// </summary>
    public Trigger.Time HurtFlyingTimer;
    /// <summary>
    /// Waits two frames so the re-entered climb pose is in place before the climb-move flag is set.
    /// </summary>
    IEnumerator NextSetClimbMove(bool v)
    {
        yield return null;
        yield return null;
        aThreePartAniamtorController.SetClimbMove(v);
    }

    /// <summary>
    /// Waits two frames so the carry pose is in place before the walk-move flag is set.
    /// </summary>
    IEnumerator NextSetWalk(bool v)
    {
        yield return null;
        yield return null;
        aThreePartAniamtorController.SetWalkMove(v);
    }

    /// <summary>
    /// Start uses this only to seed the global separation flag when it is not yet present.
    /// </summary>
    public bool setCanUseSeparate = true;
    public List<string> HasItems=new List<string>();

    /// <summary>
    /// Shows the falling pose; ClimbHandle uses it when the player drops off a ladder.
    /// </summary>
    internal void StartJumpDownAnimation()
    {
        aThreePartAniamtorController.SetFullState("jump-down");
    }

    /// <summary>
    /// Origin of the shot rays and the light, set each frame in ShotAndLightFunction and read by
    /// the sector shot.
    /// </summary>
    Vector2 start;


    /// <summary>
    /// Switches the animator to carrying and the state to CarryObject.
    /// </summary>
    internal void SetCarryOil()
    {
        aThreePartAniamtorController.CarryOil();
        aState = State.CarryObject;
    }

    /// <summary>
    /// Stops both axes at once, unlike the x-only and y-only resets elsewhere.
    /// </summary>
    internal void ZeroRigidbody()
    {
        playerRigidbody2D.velocity = Vector2.zero;
    }
    /// <summary>
    /// Gravity scale captured in Start and restored after climbing and waking up.
    /// </summary>
    float OriginGravityScale;
    /// <summary>
    /// True from the start of a recall press until it is committed or cancelled.
    /// </summary>
    public bool pressSeparate;


    /// <summary>
    /// While carrying on the ground, pressing attack, aim or heal drops the oil and stands.
    /// </summary>
    void CarryObjectHandle()
    {
        if (aState == State.CarryObject)
        {
            if (IsGround)
            {
                if (Input.GetKeyDown(aPlayerControlInput.Attack) || Input.GetKeyDown(aPlayerControlInput.SwitchAimMode) || Input.GetKeyDown(aPlayerControlInput.AddHp))
                {
                    aThreePartAniamtorController.SetFullState("stand");
                    LoseOil();
                }
            }
        }
    }




    /// <summary>
    /// Two position samples: every 0.3 s LateUpdate stores the position alternately into v1 and v2.
    /// </summary>
    public Vector2 v1, v2;
    public int positionIndex;
    public Trigger.Time positionTimer = new Trigger.Time()
    {
        AutoRefresh = true,
        Cycle = 0.3f,
        FirstTrigger = true,
    };
    /// <summary>
    /// Runs after all Update calls, so PreviousPosition holds this frame's final position for
    /// IsMoving on the next frame.
    /// </summary>
    void LateUpdate()
    {
        PreviousPosition = transform.position;
        if (positionTimer.Trigger())
        {
            if (positionIndex == 0)
            {
                positionIndex = 1;
                v1 = transform.position;
            }
            else if (positionIndex == 1)
            {
                positionIndex = 0;
                v2 = transform.position;
            }

        }
    }

    /// <summary>
    /// Scratch list rebuilt every frame by SurveyHandle.
    /// </summary>
    private List<SurveyObject> CanSurveyObjectz = new List<SurveyObject>();

    /// <summary>
    /// True if either short downward ray from groundCheck, shifted by plus and minus
    /// IsGroundOffset, hits groundLayer.
    /// </summary>
    public bool IsGround
    {
        get
        {
            Vector2 rayStart1 = groundCheck.position + IsGroundOffset;
            Vector2 rayEnd1 = new Vector2(rayStart1.x, rayStart1.y - distacne);
            Debug.DrawLine(rayStart1, rayEnd1, Color.blue);
            var lineCast1 = Physics2D.Linecast(rayStart1, rayEnd1, groundLayer);

            Vector2 rayStart2 = groundCheck.position - IsGroundOffset;
            Vector2 rayEnd2 = new Vector2(rayStart2.x, rayStart2.y - distacne);
            Debug.DrawLine(rayStart2, rayEnd2, Color.blue);
            var lineCast2 = Physics2D.Linecast(rayStart2, rayEnd2, groundLayer);



            grounded = lineCast1 || lineCast2;
            return grounded;
        }
    }
    /// <summary>
    /// One vertical ray from distacne above to distacne below groundCheck's centre. It gates aiming
    /// and rolling, so a body overhanging an edge can fail it while IsGround passes.
    /// </summary>
    public bool IsMiddleGround
    {
        get
        {
            Vector2 rayStart = groundCheck.position+new Vector3(0,distacne);
            Vector2 rayEnd = new Vector2(groundCheck.position.x, groundCheck.position.y - distacne);
            Debug.DrawLine(rayStart, rayEnd, Color.black);
            var lineCast = Physics2D.Linecast(rayStart, rayEnd, groundLayer);
            grounded = lineCast;
            return grounded;
        }
    }
    /// <summary>
    /// The same two rays as IsGround, tested only against the PenetrateAirGround layer.
    /// </summary>
    public bool IsOnPenetrateGround
    {
        get
        {
            int penetrateMask = LayerMask.GetMask(LayerMask.LayerToName(LayerMap.PenetrateAirGround));

            Vector2 rayStart1 = groundCheck.position + IsGroundOffset;
            Vector2 rayEnd1 = new Vector2(rayStart1.x, rayStart1.y - distacne);
            Debug.DrawLine(rayStart1, rayEnd1, Color.blue);
            var lineCast1 = Physics2D.Linecast(rayStart1, rayEnd1, penetrateMask);

            Vector2 rayStart2 = groundCheck.position - IsGroundOffset;
            Vector2 rayEnd2 = new Vector2(rayStart2.x, rayStart2.y - distacne);
            Debug.DrawLine(rayStart2, rayEnd2, Color.blue);
            var lineCast2 = Physics2D.Linecast(rayStart2, rayEnd2, penetrateMask);



            grounded = lineCast1 || lineCast2;
            return grounded;
        }
    }

    /// <summary>
    /// Wires the blood handles to HP, records gravity, scale and x, takes the scene's start state,
    /// seeds the global separation flag, hides a copy's light, deactivates unused players, and
    /// makes the main collider ignore every registered Ground.
    /// </summary>
    void Start()
    {
        foreach (var item in bloodHandle)
        {
            item.Awake();
            item.HP = HP;
            PlayerShaderControlz.AddRange(item.playerShaderControlz);
        }
        OriginGravityScale = playerRigidbody2D.gravityScale;
        advanceTimerA = float.NegativeInfinity;
        advanceTimerD = float.NegativeInfinity;
        PreviousXScale = transform.localScale.x;
        PreviousXPosition = transform.position.x;
        aUIHandle = FindObjectOfType<UIHandle>();
        aState = GameManager.NewSceneState;
        if (aState == State.Crawl)
        {
            SetCrawl();
        }
        // The flag is seeded only if absent, so a value set earlier survives scene loads.
        if (!DataCenter.GlobalDataBoolTable.ContainsKey("PlayerControl.canUseSeparate"))
        {
            DataCenter.GlobalDataBoolTable["PlayerControl.canUseSeparate"] = setCanUseSeparate;
        }
        if (IsSeparate)
        {
            ShotLight.SetActive(false);
        }
        if (noUsePlayer)
        {
            gameObject.SetActive(false);
        }
        for (int i = 0; i < Ground.grounds.Count; i++)
        {
            Physics2D.IgnoreCollision(Ground.grounds[i].aCollider2D, MainCollider, true);
        }
    }
    public Trigger.Time KeyDownTimer;


    Vector2[] directionz;
    private float needAngle;

    /// <summary>
    /// Order each frame: input, death check, separation, survey, then the hurt and pause early
    /// returns, lying or climbing, knockback recovery, state dispatch, and finally speed, HP and
    /// direction.
    /// </summary>
    void Update()
    {
        aPlayerControlInput.Update();
        if (aState == State.died)
        {
            return;
        }
        // Separation and survey run before the hurt and pause checks, so recall and prompts still
        // update during those frames.
        SeparateHandle();
        SurveyHandle();
        if (aThreePartAniamtorController.CheckFullState("hurt"))
        {
            return;
        }
        if (!GameTimer.The.Playing)
        {
            return;
        }
        // Only exactly 0 HP triggers lying, and copies never lie.
        if (aState != State.WakingUp && aState != State.Lying && HP.V == 0 && !IsSeparate)
        {
            OnLie();
        }
        else
        {
            if (aState == State.WakingUp)
            {
                JumpOnceAnimator = false;
                return;
            }
            if (aState == State.Climb)
            {
                if (Controllable)
                {
                    ClimbHandle();
                }
            }
        }

        // Knockback ends only once the body is grounded and HurtFlyingTimer has triggered.
        if (IsGround)
        {
            if (HurtFlying)
            {
                if (HurtFlyingTimer.Trigger())
                {
                    HurtFlying = false;
                }
            }
        }
        if (aState == State.Normal || aState == State.Crawl || aState == State.CarryObject)
        {
            if (Controllable)
            {
                Control();
                CarryObjectHandle();
                SendMessage("PersonalCharacteristics", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                NoControl();
            }
        }
        else
        if (aState == State.Against)
        {
            playerRigidbody2D.velocity = Vector2.zero;
        }
        else
        if (aState == State.Stop)
        {
            playerRigidbody2D.velocity = Vector2.zero;
        }
        // These run in every state that passes the early returns, including Lying and Climb.
        ControlSpeed();
        HpFunction();
        SetMoveDirectionNumber();
        JumpOnceAnimator = false;
    }


    /// <summary>
    /// True when a short downward ray from SuperJumpPullChecker finds no groundLayer, meaning there
    /// is a drop ahead.
    /// </summary>
    public bool ForwardIsNotRoad
    {
        get
        {
            Vector2 rayStart = (SuperJumpPullChecker.transform.position);
            Vector2 rayEnd = new Vector2(rayStart.x, rayStart.y - distacne);
            Debug.DrawLine(rayStart, rayEnd, Color.yellow);
            var lineCast = Physics2D.Linecast(rayStart, rayEnd, groundLayer);
            return !lineCast;
        }
    }

    /// <summary>
    /// Advances push to push2 and pull to pull2; Control then keeps input locked in those poses
    /// until a key is pressed.
    /// </summary>
    internal void OverLetSuperJump()
    {
        if (aThreePartAniamtorController.CheckFullState("push"))
        {
            aThreePartAniamtorController.SetFullState("push2");
        }
        if (aThreePartAniamtorController.CheckFullState("pull"))
        {
            aThreePartAniamtorController.SetFullState("pull2");
        }
    }

    /// <summary>
    /// Adds yforce * pullSuperJumpScale upward and marks a super jump, which Control clears after
    /// landing.
    /// </summary>
    internal void pullSuperJump()
    {
        SuperJumping = true;
        playerRigidbody2D.AddForce(Vector2.up * yforce * pullSuperJumpScale);
    }

    /// <summary>
    /// Adds yforce * pushSuperJumpScale upward and marks a super jump.
    /// </summary>
    internal void pushSuperJump()
    {
        SuperJumping = true;
        playerRigidbody2D.AddForce(Vector2.up * yforce * pushSuperJumpScale);
    }

    /// <summary>
    /// Aim index from -1 to 5; 3 is horizontal and is the reset value used by roll and by losing
    /// ground.
    /// </summary>
    public int AimAngleIndex = 3;

    /// <summary>
    /// Layer collision settings apply to the whole layer pair, so monster collisions are turned
    /// back on when this body is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        Physics2D.IgnoreLayerCollision(this.gameObject.layer, LayerMap.Monster, false);
    }

    /// <summary>
    /// True while the first shader control is animating and the body is off the ground.
    /// </summary>
    private bool isBeHurt
    {
        get { return PlayerShaderControlz[0].Animating && !IsGround; }
    }
    /// <summary>
    /// Backing field of In; writing it directly skips the re-parenting that the In setter does.
    /// </summary>
    public SmallScene private_inPlace;

    /// <summary>
    /// OpenSeparate adds each copy and CloseSeparate removes it; doForAllPlayers and
    /// getNearestPlayerControl walk this list.
    /// </summary>
    public static List<PlayerControl> playersWithSeparate=new List<PlayerControl>();
    /// <summary>
    /// Indexed by PlayerIndex and filled in Awake; gaps hold null.
    /// </summary>
    private static List<PlayerControl> players = new List<PlayerControl>();
    public static bool IsPlayerControlExist
    {
        get
        {
            return players != null&&players.Count >0;
        }
    }
    public static List<PlayerControl> PLAYERS
    {
        get { return players; }
    }
    /// <summary>
    /// Returns the entry at index 0, which can be null when only higher indices were registered,
    /// and throws on an empty list.
    /// </summary>
    public static PlayerControl The
    {
        get
        {
            return players[0];
        }
    }
    /// <summary>
    /// Empties both static lists, which persist across scenes because they are static.
    /// </summary>
    public static void clearPlayers()
    {
        players.Clear();
        playersWithSeparate.Clear();
    }
    /// <summary>
    /// Slot in the static players list; Awake pads the list up to this index.
    /// </summary>
    public int PlayerIndex = 1;
    public static void doForAllPlayers(System.Action<PlayerControl> action)
    {
        for (int i = 0; i < playersWithSeparate.Count; i++)
        {
            action(playersWithSeparate[i]);
        }
    }

    /// <summary>
    /// Returns null for an empty list; on equal distances the earlier entry is kept because of the
    /// strict comparison.
    /// </summary>
    public static PlayerControl getNearestPlayerControl(Vector2 position)
    {
        PlayerControl ret=null;
        float NearestDis = float.PositiveInfinity;
        for (int i = 0; i < playersWithSeparate.Count; i++)
        {
            PlayerControl playerControl = playersWithSeparate[i];
            float dis = Vector2.Distance(playerControl.transform.position, position);
            if (dis < NearestDis)
            {
                ret = playerControl;
                NearestDis = dis;
            }
        }
        return ret;
    }

}
