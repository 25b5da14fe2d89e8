/*
 * On start, hands the Story text asset's contents to aBGWEffectTextScript1 as its Script.
 */
using UnityEngine;

public class WordImporter : MonoBehaviour
{
    public BGWEffectTextScript1 aBGWEffectTextScript1;
    public TextAsset Story;

    void Start()
    {
        aBGWEffectTextScript1.Script = Story.text;
    }

    void Update()
    {
        
    }
}
