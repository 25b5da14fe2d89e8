using UnityEngine;

public class MonsterBody : MonoBehaviour
{
    //假如不這樣設定Monster會null，不知原因?
    public Monster monster;

    // Use this for initialization
    private void Start()
    {
        // Only looks up the parent Monster when none is set in the Inspector, so an assigned
        // reference is kept.
        if (!monster)
        {
            monster = GetComponentInParent<Monster>();
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
