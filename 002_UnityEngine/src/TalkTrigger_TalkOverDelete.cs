using UnityEngine;

public class TalkTrigger_TalkOverDelete : MonoBehaviour
{
    public GameObject aGameObject;

    public TalkTrigger aTalkTrigger;

    // Use this for initialization
    private void Start()
    {
        // Set in Start, so it must run before the player reaches the trigger. After the talk, this
        // clears the end callback and removes aGameObject.
        aTalkTrigger.OnTalkOver = () =>
        {
            aTalkTrigger.ClearAVGEnd();
            Destroy(aGameObject);
        };
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
