using UnityEngine;

public class IronDoor : MonoBehaviour
{
  public Animator aAnimator;
  public Life aLife;
  public PlayerShaderControl aPlayerShaderControl;
  public bool Down;

  // Start is called before the first frame update
  void Start()
  {
    
  }

  // Update is called once per frame
  void Update()
  {
    // Runs every frame while HP is 0, so Stop and Play("down") repeat each frame.
    if (aLife.HP.V == 0)
    {
      Down = true;
      aPlayerShaderControl.Stop();
      aAnimator.Play("down");
    }
  }
}
