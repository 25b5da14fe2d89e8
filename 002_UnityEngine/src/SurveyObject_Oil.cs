/*
 * Pickup. Surveying unregisters the oil from the player, marks the player as carrying it and
 * stores it in the player's Oil field. It then hides the object and parents it at the player's
 * origin.
 */
using UnityEngine;

public class SurveyObject_Oil : MonoBehaviour
{
    private void OnSurvey(PlayerControl aPlayerControl)
    {
        aPlayerControl.ExitSurvey(GetComponent<SurveyObject>());
        aPlayerControl.SetCarryOil();
        aPlayerControl.Oil = this;
        gameObject.SetActive(false);
        gameObject.transform.SetParent(aPlayerControl.transform);
        transform.localPosition = Vector3.zero;
    }

    void Start()
    {
        GetComponent<SurveyObject>().ShowEBoxText = "TAKE";
    }

    // Update is called once per frame
    void Update()
    {
    }
}
