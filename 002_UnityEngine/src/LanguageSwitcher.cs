using UnityEngine;
using UnityEngine.UI;

public class LanguageSwitcher : MonoBehaviour
{
  public Image[] languagez;
  public int index;

  // Start is called before the first frame update
  void Start()
  {
    
  }

  // Update is called once per frame
  void Update()
  {
    
  }

  public void alpha(float a)
  {
    foreach (var item in languagez)
    {
      Color color = item.color;
      color.a = a;
      item.color = color;
    }
  }

  public void next()
  {
    // Wraps around: with 3 images, index 2 goes to 0.
    index++;

    if (index >= languagez.Length)
    {
      index = 0;
    }

    // Exactly one language image stays active.
    foreach (var item in languagez)
    {
      item.gameObject.SetActive(false);
    }

    languagez[index].gameObject.SetActive(true);
  }
}
