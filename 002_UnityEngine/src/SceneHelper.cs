public static class SceneHelper
{
    /// <summary>
    /// True when the active player is in smallScene. A null smallScene matches a player who is in
    /// no small scene; with no active player it is false.
    /// </summary>
    public static bool isPlayerInSameScene(SmallScene smallScene)
    {
        if (Player.active == null)
        {
            return false;
        }
        return Player.active.inSmallScene == smallScene;
    }
}
