using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Door : MonoBehaviour
{
    public GameObject Player;

    public void OpenOver()
    {
        Player.SetActive(true);
    }

    private void Awake()
    {
        // Sets the player's facing to right whenever a door loads.
        GameManager.aPlayerFaceTo = GameManager.PlayerFaceTo.Right;
    }

    private void OnEnable()
    {
    }

    // Start is called before the first frame update
    private IEnumerator Start()
    {
        // Hides the player at the end of the first frame, after it has been drawn once. OpenOver
        // shows it again.
        yield return new WaitForEndOfFrame();
        Player.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
