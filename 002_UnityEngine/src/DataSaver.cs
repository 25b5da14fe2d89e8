public static class DataSaver
{
    /// <summary>
    /// Saves to the local store through f; there is no cloud save.
    /// </summary>
    public static void SaveFloat(string key, float value)
    {
        f.SaveFloat(key, value);
    }
}
