/*
 * Time test. Start schedules MyAnimation two seconds ahead, then sets the time scale to zero,
 * which holds that call back. Update logs every frame.
 */
using UnityEngine;

public class Test2 : MonoBehaviour
{
    public string text;
    public string a2;

    void Start()
    {
        print("<color=red>遊戲物件存在，但Animator元件不存在</color>");
        Invoke("MyAnimation", 2f);
        Time.timeScale = 0f;
    }

    void MyAnimation()
    {
        print("a");
    }

    void Update()
    {
        print("b");
    }
}
