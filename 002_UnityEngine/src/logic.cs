/// <summary>
/// Helpers for boolean signals that are read once a frame.
/// </summary>
public static class logic
{
    /// <summary>
    /// True only at the moment a signal turns on: it was false last frame and is true now.
    /// </summary>
    public static bool MomentTrigger(bool before, bool now)
    {
        return !before && now;
    }
}
