using UnityEngine;

public class ElevatorLED : MonoBehaviour
{
    public float Speed = 1;
    public float TargetFloor = 15;
    public Animator aAnimator;
    public System.Action ArriveTargetDoing;

    public void GetFloor(int floor)
    {
        // Compares an int floor with a float target, so a fractional TargetFloor never matches.
        // Stopping the animator freezes the display.
        if (floor == TargetFloor)
        {
            aAnimator.enabled = false;
            if (ArriveTargetDoing != null)
                ArriveTargetDoing();
        }
    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Applied every frame so that changes to Speed take effect at once.
        aAnimator.speed = Speed;
    }
}
