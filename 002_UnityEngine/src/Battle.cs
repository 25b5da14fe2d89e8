using UnityEngine;

/// <summary>
/// Battle helpers for testing.
/// </summary>
public static class Battle
{
    /// <summary>
    /// Every Life goes to 0 HP, so its own death handling (OnDie, removal, DieToBorn) runs in its
    /// next Update. A living monster without a Life of its own is marked dead and removed.
    /// </summary>
    public static void killAllMonsterzAndLifez()
    {
        foreach (Life life in Object.FindObjectsOfType<Life>())
        {
            life.HP.V = 0;
        }
        foreach (Monster monster in GameManager.AliveMonsterz.ToArray())
        {
            if (monster && !monster.isDie && !monster.GetComponentInParent<Life>())
            {
                monster.isDie = true;
                Object.Destroy(monster.gameObject);
            }
        }
    }
}
