/*
 * Widens a camera's field of view on screens narrower than 16:9 so the horizontal view stays as it
 * is at 16:9.
 */
using UnityEngine;

public class WellCamera : MonoBehaviour {
    new Camera camera;
    public float originFoV = 8;
    public static float nowAspect
    {
        get {  return (float)Screen.width / Screen.height; }
    }
    public const float wantAspect = 16f / 9;
	// Use this for initialization
	void Start () {
        camera = GetComponent<Camera>();	
	}

    public static void trySetPlayerControlTarget(CameraMove cameraMove, PlayerControl newPlayerControl)
    {
        if (cameraMove)
        {
            cameraMove.SetPlayerControlTarget(newPlayerControl);
        }
    }

    // Update is called once per frame
    void Update () {
        if (nowAspect < wantAspect)
        {
            // On a 4:3 screen, 1.778 / 1.333 = 1.333, so an originFoV of 8 becomes about 10.67.
            camera.fieldOfView = wantAspect / nowAspect * originFoV;
        }
        else
        {
            camera.fieldOfView = originFoV;
        }
	}

    public void setOriginFoV()
    {
        // Start is called directly when this runs before Start has fetched the Camera.
        if (!camera)
        {
            Start();
        }
        camera.fieldOfView = originFoV;
    }
}
