using UnityEngine;

public class AnimatorBridgeElevatorDoor : MonoBehaviour {
    public GameObject Handle;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OpenOver()
    {
        // Animation event relay; Handle must have an OpenOver receiver.
        Handle.SendMessage("OpenOver");
    }
}
