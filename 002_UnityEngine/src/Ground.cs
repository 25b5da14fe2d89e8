/*
 * Makes a one-way platform: every player passes through this ground unless the trigger checks show
 * they are landing from above, in which case the solid collider is switched on for them and the
 * player's OnTheGround points here. Each instance sits in the static grounds list from Awake until
 * OnDestroy. OnEnable starts with collisions ignored for all players, and OnTriggerStay2D
 * re-decides each frame. Down and DownOnce handle dropping through: collision is switched off and,
 * for 0.1 s, the IgnoreUp entry makes OnTriggerStay2D skip that player so it cannot land again at
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ground : MonoBehaviour
{
  public static List<Ground> grounds = new List<Ground>();

  [Header("地板的碰撞體")]
  public Collider2D aCollider2D;


  private const float LandingTolerance = 0.01f;
  GameObject Bottom;
  //-------------------------------------------------



  private void Awake()
  {
    grounds.Add(this);
  }
  private void Start()
  {
    // Bottom is this ground's own object, and its y position is the landing height used in
    // OnTriggerStay2D.
    Bottom = this.gameObject;

    // collider2D2 ends up as the last Collider2D on this object that is not aCollider2D, and
    // overTheGroundLine accepts it as a hit on this ground.
    foreach (var item in GetComponents<Collider2D>())
    {
      if (item != aCollider2D)
      {
        collider2D2 = item;
      }
    }
  }
  private void OnEnable()
  {
    PlayerControl.doForAllPlayers(p =>
    {
      // Starts every player in pass-through mode, so contact only turns solid after
      // OnTriggerStay2D's landing branch.
      Physics2D.IgnoreCollision(aCollider2D, p.MainCollider, true);
    });
  }
  private void OnDestroy()
  {
    grounds.Remove(this);
  }

  private void Update()
  {
  }


  internal void Down(PlayerControl aPlayerControl)
  {
    print("out-Down");
    Physics2D.IgnoreCollision(this.aCollider2D, aPlayerControl.MainCollider, true);
    StartCoroutine(DownOnce(aPlayerControl));
  }
  public List<PlayerControl> IgnoreUp = new List<PlayerControl>();

  /// <summary>
  /// A player already in IgnoreUp is left alone, so repeated Down calls during the 0.1 s window do
  /// not stack timers.
  /// </summary>
  private IEnumerator DownOnce(PlayerControl aPlayerControl)
  {
    if (!IgnoreUp.Contains(aPlayerControl))
    {
      aPlayerControl.OnTheGround = null;
      IgnoreUp.Add(aPlayerControl);
      yield return new WaitForSeconds(0.1f);
      IgnoreUp.Remove(aPlayerControl);
    }
  }

  private void OnCollisionEnter2D(Collision2D Other)
  {
    PlayerControl aPlayerControl = Other.gameObject.GetComponent<PlayerControl>();
    if (aPlayerControl)
    {
    }
  }

  bool overTheGroundLine(PlayerControl playerControl)
  {
    Vector2 currentPosition = playerControl.transform.position;
    Vector2 previousPosition = playerControl.PreviousPosition;
    int mask = LayerMask.GetMask("penetrate-air-ground", "penetrate-ground");

    // The line runs from the current position back to the previous one, so a hit means the player
    // crossed one of this ground's colliders since the last recorded position.
    RaycastHit2D hit = Physics2D.Linecast(currentPosition, previousPosition, mask);
    if (hit.collider == collider2D2 || hit.collider == aCollider2D)
    {
      return true;
    }
    else
    {
      return false;
    }
  }
  private void OnCollisionExit2D(Collision2D Other)
  {
  }
  private void OnTriggerEnter2D(Collider2D Other)
  {
    PlayerControl aPlayerControl = Other.gameObject.GetComponent<PlayerControl>();
    if (!aPlayerControl)
    {
      // Non-player objects touching the trigger stop colliding with the solid collider.
      Physics2D.IgnoreCollision(this.aCollider2D, Other, true);
    }
  }
  private void OnTriggerExit2D(Collider2D Other)
  {
    PlayerControl aPlayerControl = Other.gameObject.GetComponent<PlayerControl>();
    if (aPlayerControl)
    {
      Physics2D.IgnoreCollision(this.aCollider2D, Other, true);
      aPlayerControl.OnTheGround = null;
    }
  }


  public bool noUsing;
  public Collider2D collider2D2;

  /// <summary>
  /// The branch order matters: the IgnoreUp check comes first, so a player who is dropping through
  /// is never caught by the landing branch below.
  /// </summary>
  private void OnTriggerStay2D(Collider2D Other)
  {
    PlayerControl aPlayerControl = Other.gameObject.GetComponent<PlayerControl>();

    if (aPlayerControl)
    {
      if (IgnoreUp.Contains(aPlayerControl))
      {
        return;
      }
      else if (noUsing)
      {
        aPlayerControl.OnTheGround = null;
        Down(aPlayerControl);
        return;
      }
      else if (aPlayerControl.aState == PlayerControl.State.Climb)
      {
        aPlayerControl.OnTheGround = null;
        Physics2D.IgnoreCollision(aCollider2D, Other, true);
        return;
      }
      else if (!aPlayerControl.IsMiddleGround && aPlayerControl.OnTheGround == this)
      {
        // A player standing on this ground who is no longer IsMiddleGround is sent through it.
        aPlayerControl.OnTheGround = null;
        Down(aPlayerControl);
        return;
      }
      else if (overTheGroundLine(aPlayerControl) || 
          aPlayerControl.PreviousPosition.y >= Bottom.transform.position.y - LandingTolerance)
      {
        // Landing also passes when the previous y is at most 0.01 below Bottom. With Bottom at
        // 2.0, a previous y of 1.995 qualifies. Snapping only happens while falling or still and
        // IsMiddleGround.
        if (aPlayerControl.GetPlayerRigidbody2D.velocity.y <= 0 && aPlayerControl.IsMiddleGround)
        {
          tre.Set(aPlayerControl.transform);
          tre.yPos = Bottom.transform.position.y;
          aPlayerControl.IfLowerZeroThenZeroRigidbodyY();
        }
        aPlayerControl.OnTheGround = this;
        Physics2D.IgnoreCollision(this.aCollider2D, Other, false);
        return;
      }
      else
      {
        // Coming from below without crossing the line, the player passes through.
        Physics2D.IgnoreCollision(this.aCollider2D, Other, true);
        return;
      }
    }

  }
}
