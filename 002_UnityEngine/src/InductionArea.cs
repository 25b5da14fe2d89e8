using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks players inside this trigger and reports when their count changes.
/// </summary>
public class InductionArea : MonoBehaviour
{
  public List<PlayerControl> InsidePlayerz;

  public System.Action OnInsidePlayerCountChange;

  /// <summary>
  /// Returns null when the area is empty. On equal distances the earlier entry wins.
  /// </summary>
  public PlayerControl getClosestPlayer(Vector3 position)
  {
    PlayerControl closestPlayer = null;

    float closestDistance = float.PositiveInfinity;

    for (int i = 0; i < InsidePlayerz.Count; i++)
    {
      PlayerControl playerControl = InsidePlayerz[i];

      float nowDistance = Vector3.Distance(position, playerControl.transform.position);

      if (nowDistance < closestDistance)
      {
        closestDistance = nowDistance;
        closestPlayer = playerControl;
      }
    }

    return closestPlayer;
  }
  /// <summary>
  /// size is used as the circle radius but as the full box side, so one value gives a box half the
  /// size of the circle across.
  /// </summary>
  public void SetSize(float size)
  {
    CircleCollider2D circle = GetComponent<CircleCollider2D>();

    if (circle)
    {
      circle.radius = size;
    }

    BoxCollider2D box = GetComponent<BoxCollider2D>();

    if (box)
    {
      box.size = new Vector2(size, size);
    }
  }

  private void OnTriggerEnter2D(Collider2D collision)
  {
    PlayerControl playerControl = collision.GetComponent<PlayerControl>();

    if (playerControl)
    {
      // The same player can be added more than once if it has several trigger colliders.
      InsidePlayerz.Add(playerControl);

      if (OnInsidePlayerCountChange != null)
      {
        OnInsidePlayerCountChange();
      }
    }
  }

  private void OnTriggerExit2D(Collider2D collision)
  {
    PlayerControl playerControl = collision.GetComponent<PlayerControl>();

    if (playerControl)
    {
      // Remove drops only one entry, matching one Add per exit.
      InsidePlayerz.Remove(playerControl);

      if (OnInsidePlayerCountChange != null)
      {
        OnInsidePlayerCountChange();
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
