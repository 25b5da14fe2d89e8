using UnityEngine;

/// <summary>
/// The pausable game clock. Game code moves by GameTimer.DeltaTime, which is 0 while Playing is
/// off, so a pause stops gameplay without touching Time.timeScale.
/// </summary>
public class GameTimer : MonoBehaviour
{
    public static GameTimer The;
    public bool Playing = true;
    /// <summary>
    /// This frame's step, taken from Time.deltaTime in Update. While the component is disabled it
    /// keeps whatever was last written.
    /// </summary>
    public float aDeltaTime;

    /// <summary>
    /// 0 while not playing, and when there is no GameTimer in the scene.
    /// </summary>
    public static float DeltaTime
    {
        get
        {
            if (The == null || !The.Playing)
            {
                return 0;
            }
            return The.aDeltaTime;
        }
    }

    void Awake()
    {
        The = this;
    }

    void Update()
    {
        aDeltaTime = Time.deltaTime;
    }
}
