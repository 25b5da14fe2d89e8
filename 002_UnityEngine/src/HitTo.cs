using UnityEngine;

public class HitTo : MonoBehaviour
{
  public TextAsset Talk;

  protected AVGSystem aAVGSystem;

  private void OnCollisionEnter2D(Collision2D C)
  {
    // A collider anywhere under a Player starts the talk in the shared big dialogue panel.
    if (C.collider.GetComponentInParent<Player>())
    {
      aAVGSystem = ManyAvgManager.active.GetBigAvg;
      aAVGSystem.callObject = this.gameObject;
      aAVGSystem.StartStoryWithPlayers(Talk);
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
