/*
 * Shows this object only when the GameManager mode matches the chosen mode. With effectChild set,
 * it gives the same active state to every descendant, including inactive ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwitchUponMode : MonoBehaviour {

    [HeaderAttribute("如果符合選取的模式開啟")]
    public GameManager.Mode mode;

    [HeaderAttribute("順便符合就開啟子物件")]
    public bool effectChild = false;

    void Awake() {

    }
        
    IEnumerator Start() {
        //可能會先比物件啟動速度
        yield return null;

        bool isMatch;
        if(mode == GameManager.The.mode) {
            isMatch = true;
        } else {
            isMatch = false;
        }

        gameObject.SetActive(isMatch);

        if (effectChild) {
            foreach (var item in transform.GetComponentsInChildren<Transform>(true)) {
                item.gameObject.SetActive(isMatch);
            }
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
