/*
 * Clickable grid cell whose type picks its color: 0 white, 1 black, 2 red for start, 3 blue for
 * end. isPath reads the yellow color, so setColorByIndex removes a path mark.
 */
using UnityEngine;

public class MapBlock : MonoBehaviour
{
  public SpriteRenderer spriteRenderer;
  private int type;

  private static readonly Color[] colors = { Color.white, Color.black, Color.red, Color.blue };
  static readonly Color path = Color.yellow;

  public bool isStart
  {
    get
    {
      return type == 2;
    }
  }
  public bool isEnd
  {
    get
    {
      return type == 3;
    }
  }

  private void OnMouseDown()
  {
    type++;
    // Keeps the type within 0 to 3 through MathUtil.Ring.
    type = MathUtil.Ring(type, 0, 3);
    this.setColorByIndex();
  }

  private void setColorByIndex()
  {
    spriteRenderer.color = colors[type];
  }

  /// <summary>
  /// Only sets the type; the color changes on Start or on the next click.
  /// </summary>
  public void setNormalTypeByIndex(int i)
  {
    this.type = i;
    this.type = MathUtil.Ring(this.type, 0, 3);
  }
  public void setSpecialPathType()
  {
    spriteRenderer.color = path;
  }
  public bool isPath
  {
    get
    {
      return spriteRenderer.color == path;
    }
  }

  // Start is called before the first frame update
  void Start()
  {
    setColorByIndex();
  }

  // Update is called once per frame
  void Update()
  {
    
  }
}
