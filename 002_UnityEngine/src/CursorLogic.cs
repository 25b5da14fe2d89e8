using UnityEngine;

public class CursorLogic : BGWBase {

    public Texture Cursor;

    public bool UseMyCursor=true;

    public bool UseSystem;

    public Vector2 HotPointMultiply=Vector2.zero;

    /// <summary>
    /// HotPointMultiply is a fraction of the texture size. For a 32x32 cursor, (0.5,0.5) centres it
    /// on the mouse, 16 pixels up and left.
    /// </summary>
    public Rect CursorBounds
    {
        get
        {
            return new Rect(mouse.position.GUIPixel.x-Cursor.width*HotPointMultiply.x,
            mouse.position.GUIPixel.y-Cursor.height*HotPointMultiply.y,
            Cursor.width,Cursor.height);


        }
    }

    public bool AnimationCursorMode=true;

    public SpriteToTextureMachine machin=new SpriteToTextureMachine();

   

    void AnimationCursorHandle()
    {
        if(AnimationCursorMode)
        {

            if(!machin.ReadyTag)
            {
                machin.Convert();
            }

            // Ten frames per second. An empty sprite list makes this divide by zero.
            Cursor=machin.AniTexturez[(int)(GameTime.total*10)%machin.AniTexturez.Length];
        }
    }
   

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        AnimationCursorHandle();
        OpenOrNotSystemCursorHandle();


		
	}

    void OpenOrNotSystemCursorHandle()
    {
        // Runs every frame, so any other code that changes cursor visibility gets overwritten.
        UnityEngine.Cursor.visible=UseSystem;
    }
}
