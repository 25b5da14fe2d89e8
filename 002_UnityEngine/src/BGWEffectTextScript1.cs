/*
 * Turns the Script string into the list of EffectBox units that an EffectTextShower reveals. Start
 * scans the script one character at a time. Plain characters become boxes, and text between
 * full-width brackets is read as a tag that either changes the working template aEffectWord or
 * emits a box of its own. Every box is a clone of the template at the moment it is emitted, so a
 * tag affects only the characters after it. OriginEffectWord holds a copy taken before the scan,
 * and the reset tags restore fields from it. Once the list is built, the shower is initialized to
 * lay out and time the units.
 */
using UnityEngine;
using System.Linq;
using System;

public class BGWEffectTextScript1 : BGWBase {

    public EffectTextShower aEffectTextShower;
    public EffectBox aEffectWord;

    public EffectBox OriginEffectWord;


    [Multiline]
    public string Script;
    /// <summary>
    /// Every character in this string is dropped from the script; the default drops carriage
    /// returns, so CRLF text gives one line break per line.
    /// </summary>
    public string IgnoreChar="\r";
    /// <summary>
    /// While true, plain characters produce no boxes, but tags are still read and their events are
    /// still emitted.
    /// </summary>
    bool Hide=false;
    /// <summary>
    /// Called when the scan produced no boxes at all, before the shower is initialized.
    /// </summary>
    public Action OnNoWordShow;

    // Use this for initialization
    public void Start () {

        // Snapshot taken before any tag runs; the reset tags copy single fields back from it.
        OriginEffectWord=aEffectWord.Clone();
        // Empties the shower's list, pool and timers so boxes from an earlier run are not kept.
        aEffectTextShower.Clear();

         for(int i=0;i<Script.Length;i++)
        {
            char a=Script[i];

            if(IgnoreChar.Contains(a.ToString()))
            {
                continue;
            }

            // Tags use the full-width brackets ［ and ］, so ASCII square brackets in the script are
            // shown as text.
            if(a=='［')
            {
                string tagText=exString.SubStringBetween(Script,i+1,Script.IndexOf('］',i+1));
                // Moves past the tag: for "［b］x" with tagText "b", i goes from 0 to 2 here and the
                // loop's i++ puts it at 3, on the x.
                i+=tagText.Length+1;

                switch(tagText)
                {
                    
                    case "b":
                    // Bold is added to an existing italic rather than replacing it; the i tag
                    // mirrors this.
                    if(aEffectWord.aFontStyle==FontStyle.Italic || aEffectWord.aFontStyle==FontStyle.BoldAndItalic)
                    {
                         aEffectWord.aFontStyle=FontStyle.BoldAndItalic;
                    }else{
                         aEffectWord.aFontStyle=FontStyle.Bold;
                    }
                       
                    break;

                    case "i":
                        if(aEffectWord.aFontStyle==FontStyle.Bold || aEffectWord.aFontStyle==FontStyle.BoldAndItalic)
                        {
                            aEffectWord.aFontStyle=FontStyle.BoldAndItalic;
                        }else{
                            aEffectWord.aFontStyle=FontStyle.Italic;
                        }
                    break;

                    case "reset-style":
                        aEffectWord.aFontStyle=OriginEffectWord.aFontStyle;
                    break;

                    case "red":
                         aEffectWord.aColor=Color.red;
                    break;

                    case "yellow":
                         aEffectWord.aColor=Color.yellow;
                    break;

                    case "blue":
                         aEffectWord.aColor=Color.blue;
                    break;

                    case "green":
                         aEffectWord.aColor=Color.green;
                    break;

                    case "white":
                         aEffectWord.aColor=Color.white;
                    break;

                    case "black":
                         aEffectWord.aColor=Color.black;
                    break;

                    case "reset-color":
                         aEffectWord.aColor=OriginEffectWord.aColor;
                    break;

                    case "reset-size":
                         aEffectWord.Size=OriginEffectWord.Size;
                    break;

                    case "reset-font":
                         aEffectWord.aFont=OriginEffectWord.aFont;
                    break;

                    case "reset-speed":
                         aEffectWord.SetSpeedScale=OriginEffectWord.SetSpeedScale;
                    break;

                    case "reset-secret":
                        Hide=false;

                    break;

                    case "jump":
                        aEffectWord.Jump=true;
                    break;

                    case "reset-jump":
                        aEffectWord.Jump=false;
                    break;

                    // Tags with an argument are matched by prefix in this order, and the first
                    // prefix the tag starts with wins; a tag that matches nothing does nothing.
                    default :

                        if(tagText.IndexOf("size-")==0)
                        {
                              // The value must be a whole number; int.Parse throws on anything
                              // else, such as "size-1.5".
                              int size=int.Parse(tagText.Substring("size-".Length));
                              aEffectWord.Size=size;
                        }else if(tagText.IndexOf("color-")==0)
                        {
                            string colorCode=tagText.Substring("color-".Length);
                            
                            Color c=Color.clear;
                            bool success=ColorUtility.TryParseHtmlString(colorCode,out c);

                            // An unparsable color keeps the current color, and continue moves on
                            // to the next script character.
                            if(!success)
                                continue;

                            aEffectWord.aColor=c;

                        }else if(tagText.IndexOf("font-")==0)
                        {
                            string fontName=tagText.Substring("font-".Length);
                            aEffectWord.aFont=ResourceLoader.GetData<Font>(fontName);
                        }else if(tagText.IndexOf("speed-")==0)
                        {
                            // Read with a dot as the decimal mark whatever the device's culture.
                            float speed=float.Parse(tagText.Substring("speed-".Length),System.Globalization.CultureInfo.InvariantCulture);

                            print(speed);

                            aEffectWord.SetSpeedScale=speed;
                        }else if(tagText.IndexOf("secret-not-")==0)
                        {
                            // secret-not- must be tested before secret-, since it also starts with
                            // secret-. Here the text is hidden when the flag exists and is true.
                            string switchKey=tagText.Substring("secret-not-".Length);
                            print("not "+switchKey);
                            if(DataCenter.GlobalDataBoolTable.ContainsKey(switchKey) 
                            && DataCenter.GlobalDataBoolTable[switchKey])
                            {
                                Hide=true;
                            }else{
                                Hide=false;
                            }
                        }
                        else if(tagText.IndexOf("secret-")==0)
                        {
                            // Text is shown only when the flag exists and is true; a missing key
                            // counts as false and hides it.
                            string switchKey=tagText.Substring("secret-".Length);
                            print(switchKey);
                            if(DataCenter.GlobalDataBoolTable.ContainsKey(switchKey) 
                            && DataCenter.GlobalDataBoolTable[switchKey])
                            {
                                Hide=false;
                            }else{
                                Hide=true;
                            }
                        }else if(tagText.IndexOf("sound-")==0)
                        {
                            string path=tagText.Substring("sound-".Length);
                            // Event tags set a one-shot field on the template, emit an empty-word
                            // box that carries it, then clear the field so following characters do
                            // not inherit it.
                            aEffectWord.FlowScript="play-sound,"+path;
                            CreateNewEffectBox("");
                            aEffectWord.FlowScript="";
                        }else if(tagText.IndexOf("bgm-")==0)
                        {
                            string path=tagText.Substring("bgm-".Length);
                            aEffectWord.FlowScript="play-BGM,"+path;
                            CreateNewEffectBox("");
                            aEffectWord.FlowScript="";
                        }else if(tagText.IndexOf("code-")==0)
                        {
                            string path=tagText.Substring("code-".Length);
                            aEffectWord.FlowScript="call-self,"+path;
                            CreateNewEffectBox("");
                            aEffectWord.FlowScript="";
                        }else if(tagText.IndexOf("image-")==0)
                        {
                            string path=tagText.Substring("image-".Length);

                            // A backslash splits a sheet path from a sprite name: ui\icons\heart
                            // loads every sprite in ui\icons and picks the one named heart, and
                            // First throws if none matches.
                            int indexOfSeparator=path.LastIndexOf('\\');

                            if(indexOfSeparator!=-1)
                            {
                                string sheetPath=path.Substring(0,indexOfSeparator);
                                string SpriteName=path.Substring(indexOfSeparator+1);

                                aEffectWord.aImage=Resources.LoadAll<Sprite>(sheetPath).Where(s=>s.name==SpriteName).First();

                            }else{
                                aEffectWord.aImage=Resources.Load<Sprite>(path);
                            }

                            CreateNewEffectBox("");
                            aEffectWord.aImage=null;
                        }else if(tagText.IndexOf("wait-")==0)
                        {
                           float waitTime=float.Parse(tagText.Substring("wait-".Length),System.Globalization.CultureInfo.InvariantCulture);
                           // The shower adds this to the delay before the next unit after this
                           // empty box appears.
                           aEffectWord.Wait=waitTime;
                            CreateNewEffectBox("");
                            aEffectWord.Wait=0;
                        }else if(tagText.IndexOf("break")==0)
                        {
                            // When the shower reaches this box, it clears its list and calls
                            // onBreakToNext if a handler is set.
                            aEffectWord.breakToNext=true;
                            CreateNewEffectBox("");
                            aEffectWord.breakToNext=false;
                        }else if(tagText.IndexOf("new-line")==0)
                        {
                            // A line break is a normal box whose word is "\n", styled like the
                            // surrounding text.
                            CreateNewEffectBox("\n");
                        }


                    break;
                }

            }else if(!Hide)
            {

                // Each visible character becomes its own box, so the shower reveals the text one
                // character at a time.
                CreateNewEffectBox(a.ToString());
            }
        }

        if(aEffectTextShower.EffectWordz.Count==0 && OnNoWordShow!=null)
            OnNoWordShow();

        // Must come after the list is filled, because initialization lays out the boxes to insert
        // line breaks and reads the per-language speed.
        aEffectTextShower.initialize();

    }

    /// <summary>
    /// Clones the template so later tag changes do not alter boxes already in the list.
    /// </summary>
    void CreateNewEffectBox(string aWord)
    {
        
        EffectBox aNewEffectWord=aEffectWord.Clone();
        aNewEffectWord.Word=aWord;
        aEffectTextShower.EffectWordz.Add(aNewEffectWord);
    }
}
