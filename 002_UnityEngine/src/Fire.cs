/*
 * When a collider enters this trigger, it starts burning if it carries a FireTarget; other
 * colliders are ignored.
 */
using UnityEngine;

//用途:火焰
//  程式會讓Fire可以讓FireTarget燃燒
//使用方式:
//  讓FireTarget碰到Fire即可
//延遲DelayFire秒後返回消息OnBurn
public class Fire : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D collision)
    {
        FireTarget collisionTarget = collision.GetComponent<FireTarget>();
        if (collisionTarget)
        {
            collisionTarget.Burn();
        }
        return;
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
