/// <summary>
/// The story text's own clock, fed by its owner through Update(delta). While Playing is off Delta
/// is 0 and Time stands still.
/// </summary>
[System.Serializable]
public class TimeSystem
{
    public bool Playing = true;
    public float Time;
    public float Delta;

    public void Update(float delta)
    {
        Delta = Playing ? delta : 0;
        Time += Delta;
    }
}
