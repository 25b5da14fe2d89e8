using UnityEngine;
using UnityEngine.UI;

public class ItemBox : MonoBehaviour
{
  public string ID="";

  public Image aImage;

  public Image ChooseBox;

  public bool SelectIs;

  // Start is called before the first frame update
  void Start()
  {
    
  }

  // Update is called once per frame
  void Update()
  {
    // CheckSetActive is called each frame to keep the highlight in line with SelectIs.
    if(SelectIs)
      GameObjectController.CheckSetActive(this.ChooseBox.gameObject, true);
    else
      GameObjectController.CheckSetActive(this.ChooseBox.gameObject, false);
  }
}
