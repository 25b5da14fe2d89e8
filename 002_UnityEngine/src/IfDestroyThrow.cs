/*
 * Spawns things in place when this object is destroyed: a new instance of copyGameObject and/or
 * the existing openActiveGameObject switched on, both at position plus throwOffset. Nothing spawns
 * outside the GameWorld state or during application quit.
 */
using UnityEngine;

/// <summary>
/// 如果銷毀就，複製
/// 如果銷毀就展開
/// </summary>
public class IfDestroyThrow : MonoBehaviour
{
  [Header("出現物件的位置位移")]
  public Vector3 throwOffset = Vector3.zero;

  [Header("摧毀時在原地複製出的東西，若不設定就不會複製")]
  public GameObject copyGameObject;
  [Header("摧毀時在原地打開的東西，若不設定就不會打開")]
  public GameObject openActiveGameObject;
  [Header("一開始是否要先把物件關掉")]
  public bool startDesactive;

  bool quit;

  private void OnApplicationQuit()
  {
    quit = true;
  }
  private void OnDestroy()
  {
    if (!GameManager.The || GameManager.The.aState != GameManager.State.GameWorld)
    {
      return;
    }
    // OnApplicationQuit runs before objects are destroyed on shutdown, so this flag stops spawns
    // then.
    if (quit)
    {
      return;
    }
    if (this.copyGameObject != null)
    {
      GameObject copy = UnityEngine.Object.Instantiate(copyGameObject);
      copy.SetActive(true);
      copy.transform.position = this.transform.position + throwOffset;
    }
    if (openActiveGameObject)
    {
      openActiveGameObject.SetActive(true);
      openActiveGameObject.transform.position = this.transform.position + throwOffset;
    }
  }
  /// <summary>
  /// Runs the same spawn logic without destroying this object.
  /// </summary>
  private void OnVirtualDestroy()
  {
    OnDestroy();
  }
  // Start is called before the first frame update
  void Start()
  {
    // Hiding both targets at start makes them show up only through OnDestroy.
    if (startDesactive)
    {
      if (openActiveGameObject)
      {
        openActiveGameObject.SetActive(false);
      }
      if (copyGameObject)
      {
        copyGameObject.SetActive(false);
      }
    }
  }

  // Update is called once per frame
  void Update()
  {
    
  }
}
