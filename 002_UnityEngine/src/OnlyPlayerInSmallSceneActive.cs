/*
 * Shows and animates this object's sprite only while Player.active is in the same SmallScene as
 * this object's nearest SmallScene ancestor. If there is no ancestor, it shows only while the
 * player's inSmallScene is also null.
 */
using UnityEngine;

public class OnlyPlayerInSmallSceneActive : MonoBehaviour
{
    [Header("自動抓取SpriteRenderer跟Animator")]
    SpriteRenderer spriteRenderer;
    Animator animator;
    SmallScene inSmallScene;

    public bool controlSpriteRenderer = true;
    public bool controlAnimator = true;
    // Start is called before the first frame update
    void Start()
    {
        updateSmallScnene();
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// The ancestor is looked up only here, so it must be called again after this object is moved
    /// under another SmallScene.
    /// </summary>
    public void updateSmallScnene()
    {
        inSmallScene = GetComponentInParent<SmallScene>();
    }

    // Update is called once per frame
    void Update()
    {
        bool isPlayerInSmallScene = Player.active.inSmallScene == inSmallScene;
        if (spriteRenderer && controlSpriteRenderer)
            spriteRenderer.enabled = isPlayerInSmallScene;

        if (animator && controlAnimator)
            animator.enabled = isPlayerInSmallScene;
    }
}
