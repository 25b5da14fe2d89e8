/*
 * A settings option that steps through a resolution list with the left and right keys. Start fills
 * Valuez with 854x480 at 59 Hz followed by each screen resolution near 16:9. Update moves Index
 * while the option is selected and shows the chosen entry, and trySet selects the entry equal to a
 * given resolution.
 */
using  UnityEngine;
using  System.Collections.Generic;
public class UISettingResolutionOption : UISettingOption {
    public int Index;
    public List<Resolution> Valuez;
    public Resolution resolution{
        get{
            return Valuez[Index];
        }
    }
    public override void Update () {
        base.Update ();
        if(Selecting){
            SetLeftAndRightIcon(true);
            // Index stays between 0 and Count - 1, and TryCallOnValueChange fires only when it
            // actually moves.
            if(UIInput.GetRightKeyDown() && Index<Valuez.Count-1){
                Index++;
                TryCallOnValueChange();
            } else if(UIInput.GetLeftKeyDown () && Index>0){
                Index--;
                TryCallOnValueChange();
            }
        }  else{
            SetLeftAndRightIcon (false);
        }
        if(Valuez.Count>0){
    	    ValueText.text = string.Format("{0}x{1}({2}fps)",resolution.width,resolution.height,resolution.refreshRate);
        }
    }
    void Start(){
        base.Start ();
        List<Resolution> resolutionz = new List<Resolution> ();
        resolutionz.AddRange (Screen.resolutions);
        Valuez = new List<Resolution> ();
        Valuez.Add (new Resolution () {
            width = 854,
            height = 480,
            refreshRate = 59
        });
        foreach (Resolution resolution in resolutionz) {
            // 1920x1080 gives 1.778 and is kept; 1680x1050 gives 1.6, off by 0.18, and is dropped.
            if (MathUtil.Distance(resolution.width / (float)resolution.height, 16f/9f) < 0.1f) {
                Valuez.Add (resolution);
            }
        }
        if(Valuez.Count==0){
            Valuez.Add(resolutionz[resolutionz.Count-1]);
        }   
    }

    internal bool trySet(Resolution resolution) {
        // Start is called here to build Valuez when trySet runs first; a match needs every field
        // equal, refresh rate included.
        if(Valuez==null){
            Start();
        }
        int index = 0;
        foreach(Resolution resolutionRead in Valuez){
            if(resolutionRead.Equals(resolution)){
                Index = index;
                return true;
            }
            index++;
        }
        return false;
    }
}
