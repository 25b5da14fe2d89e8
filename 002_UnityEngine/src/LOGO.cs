/*
 * Loads the menu scene in the background with activation held back. It activates the menu once
 * both ready flags are true, or after maxTime seconds regardless.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LOGO : MonoBehaviour
{
  public float maxTime = 15;

  AsyncOperation loadMenu;

  bool readyToGotoMenu1;
  bool readyToGotoMenu2;

  private void Awake()
  {
    readyToGotoMenu1 = false;
    readyToGotoMenu2 = false;

    // readyToGotoMenu2 becomes true in Awake, so only an outside call to setReadyToGotoMenu1True
    // is awaited.
    allowGotoMenu();

    Invoke("maxTimeToGo", maxTime);
  }
  // Start is called before the first frame update
  void Start()
  {
    loadMenu = SceneManager.LoadSceneAsync("menu");
    loadMenu.allowSceneActivation = false;
  }
  void allowGotoMenu()
  {
    readyToGotoMenu2 = true;
    print("第二準備完成");
  }
  public void setReadyToGotoMenu1True()
  {
    readyToGotoMenu1 = true;
    print("第一準備完成");
  }

  // Update is called once per frame
  void Update()
  {
    Cursor.visible = false;

    if (readyToGotoMenu1 && readyToGotoMenu2)
    {
      print("go");
      loadMenu.allowSceneActivation = true;
      // Disabling this component stops Update from repeating the activation each frame.
      this.enabled = false;
    }
  }
  void maxTimeToGo()
  {
    print("超過" + maxTime + "秒，強制到menu");
    loadMenu.allowSceneActivation = true;
  }
}
