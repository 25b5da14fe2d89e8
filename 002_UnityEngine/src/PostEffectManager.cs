/*
 * Puts the most recently started instance in the static active and caches its Animator.
 */
using UnityEngine;

public class PostEffectManager : MonoBehaviour
{
    public bool testPhone;
    public static PostEffectManager active { get; protected set; }
    Animator animator;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
        active = this;
    }

    public void maybeShowColorEffect()
    {
    }
}
