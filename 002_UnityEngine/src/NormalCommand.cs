using UnityEngine;

/// <summary>
/// Thin public wrappers, apparently for UnityEvent hookups from the inspector.
/// </summary>
public class NormalCommand : BGWBase
{
    public void ExitGame()
    {
        game.Quit();
    }

    public void FlowScript(string s)
    {
        flow.StartFlow(s);
    }

    /// <summary>
    /// Goes through CrossSceneSystem rather than SceneManager directly.
    /// </summary>
    public void GoScene(string n)
    {
        CrossSceneSystem.The.GoScene(n);
    }

    public void SetActiveSelf(bool e)
    {
        gameObject.SetActive(e);
    }

    void OnEnable()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
