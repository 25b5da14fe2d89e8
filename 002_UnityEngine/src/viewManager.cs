using UnityEngine;

/// <summary>
/// Chooses which cameras render: only up, only down, both in a split screen, or a custom third
/// camera. Awake publishes the instance in active; SwitchTo and SwitchToCustum set Type and call
/// Update at once. Update then reapplies viewports and WellCamera states each frame, recomputing
/// the split gap from the screen aspect.
/// </summary>
public class ViewManager : MonoBehaviour {

    public static ViewManager active;
    public enum ViewCameraType { up,down,split,third}
    public ViewCameraType Type { get; protected set; }
    public float miHerDu = 1;    
    public Rect up_rect = new Rect(0,0,1,1),down_rect = new Rect(0, 0, 1, 1);
    public Camera thirdUsing;
    public Camera up, down;
    public WellCamera wellCameraUp,wellCameraDown,wellCameraThird;
    public void SwitchTo(ViewCameraType type) {
        if (thirdUsing) {
            thirdUsing.enabled=false;
            // With thirdUsing cleared, a later switch to third shows nothing until SwitchToCustum
            // supplies a camera.
            thirdUsing = null;
        }
        Type = type;
        Update();
    }
    public void SwitchToCustum(Camera camera) {
        up.enabled = down.enabled = false;        
        camera.enabled = true;
        thirdUsing = camera;
        wellCameraThird = thirdUsing.GetComponent<WellCamera>();
        Type = ViewCameraType.third;
        Update();
    }
    void Awake () {
        active = this;
    }
    void Start () {

    }
	// Update is called once per frame
	void Update () {
        miHerDu = splitGapForAspect(WellCamera.nowAspect);
        switch (Type) {
            case ViewCameraType.split:
                if (thirdUsing) {
                    thirdUsing.enabled = false;
                }
                up.enabled = true;
                down.enabled = true;
                // The split trims miHerDu from the outer edges and meets at 0.5: at 4:3 the gap is
                // about 0.126, so up covers 0.5 to 0.874 and down 0.126 to 0.5.
                up.rect = new Rect(up.rect.x,0.5f, up.rect.width,0.5f-miHerDu);
                down.rect = new Rect(down.rect.x,0f+miHerDu, down.rect.width, 0.5f - miHerDu);
                // In split view both WellCamera components are turned off and each FoV is reset to
                // originFoV.
                wellCameraUp.enabled = wellCameraDown.enabled = false;
                wellCameraUp.setOriginFoV();
                wellCameraDown.setOriginFoV();
                break;
            case ViewCameraType.up:
                if (thirdUsing) {
                    thirdUsing.enabled = false;
                }
                up.enabled = true;
                down.enabled = false;
                up.rect = new Rect(up.rect.x, up_rect.y, up.rect.width, up_rect.height);
                wellCameraUp.enabled = wellCameraDown.enabled = true;
                break;
            case ViewCameraType.down:
                if (thirdUsing) {
                    thirdUsing.enabled = false;
                }
                up.enabled = false;
                down.enabled = true;
                down.rect = new Rect(down.rect.x, down_rect.y, down.rect.width, down_rect.height);
                wellCameraUp.enabled = wellCameraDown.enabled = true;
                break;
            case ViewCameraType.third:
                if (thirdUsing) {
                    thirdUsing.enabled = true;
                    wellCameraThird.enabled = true;
                }

                break;
            default:
                break; 
        }
        
    }
    float splitGapForAspect(float aspect) {
        // The line gives about 0 at 16:9 (1.778) and 0.126 at 4:3 (1.333); aspects wider than 16:9
        // give a negative gap.
        return (float)(-0.2842 * aspect + 0.50526);
    }
}
