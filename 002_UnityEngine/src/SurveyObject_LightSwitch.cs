/*
 * Light switch. Each survey plays the switch sound, toggles every non-null object in Lightz, tells
 * any ForeverGameObject on it about the new state, and counts the use. The first use activates
 * OnceOddNumberGameObject and the second activates OnceDoubleNumberGameObject, if they are set.
 * Start must create the sound before the first survey.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurveyObject_LightSwitch : MonoBehaviour
{
    [Header("切換開關物件")]
    public List< GameObject > Lightz;
    [Header("音效")]
    public FixSoundPair switchSound;
    [Header("故事腳本第一次事件遊戲物件")]
    public GameObject OnceOddNumberGameObject;
    [Header("故事腳本第二次事件遊戲物件")]
    public GameObject OnceDoubleNumberGameObject;
    [Header("開和關的總共次數")]
    public int Times;

    public void OnSurvey()
     {
        switchSound.aSound.play();
        Times++;
        for (int i = 0; i < Lightz.Count; i++)
        {
            GameObject lightObject = Lightz[i];
            if (lightObject)
            {
                lightObject.SetActive(!lightObject.activeSelf);
                ForeverGameObject forever = lightObject.GetComponent<ForeverGameObject>();
                // The ForeverGameObject hook runs after SetActive, so activeSelf already shows the
                // new state.
                if (forever)
                {
                    if (lightObject.activeSelf)
                    {
                        forever.OnBGWEnable();
                    }
                    else
                        forever.OnBGWDisable();
                }
            }
        }
        // These are exact matches on Times, so Times 3 activates nothing even though it is odd.
        if ( OnceOddNumberGameObject && Times == 1 )
        {
            print("OnceOddNumberStory");
            OnceOddNumberGameObject.SetActive(true);

        }
        if (OnceDoubleNumberGameObject && Times == 2)
        {
            print("OnceDoubleNumberStory");
            OnceDoubleNumberGameObject.SetActive(true);
        }

    }

    void Start()
    {
        GetComponent<SurveyObject>().ShowEBoxText = "USE";
        switchSound.create(transform);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
