/// <summary>
/// Countdown fed by the caller's own clock: update(delta) adds time, completed is true once need
/// seconds have been added since the last refresh().
/// </summary>
[System.Serializable]
public class CustumTimer
{
    public float need;
    private float passed;

    public bool completed
    {
        get
        {
            return passed >= need;
        }
    }

    public void update(float delta)
    {
        passed += delta;
    }

    public void refresh()
    {
        passed = 0;
    }
}
