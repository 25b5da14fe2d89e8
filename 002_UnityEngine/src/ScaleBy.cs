namespace baseBgw
{
    /// <summary>
    /// Which side of a bar follows its value.
    /// </summary>
    public enum ScaleBy
    {
        Width,
        Height
    }
}
