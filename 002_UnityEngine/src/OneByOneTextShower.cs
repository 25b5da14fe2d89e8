using UnityEngine;

/// <summary>
/// Reveals TextToShow at ShowWordPerTime characters per second, by cutting it down to its first
/// Index characters.
/// </summary>
public class OneByOneTextShower : BGWBase {

    public float ShowWordPerTime=10;

    public float Index;

    public bool Over;

    [Multiline]
    public string TextToShow;

    public UnityEngine.UI.Text ShowerTextUI;

    // Use this for initialization
    void OnEnable () {
		
	}

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        Index+=GameTime.delta*ShowWordPerTime;

        // Index is clamped so that Substring never goes past the end; Over is true only after the
        // whole text is shown.
        if(Index>TextToShow.Length)
        {
            Index=TextToShow.Length;
            Over=true;
        }else{
            Over=false;
        }

        ShowerTextUI.text=TextToShow.Substring(0,(int)Index);
        
		
	}
}
