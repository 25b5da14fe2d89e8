/*
 * Draws the cursor texture from a CursorLogic in OnGUI, in the editor too. Update copies the
 * texture, rectangle and enable flag, so OnGUI only has to draw.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CursorDraw : BGWBase {

    public CursorLogic CursorLogic;
    Rect bounds=new Rect();
    Rect clipBounds=new Rect();
    bool draw;
    Texture image;

    void OnGUI()
    {

        if(!draw)
            return ;

        GUI.DrawTexture(bounds, image);
        
    }


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Skips OnGUI's layout pass, which this drawing does not need.
        useGUILayout=false;

        if(CursorLogic)
        {
            image=CursorLogic.Cursor;
            
            bounds=CursorLogic.CursorBounds;

            draw=CursorLogic.UseMyCursor;
        }

        
		
	}
}
