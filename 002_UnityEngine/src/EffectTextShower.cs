/*
 * Reveals a list of EffectBox units one at a time, each on a pooled GameObject that shows either
 * its word as Text or its sprite as an Image. The filler calls Clear, appends boxes to
 * EffectWordz, then calls initialize. In preProcess mode, initialize first lays everything out
 * once, off the clock, to insert line breaks before Latin words that would wrap mid-word, and then
 * sets the base delay for the current language. Update then advances a timer and shows the next
 * box whenever the delay set by the previous box has passed, running straight through boxes marked
 * Jump.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class EffectTextShower : BGWBase
{

    public List<EffectBox> EffectWordz=new List<EffectBox>();

    public TimeSystem timer;

    public float Index;

    public bool Over
    {
        get
        {
            return Index>=EffectWordz.Count;
        }
    }

    /// <summary>
    /// Copied from each shown box; while true, Update keeps revealing boxes in the same frame.
    /// </summary>
    public bool Jumping;

    public CustumTimer ShowWordTimer;
    float OriginShowWordTimerCycle;

    public EasyCreateDelete TextPool;

    public Action onBreakToNext;

    

     public WordBreakHandleType wordBreakHandleType=WordBreakHandleType.preProcess;


    /// <summary>
    /// none leaves wrapping alone, inPlayWork fixes wraps as each word appears, and preProcess
    /// fixes them all in initialize before the reveal.
    /// </summary>
    public enum WordBreakHandleType
    {
        none,inPlayWork,preProcess
    }

    public void Clear()
    {
        timer.Time=0;
        ShowWordTimer.refresh();

        Index=0;
        EffectWordz.Clear();
        TextPool.clear();

        previousWordPosition=Vector2.zero;
        breakTime=0;
        breakCount=0;
    }

    /// <summary>
    /// Every break inserted by the preProcess pass is this one shared instance.
    /// </summary>
    public static readonly EffectBox newLine=new EffectBox(){Word="\n"};

    public RectTransform flowLayoutGroup;

    Vector2 previousWordPosition;

    int breakTime,breakCount;

    

    public void ShowAllText()
    {
        while(!Over)
            NewEffectBoxShow();
    }

    /// <summary>
    /// Seconds per unit at speed scale 1, before the language setting divides it; a setting of 2
    /// gives 0.025.
    /// </summary>
    const float baseTime=0.05f;
    public TextShowSpeedSettingData setting;
    void NewEffectBoxShow()
    {
        
        
        GameObject aWord=TextPool.Create();

        EffectBox box=EffectWordz[(int)Index];
        // A null entry is skipped and the delay from the previous box is kept.
        if(box==null)
        {
            print("EW is null");
            Index++;
            if(Index>= EffectWordz.Count)
                Index=EffectWordz.Count;
            return ;
        }

        box.gameObject=aWord;


        
        

        Text aText=aWord.GetComponent<Text>();

        

        if(box.aImage==null)
        {
            // A pooled object may still carry an Image from an earlier sprite box; it is removed
            // before the Text is used.
            Image aImage=aWord.GetComponent<Image>();
            if(aImage)
                DestroyImmediate(aImage);

            if(aText==null)
                aText=aWord.AddComponent<Text>();
            
            aText.text=box.Word;

            aText.color=box.aColor;

            aText.fontStyle=box.aFontStyle;

            aText.fontSize=box.Size;

            // Without a font in the box, the Text keeps whatever font the pooled object already
            // has.
            if(box.aFont!=null)
            {
                aText.font=box.aFont;
            }




            if(wordBreakHandleType==WordBreakHandleType.inPlayWork)
            {
                RectTransform rt=aWord.GetComponent<RectTransform>();
                // Forces the flow layout now so this word's localPosition reflects the line it
                // landed on.
                LayoutRebuilder.ForceRebuildLayoutImmediate(flowLayoutGroup);

                print(rt.localPosition.y);


                if(rt.localPosition.y!=previousWordPosition.y)
                {

                    breakTime++;

                    // The first change of y is not taken as a wrap. From the second on, a change
                    // between two word-part characters counts as a word split across lines.
                    if(breakTime>1)
                    {
                        
                        EffectBox previousBox=EffectWordz[(int)Index-1];

                        if(!string.IsNullOrEmpty(box.Word) && !string.IsNullOrEmpty(previousBox.Word)
                        && signHelper.isWordPart(box.Word[0]) && signHelper.isWordPart(previousBox.Word[0]))
                        {
                            for(int i=(int)Index-2;i>=0;i--)
                            {
                               
                                EffectBox c=EffectWordz[i];

                                if(string.IsNullOrEmpty(c.Word) || signHelper.isSignOrSpace(c.Word[0]))
                                {
                                    print(i);
                                    print(rt.localPosition.y+" "+previousBox.gameObject.GetComponent<RectTransform>().localPosition.y);
                                    // Puts a line-break object in the pool just after the last
                                    // space or sign before the word. i is shifted by breakCount
                                    // because the break objects already inserted are not in
                                    // EffectWordz.
                                    GameObject breakObject=TextPool.InsertForNoMess(i+breakCount);
                                    Text breakText=breakObject.GetComponent<Text>();
                                    if(!breakText)
                                    {
                                        breakText=breakObject.AddComponent<Text>();
                                    }

                                    Image breakImage=breakObject.GetComponent<Image>();
                                    if(breakImage)
                                        DestroyImmediate(breakImage);

                                    breakText.text="\n";

                                    breakCount++;
                                    previousWordPosition=breakText.transform.position;

                                    print("add break "+box.Word+" "+previousBox.Word);

                                    break;
                                }
                            }

                        }
                        

                    }

                }

                previousWordPosition=rt.localPosition;
            }


        }

        // Delay until the next unit is the base cycle divided by the box's speed, plus its wait:
        // 0.05 with speed 2 and wait 1 gives 1.025 seconds, and a speed of 0 gives an infinite
        // delay.
        ShowWordTimer.need=OriginShowWordTimerCycle*(1/box.SetSpeedScale)+box.Wait;
        ShowWordTimer.refresh();

        

        // Flow scripts are held back during the preProcess layout pass, so sound, BGM and code
        // tags run only in the real reveal.
        if(activeRunFlowScript && !string.IsNullOrEmpty(box.FlowScript))
        {
            flow.StartFlow(box.FlowScript);
        }

        Jumping=box.Jump;

        


        

        // An image box drops the Text and shows the sprite at its native size instead.
        if(box.aImage!=null)
        {
            DestroyImmediate(aText);
            Image aImage=sub.Keep<Image>(aWord);
            aImage.sprite=box.aImage;
            aImage.SetNativeSize();
        }else{
            aText.SetNativeSize();
        }

        

        

        // A break empties the list and hands control to onBreakToNext. With no handler, or in the
        // off-screen layout pass, the break box is skipped as a normal unit.
        if(box.breakToNext && onBreakToNext!=null && activeRunFlowScript)
        {
            Clear();
            onBreakToNext();
            return ;
        }else{
            Index++;
        }

        

        if(Index>= EffectWordz.Count)
            Index=EffectWordz.Count;


        
    }

    

    // Use this for initialization
    void OnEnable () {
		
	}


    // Use this for initialization
    void Start ()
    {
	}

	// Update is called once per frame
	void Update ()
    {

        timer.Update(Time.unscaledDeltaTime);

        

        

        ShowWordTimer.update(timer.Delta);

        if(ShowWordTimer.completed && !Over)
        {
            // At least one box is shown per tick. Jumping is forced false at the end of the list,
            // so the loop ends there.
            do{
                if(!Over)
                    NewEffectBoxShow();

                 if(Over)
                 {
                     Jumping=false;
                 }

                }while(Jumping);
      
            ShowWordTimer.refresh();

        }

	}

    

    /// <summary>
    /// Repeats a full off-screen layout until no Latin word is split across lines. Each pass shows
    /// every box and rebuilds the layout. At the first word-part pair whose y differs, it inserts
    /// newLine after the nearest earlier space or sign, then clears the pool and starts over.
    /// </summary>
    void insertGoodNewLineForWordBreak()
    {
        print("start");
        activeRunFlowScript=false;

        bool restart=true;

        while(restart)
        {
            restart=false;

            ShowAllText();

            LayoutRebuilder.ForceRebuildLayoutImmediate(flowLayoutGroup);

            for(int i=1;i<EffectWordz.Count && !restart;i++)
            {
                EffectBox previous=EffectWordz[i-1];
                EffectBox cur=EffectWordz[i];

                // If the word has no earlier space or sign on its line (a line break comes first),
                // nothing is inserted and the split is left as it is.
                if(
                    previous.gameObject.GetComponent<RectTransform>().localPosition.y 
                != cur.gameObject.GetComponent<RectTransform>().localPosition.y

                &&  !string.IsNullOrEmpty(cur.Word) && !string.IsNullOrEmpty(previous.Word)

                &&  (

                    signHelper.isWordPart(cur.Word[0]) && signHelper.isWordPart(previous.Word[0])

                    )

                )
                {
                    for(int ii=i-2;ii>=0;ii--)
                    {
                        EffectBox curI=EffectWordz[ii];
                        if(curI.Word=="\n")
                            break;
                        if(string.IsNullOrEmpty(curI.Word) || signHelper.isSignOrSpace(curI.Word[0]))
                        {
                            // Inserting after the space moves the whole word down: for "go home"
                            // wrapped as "go ho|me", the break goes after the space and "home"
                            // starts the new line.
                            EffectWordz.Insert(ii+1,newLine);
                            Index=0;
                            TextPool.clear();
                            print("newline:"+debug_showText());
                            restart=true;
                            break;
                        }
                    }

                }
            }
        }

        


        // Reset so the timed reveal starts from the first box on a fresh pool.
        Index=0;
        TextPool.clear();

        activeRunFlowScript=true;
    }

    string debug_showText()
    {
        string text="";
        for(int i=0;i<EffectWordz.Count;i++)
        {
            if(EffectWordz[i]!=null && EffectWordz[i].Word!=null)
            {
                text+=EffectWordz[i].Word;
            }
        }
        return text;
    }


    bool activeRunFlowScript=true;

    internal void initialize()
    {
        if(wordBreakHandleType==WordBreakHandleType.preProcess)
        {
            insertGoodNewLineForWordBreak();
        }

        // Per-unit base delay for the current language, looked up by casting the language index to
        // SystemLanguage.
        OriginShowWordTimerCycle=baseTime/setting.settingz[(SystemLanguage)LanguageSystem.NowLanguageIndex].textShowSpeedScale;
    }
}


/// <summary>
/// Character tests for the wrap handling. Characters outside both sets, such as CJK ideographs, are
/// neither word parts nor signs, so a line may break between any two of them.
/// </summary>
public class signHelper
{
    static string sign=".!?,？！。，";
    public static bool isSignOrSpace(char c)
    {
        if(c==' ')
        {
            return true;
        }

        for(int i=0;i<sign.Length;i++)
        {
            if(c==sign[i])
                return true;
        }

        return false;
    }

    public static bool isEnglish(char c)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(c.ToString(),@"[a-zA-Z]");
    }

    public static bool isWordPart(char c)
    {
        // Latin letters plus apostrophes, double quote, underscore, parentheses and hyphen count
        // as part of a word.
        return System.Text.RegularExpressions.Regex.IsMatch(c.ToString(),@"[a-zA-Z'’""_()-]");
    }
}
