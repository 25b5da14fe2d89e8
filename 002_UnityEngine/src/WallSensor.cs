/*
 * Sets WallExit to true when a trigger on layer 17 enters and to false when one leaves; the empty
 * collision callbacks and per-frame methods do nothing.
 */
using UnityEngine;

public class WallSensor : MonoBehaviour {
    public const int WallLayer = 17;
    public bool WallExit;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnCollisionEnter2D(Collision2D collision)
    {
    }

    void OnCollisionExit2D(Collision2D collision)
    {
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == WallLayer)
        {
            WallExit = true;
        }        
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == WallLayer)
        {
            WallExit = false;
        }
    }
}
