/*
 * Damages and knocks back any PlayerControl that touches this collider or trigger. Collision
 * callbacks reuse the trigger handlers, and staying contact repeats the hit only when HurtStay is
 * set.
 */
using UnityEngine;

//用途:碰撞玩家時造成傷害並擊退
//使用方式:
//	*需求:碰撞體
public class Hurt : MonoBehaviour
{
    [Header("傷害值")]
    public float Value = 1;
    [Header("持續傷害")]
    public bool HurtStay;
    [Header("擊退")]
    public Vector2 Repel;
    [Header("擊退基準點")]
    public Transform RepelTransform;

    void OnCollisionEnter2D(Collision2D C)
    {
        OnTriggerEnter2D(C.collider);
    }

    void OnCollisionStay2D(Collision2D C)
    {
        OnTriggerStay2D(C.collider);
    }

    void OnTriggerEnter2D(Collider2D C)
    {
        PlayerControl aPlayerControl = C.GetComponent<PlayerControl>();
        if (aPlayerControl)
        {
            // The knockback is measured from RepelTransform when it is assigned, otherwise from
            // this object's own transform.
            if (RepelTransform)
            {
                aPlayerControl.BeHurtAndRepel(Value, RepelTransform, Repel);
                return;
            }
            aPlayerControl.BeHurtAndRepel(Value, transform, Repel);
        }
    }

    void OnTriggerStay2D(Collider2D C)
    {
        if (HurtStay)
        {
            OnTriggerEnter2D(C);
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
