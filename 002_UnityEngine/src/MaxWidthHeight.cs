/*
 * Also runs in edit mode. It applies scale to rectTransform, shrinking both axes in 0.01 steps
 * until the scaled width fits Screen.width, with a floor of 0.1. It recomputes only on the first
 * update or when the screen size changes.
 */
using UnityEngine;
using UnityEngine.UI;

[UnityEngine.ExecuteInEditMode]
public class MaxWidthHeight : MonoBehaviour
{
  public Vector2 scale = Vector2.zero;
  public RectTransform rectTransform;

  Vector2 oldScreenSize = Vector2.zero;

  Vector2 screenSize
  {
    get
    {
      return new Vector2(Screen.width, Screen.height);
    }
  }

  private Vector2 mScale;
  Vector2 fitScale;
  private bool setup;

  public bool toFit;

  void Start()
  {
    setup = false;
  }
  private void OnEnable()
  {
    setup = false;
    Update();
  }

  void Update()
  {
    toFit = false;

    mScale = scale;

    if (!setup || oldScreenSize != screenSize)
    {
      fitScale = mScale = scale;

      fit();
    }

    rectTransform.localScale = new Vector2(fitScale.x, fitScale.y);


    oldScreenSize = screenSize;
    setup = true;
  }

  private void fit()
  {
    LoopGuard.SafeStart();
    while (rectTransform.sizeDelta.x * mScale.x > Screen.width)
    {
      toFit = true;
      LoopGuard.LoopNotTooLarge();

      // Both axes take y minus 0.01, so the result stays uniform. A width of 1000 at scale 1 on a
      // 900-pixel screen ends near 0.9.
      mScale.x = mScale.y -= 0.01f;

      if (mScale.x < 0.1f)
      {
        mScale.x = mScale.y = 0.1f;
      }

      fitScale = mScale;
    }
  }
}
