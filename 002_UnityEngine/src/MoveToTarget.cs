/*
 * Each frame moves the transform toward Target at Speed per GameTimer.DeltaTime; with SetSelf,
 * Start aims Target at the current position so the object stays put until a Target is assigned.
 * MoveTowards lands exactly on Target, so IsArrived's exact comparison can become true.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour
{
    public bool SetSelf = true;
    public Vector2 Target;
    public bool IsArrived
    {
        get
        {
            return Target == (Vector2)transform.position;
        }
    }
    public float Speed = 5;

    public void ToSetSelf()
    {
        Target = (Vector2)transform.position;
    }

    void Start()
    {
        if (SetSelf)
        {
            ToSetSelf();
        }
    }

    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, Target, Speed * GameTimer.DeltaTime);
    }
}
