using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LanguagePanel : MonoBehaviour
{
  public Selectable lastSelect;

  // Start is called before the first frame update
  void Start()
  {
    
  }

  // Update is called once per frame
  void Update()
  {
    // Restores focus when nothing is selected, for example after a mouse click, so keys or a pad
    // still work.
    if (EventSystem.current.currentSelectedGameObject == null && lastSelect && !lastSelect.IsDestroyed())
    {
      lastSelect.Select();
    }
    else if (!EventSystem.current.currentSelectedGameObject.IsDestroyed())
    {
      // Remembers the current selection so it can be restored later.
      lastSelect = EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>();
    }
  }
}
