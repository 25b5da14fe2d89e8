/*
 * Clears the options of the Dropdown on the same GameObject at Start; GetResolutionz builds one
 * option per supported screen resolution.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class bgwComboBox : BGWBase {
      Dropdown aDropdown;

    // Use this for initialization
    void OnEnable () {
		
	}

    // Use this for initialization
    void Start () {

        aDropdown=GetComponent<Dropdown>();
        
        aDropdown.ClearOptions();
        
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public static List<Dropdown.OptionData> GetResolutionz()
    {
        List<Dropdown.OptionData> aOptionDataz=new List<Dropdown.OptionData>();

        for(int i=0;i<Screen.resolutions.Length;i++)
        {
            Resolution aResolution=Screen.resolutions[i];

            // Labels read like "1920x1080 (60Hz)" and follow Screen.resolutions order, so an
            // option index matches the resolution index.
            Dropdown.OptionData aOptionData=new Dropdown.OptionData(string.Format("{0}x{1} ({2}Hz)",aResolution.width,aResolution.height,aResolution.refreshRate));

            aOptionDataz.Add(aOptionData);


        }

        return aOptionDataz;
    }
}
