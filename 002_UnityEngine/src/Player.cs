using System;
using System.Collections.Generic;
using bgw;
using UnityEngine;

/// <summary>
/// The player of the mobile episode. Walks left and right by aPlayerControlInput while
/// controllable, walks by itself to moveTargetX when told to, and surveys the SurveyObject it
/// stands at.
/// </summary>
public class Player : MonoBehaviour
{
    public enum State
    {
        normal,
        pant
    }

    const string standAnimation = "PLAYER-STAND", walkAnimation = "PLAYER-WALK";
    const string pantStandAnimation = "PLAYER-PANT-STAND", pantWalkAnimation = "PLAYER-PANT-WALK";

    public static Player active;

    /// <summary>
    /// ControllerSetter replaces it with the on-screen joystick's input.
    /// </summary>
    public PlayerControlInput aPlayerControlInput = new PlayerControlInput();
    public new Rigidbody2D rigidbody2D;
    public Animator animator;
    public AudioSource walkSound;
    public CameraAgent cameraAgent;
    public ClampInSmallScene clampInSmallScene;

    public float speed = 5;
    public bool controllable = true;
    /// <summary>
    /// Chooses the animations: pant plays the tired stand and walk.
    /// </summary>
    public State state = State.normal;
    /// <summary>
    /// Names of the items held; a locked door may need one of them.
    /// </summary>
    public List<string> hasItemz = new List<string>();
    /// <summary>
    /// Taken from the parents at Awake when not set; doors change it.
    /// </summary>
    public SmallScene inSmallScene;
    /// <summary>
    /// Set when a story starts. In the first frame the player is controllable again, the survey
    /// press (the one that ended the story) is ignored and the flag is cleared.
    /// </summary>
    public bool triggedAVG;
    /// <summary>
    /// The scale at Awake. An x scale of originLocalScale.x faces right, -originLocalScale.x left.
    /// </summary>
    public Vector3 originLocalScale;
    /// <summary>
    /// Called once when the walk to moveTargetX arrives, and then cleared.
    /// </summary>
    public Action onMoveToTargeted;

    float targetX;
    bool movingToTarget;
    string playingAnimation;
    readonly List<SurveyObject> surveyObjectz = new List<SurveyObject>();

    /// <summary>
    /// Setting it makes the player walk to this x, whether controllable or not.
    /// </summary>
    public float moveTargetX
    {
        get { return targetX; }
        set
        {
            targetX = value;
            movingToTarget = true;
        }
    }

    void Awake()
    {
        active = this;
        originLocalScale = transform.localScale;
        if (!rigidbody2D) rigidbody2D = GetComponent<Rigidbody2D>();
        if (!clampInSmallScene) clampInSmallScene = GetComponent<ClampInSmallScene>();
        if (!inSmallScene) inSmallScene = GetComponentInParent<SmallScene>();
    }

    void Update()
    {
        aPlayerControlInput.Update();
        if (!controllable) return;
        if (triggedAVG)
        {
            triggedAVG = false;
            return;
        }
        if (Input.GetButtonDown(aPlayerControlInput.Survey))
        {
            survey();
        }
    }

    void FixedUpdate()
    {
        float direction = 0;
        if (movingToTarget)
        {
            float x = rigidbody2D.position.x;
            if (Mathf.Abs(targetX - x) <= speed * Time.deltaTime)
            {
                rigidbody2D.position = new Vector2(targetX, rigidbody2D.position.y);
                walk(0);
                arrive();
                return;
            }
            direction = Mathf.Sign(targetX - x);
        }
        else if (controllable)
        {
            if (aPlayerControlInput.IsLeftMove) direction -= 1;
            if (aPlayerControlInput.IsRightMove) direction += 1;
        }
        walk(direction);
    }

    void OnDisable()
    {
        // Disabled by a story command: it must not keep sliding or sounding meanwhile.
        if (rigidbody2D) walk(0);
    }

    /// <summary>
    /// Sends OnSurvey(this) to the surveyable object the player stands at, the one with the
    /// highest Priority. Does nothing while not controllable. The survey button calls it; so
    /// does the on-screen A button (ControllerSetter).
    /// </summary>
    public void survey()
    {
        if (!controllable) return;
        SurveyObject target = null;
        surveyObjectz.RemoveAll(s => !s);
        foreach (SurveyObject s in surveyObjectz)
        {
            if (s.CanSurvey && s.gameObject.activeInHierarchy && (!target || s.Priority > target.Priority))
            {
                target = s;
            }
        }
        if (target)
        {
            target.SendMessage("OnSurvey", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void enterSuevey(SurveyObject surveyObject)
    {
        if (!surveyObjectz.Contains(surveyObject)) surveyObjectz.Add(surveyObject);
    }

    public void exitSurvey(SurveyObject surveyObject)
    {
        surveyObjectz.Remove(surveyObject);
    }

    void arrive()
    {
        movingToTarget = false;
        Action onArrived = onMoveToTargeted;
        // Cleared first, so the callback may start another walk.
        onMoveToTargeted = null;
        if (onArrived != null) onArrived();
    }

    /// <summary>
    /// direction -1 left, 1 right, 0 stand: velocity, facing, animation and walk sound.
    /// </summary>
    void walk(float direction)
    {
        rigidbody2D.velocity = new Vector2(direction * speed, rigidbody2D.velocity.y);
        bool walking = direction != 0;
        if (walking)
        {
            transform.localScale = new Vector3(direction > 0 ? originLocalScale.x : -originLocalScale.x, originLocalScale.y, originLocalScale.z);
        }

        if (walkSound)
        {
            if (walking && !walkSound.isPlaying) walkSound.Play();
            else if (!walking && walkSound.isPlaying) walkSound.Stop();
        }

        string animation;
        if (state == State.pant) animation = walking ? pantWalkAnimation : pantStandAnimation;
        else animation = walking ? walkAnimation : standAnimation;
        // Played only on a change, so a running animation is not restarted every step.
        if (animator && animation != playingAnimation)
        {
            playingAnimation = animation;
            animator.Play(animation);
        }
    }
}
