using UnityEngine;

public class DynamicSpriteMask : MonoBehaviour
{
    public SpriteMask spriteMask;
    public SpriteRenderer spriteRenderer;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Copied every frame so the mask follows the renderer's changing sprite.
        spriteMask.sprite = spriteRenderer.sprite;
    }
}
