using System;
using UnityEngine;

public class HandAttack : MonoBehaviour
{

  public Animator animator;

  public Action OnStop;

  public SceneObject_Steam steam;
  public ASound attackSound;

  /// <summary>
  /// Touching a Big steam object triggers OnStop and plays the hand-attack4 animation.
  /// </summary>
  private void OnTriggerStay2D(Collider2D C)
  {
    // Overwritten on every contact, so it holds the last collider touched, or null.
    steam = C.GetComponent<SceneObject_Steam>();

    if (steam && steam.state == SceneObject_Steam.State.Big)
    {
      if (OnStop != null)  OnStop();
      animator.Play("hand-attack4");
    }
  }
  public void attack()
  {
    animator.Play("hand-attack1");
    attackSound.play();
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
