/*
 * Logs the object's name whenever it enters a 2D collision or a 2D trigger.
 */
using UnityEngine;

public class CollisionTrigger : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        print(name + " collision");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        print(name + " trigger");
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
