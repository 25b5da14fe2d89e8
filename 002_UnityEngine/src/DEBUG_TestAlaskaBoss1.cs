using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DEBUG_TestAlaskaBoss1 : MonoBehaviour
{
    public GameObject cameraGo;

    public GameObject go1, go2;
    // Start is called before the first frame update
    private IEnumerator Start()
    {
        // Waiting one frame lets other objects finish Start before the view switches to this
        // camera.
        yield return null;
        cameraGo.SetActive(true);
        ViewManager.active.SwitchToCustum(cameraGo.GetComponent<Camera>());
        go1.SetActive(false);
        go2.SetActive(false);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
