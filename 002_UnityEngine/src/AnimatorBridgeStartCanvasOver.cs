using UnityEngine;

public class AnimatorBridgeStartCanvasOver : MonoBehaviour {
    public GameObject Target;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void StartOver()
    {
        // Animation event relay; Target must have a StartOver receiver.
        Target.SendMessage("StartOver");
    }
}
