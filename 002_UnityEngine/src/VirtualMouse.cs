/*
 * Moves this object to the mouse each frame, in screen pixels when ForUI is set and otherwise in
 * world space through the main camera, and applies the system-cursor setting in Start and Update.
 */
using UnityEngine;

public class VirtualMouse : BGWBase {

    public bool ShowSystemMouse;
    public Vector2 Aim;
    public Vector2 WorldMousePosition
    {
        get
        {
            // Returns the origin when there is no main camera.
            if(Camera.main)
            {
                return Camera.main.ScreenToWorldPoint(mouse.position.ScreenPixel);
            }else{
                return Vector2.zero;
            }
            
        }
    }
    public Texture2D NoCursor;
    public float SmoothTime=0.3f;

    public bool ForUI;
    void Awake()
    {
        
    }

    // Use this for initialization
    void Start () {

        HandleShowSystemMouse();
		
	}

    

	
	// Update is called once per frame
	void Update () {

        
        if(ForUI)
        {
            Aim=mouse.position.ScreenPixel;
        }else{
            Aim=WorldMousePosition;
        }

        transform.position=Aim;

        HandleShowSystemMouse();

		
	}

    void SetPositionByAim()
    {
        
    }

    void HandleShowSystemMouse()
    {
        if(!ShowSystemMouse)
        {
            Cursor.visible=false;
        }else{
            // Showing the mouse swaps in the NoCursor texture with its hotspot at the top-left
            // corner; visibility is not set here.
            Cursor.SetCursor(NoCursor,Vector2.zero,CursorMode.Auto);
        }
    }
}
