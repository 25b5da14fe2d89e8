using UnityEngine;

public class PlayerSensor : MonoBehaviour {
    public GameObject Receiver;
    private void OnTriggerEnter2D(Collider2D collision)
    {

    }
    /// <summary>
    /// Fires on every physics step while a player overlaps, so the receiver gets OnPlayerCome
    /// repeatedly. A receiver without that method is not an error.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.GetComponent<PlayerControl>() && Receiver)
        {
            Receiver.SendMessage("OnPlayerCome", SendMessageOptions.DontRequireReceiver);
        }
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
