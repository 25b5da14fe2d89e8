/*
 * Moves a companion along x beside the player. Each FixedUpdate first resyncs with the player's
 * SmallScene, then acts by mode. In follow, Lucy walks toward the player at the player's speed
 * while farther than nearDistance. In target, she walks until exactly at Target's x and then
 * invokes onMoveToTargetOnce. In stop, she only clears moving. Facing is set by flipping the sign
 * of the stored x scale.
 */
using System;
using UnityEngine;

public class Lucy : MonoBehaviour
{
  public static Lucy active;

  public Player player;
  public float nearDistance = 1;

  private float originXScale;

  public Animator animator;

  private SmallScene inSmallScene;

  public ClampInSmallScene clampInSmallScene;

  public enum Mode
  {
    follow, target, stop
  }
  public Mode mode;
  public GameObject Target;
  public bool moving;
  public Action onMoveToTargetOnce;

  private void Awake()
  {
    active = this;
  }
  // Start is called before the first frame update
  void Start()
  {
    // The starting x scale is kept so that flipping uses its magnitude instead of an already
    // flipped value.
    originXScale = this.transform.localScale.x;

    inSmallScene = player.inSmallScene;
  }

  void FixedUpdate()
  {
    if (this.player.inSmallScene != inSmallScene)
    {
      inSmallScene = this.player.inSmallScene;

      clampInSmallScene.inSmallScene = inSmallScene;

      // On a scene change Lucy jumps to the player instead of walking across scene bounds.
      transform.position = player.transform.position;
    }


    switch (mode)
    {
      case Mode.follow:
        if (MathUtil.Distance(this.player.transform.position.x, this.transform.position.x) > nearDistance)
        {
          moving = true;
          animator.Play("LUCY-WALK");
          tre.Set(this.transform);

          // MoveTowards never overshoots. With speed 2 and a delta of 0.02, each step is at most
          // 0.04, and the last step lands exactly on the player's x.
          tre.xPos = Mathf.MoveTowards(tre.xPos, player.transform.position.x, player.speed * GameTimer.DeltaTime);
          if (player.transform.position.x > this.transform.position.x)
          {
            tre.xLocalScale = originXScale;
          }
          else if (player.transform.position.x < this.transform.position.x)
          {
            tre.xLocalScale = -originXScale;
          }
        }
        else
        {
          moving = false;
          animator.Play("LUCY-STAND");
        }
        break;

      case Mode.target:
        // Exact arrival is needed here, and MoveTowards makes it reachable.
        if (MathUtil.Distance(Target.transform.position.x, this.transform.position.x) > 0)
        {
          moving = true;
          animator.Play("LUCY-WALK");
          tre.Set(this.transform);

          tre.xPos = Mathf.MoveTowards(tre.xPos, Target.transform.position.x, player.speed * GameTimer.DeltaTime);
          if (Target.transform.position.x > this.transform.position.x)
          {
            tre.xLocalScale = originXScale;
          }
          else if (Target.transform.position.x < this.transform.position.x)
          {
            tre.xLocalScale = -originXScale;
          }
        }
        else
        {
          // This runs on every FixedUpdate while Lucy stays at the target, for as long as the
          // callback stays assigned.
          if (onMoveToTargetOnce != null) onMoveToTargetOnce();
          moving = false;
          animator.Play("LUCY-STAND");
        }
        break;

      case Mode.stop:
        moving = false;
        break;
    }


  }
  public void faceTo(float x)
  {
    tre.Set(this.transform);
    // A value of 1 keeps the starting facing and -1 mirrors it.
    tre.xLocalScale = originXScale * x;
  }
}
