using UnityEngine;

public class LongText : MonoBehaviour
{
  public GameObject Content;
  public float MoveContent = 100;

  private void OnEnable()
  {
    // Resets the scroll to the top left each time it is shown.
    tre.Set(this.Content.transform);

    tre.yLocalPos = 0;

    tre.xLocalPos = 0;
  }
  // Start is called before the first frame update
  void Start()
  {
    
  }

  // Update is called once per frame
  void Update()
  {
    if (Input.GetKey(KeyCode.W))
    {
      // Uses unscaled time, so scrolling still works while the game is paused.
      this.Content.transform.Translate(0, -MoveContent * Time.unscaledDeltaTime, 0);
    }
    else if (Input.GetKey(KeyCode.S))
    {
      this.Content.transform.Translate(0, MoveContent * Time.unscaledDeltaTime, 0);
    }
  }
}
