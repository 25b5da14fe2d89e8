/*
 * Shows this sprite only while SceneHelper reports the player in the same SmallScene. Start fills
 * any unset references from the parent SmallScene and from this object.
 */
using UnityEngine;

public class EfficacyUpper : MonoBehaviour
{
    [HeaderAttribute("場景，未設定會自動尋找上層物件")]
    public SmallScene In;
    [HeaderAttribute("修出圖片的組件，未設定的話會使用本物件的圖片組件")]
    public SpriteRenderer spriteRenderer;
    // Start is called before the first frame update
    private void Start()
    {
        if (!In)
        {
            In = GetComponentInParent<SmallScene>();
            print("In = GetComponentInParent<SmallScene>();");
        }
        if (!spriteRenderer)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Checked every frame, so the sprite follows the player's moves between scenes.
        if (SceneHelper.isPlayerInSameScene(In))
        {
            spriteRenderer.enabled = true;
        }
        else
        {
            spriteRenderer.enabled = false;
        }
    }
}
