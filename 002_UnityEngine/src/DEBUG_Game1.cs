using UnityEngine;

public class DEBUG_Game1 : MonoBehaviour
{
    public SurveyObject_Door2 a9ToA10;
    public GameObject noColorEffctGO;
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void goToGhoul()
    {
        // Runs the door's survey as the active player, as if that player had used it.
        a9ToA10.OnSurvey(Player.active);
    }

    public void noColorEffect()
    {
        // Hides the effect object and does not turn it back on.
        noColorEffctGO.SetActive(false);
    }
}
