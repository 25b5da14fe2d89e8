/*
 * Holds three AVGSystem dialogue boxes: big for shared scenes, plus down for player 0 and up for
 * player 1. pauseAll and tryContinueAll switch all three components and their timers together.
 */
using UnityEngine;

/// <summary>
/// 管理關卡內的對話系統
/// </summary>
public class ManyAvgManager : MonoBehaviour
{
  public static ManyAvgManager active;

  public AVGSystem GetBigAvg
  {
    get
    {
      return big;
    }
  }
  [SerializeField]
  AVGSystem big;
  [SerializeField]
  AVGSystem up;
  [SerializeField]
  AVGSystem down;

  internal void pauseAll()
  {
    up.enabled = big.enabled = down.enabled = false;
    big.timer.Playing = down.timer.Playing = up.timer.Playing = false;
  }
  internal void tryContinueAll()
  {
    up.enabled = big.enabled = down.enabled = true;
    big.timer.Playing = down.timer.Playing = up.timer.Playing = true;
  }

  public AVGSystem GetAVG(int playerIndex)
  {
    switch (playerIndex)
    {
      case 0:
        return down;
      case 1:
        return up;
      default:
        // Only indices 0 and 1 are valid, and any other index throws.
        throw new System.Exception("目前不支援玩家3以上的玩家");
    }
  }

  private void Awake()
  {
    active = this;
  }
  // Start is called before the first frame update
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }


  public bool isSomethingAvgOpen
  {
    get
    {
      // True while any of the three dialogue objects is active in the hierarchy.
      return GetBigAvg.gameObject.activeInHierarchy ||
             GetAVG(0).gameObject.activeInHierarchy ||
             GetAVG(1).gameObject.activeInHierarchy;
    }
  }
}
