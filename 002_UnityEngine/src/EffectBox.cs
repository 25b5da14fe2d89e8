/*
 * One unit of animated text, which can be a character, an image or an empty event carrier, with
 * the style and timing the shower applies to it.
 */
using UnityEngine;

[System.Serializable]
public class EffectBox{

    public string Word;
    public Color aColor=Color.white;
    public FontStyle aFontStyle;
    public Font aFont;
    public Sprite aImage;
    public string FlowScript="";

    public float SetSpeedScale=1;

    public int Size=25;

    public bool Jump;

    public float Wait;
    public bool breakToNext;

    public GameObject gameObject;

    /// <summary>
    /// Copies every field except gameObject, so a clone is not tied to a shown object; Font and
    /// Sprite are shared references.
    /// </summary>
    public EffectBox Clone()
    {
        EffectBox aNewEffectWord=new EffectBox();
        aNewEffectWord.Word=Word;
        aNewEffectWord.aColor=aColor;
        aNewEffectWord.Size=Size;
        aNewEffectWord.aFontStyle=aFontStyle;
        aNewEffectWord.aFont=aFont;
        aNewEffectWord.aImage=aImage;
        aNewEffectWord.SetSpeedScale=SetSpeedScale;
        aNewEffectWord.Jump=Jump;
        aNewEffectWord.FlowScript=FlowScript;
        aNewEffectWord.Wait=Wait;
        aNewEffectWord.breakToNext=breakToNext;

        return aNewEffectWord;
    }

}
