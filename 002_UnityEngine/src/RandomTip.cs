/*
 * On start, shows Head followed by one entry of Tipz picked by stochastic.Child.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomTip : MonoBehaviour
{
    public Text aText;
    [Multiline]
    public string[] Tipz;
    public string Head = "(TIP)";

    void Start()
    {
        aText.text = Head + stochastic.Child<string>(Tipz);
    }

    void Update()
    {

    }
}
