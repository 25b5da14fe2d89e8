using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayStartGameObject : MonoBehaviour
{
    public GameObject go;
    public float delay = 0.1f;
    // Start is called before the first frame update
    private IEnumerator Start()
    {
        // Switches go on delay seconds after Start. WaitForSeconds follows Time.timeScale.
        yield return new WaitForSeconds(delay);
        go.SetActive(true);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
