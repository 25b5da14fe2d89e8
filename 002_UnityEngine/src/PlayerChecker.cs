/*
 * Trigger area that lists the PlayerControl objects whose colliders entered it. Each query first
 * prunes destroyed entries from Players in place. GetLivePlayerz also returns a copy without
 * players at zero HP, while the other queries include them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerChecker : MonoBehaviour
{
    public List<PlayerControl> Players;

    public List<PlayerControl> GetLivePlayerz()
    {
        DeleteNull();
        return GetDeleteDie(Players);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Starts from 0, so with no players the result is 0.
    /// </summary>
    public float GetMaxHeight()
    {
        DeleteNull();
        float maxHeight = 0;
        for (int i = 0; i < Players.Count; i++)
        {
            PlayerControl pc = Players[i];
            if (pc.Height > maxHeight)
            {
                maxHeight = pc.Height;
            }
        }
        return maxHeight;
    }


    /// <summary>
    /// Returns null with no players; distance is between transform positions, and ties keep the
    /// first player listed.
    /// </summary>
    public PlayerControl GetNearest(Transform benchmark)
    {
        DeleteNull();
        PlayerControl playerControl = null;
        float nearestDistance = float.PositiveInfinity;
        for (int i = 0; i < Players.Count; i++)
        {
            var player = Players[i];
            float distance = Vector2.Distance(player.transform.position, benchmark.transform.position);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                playerControl = player;
            }
        }

        return playerControl;
    }

    /// <summary>
    /// Returns the tracked list itself, so changes made by the caller alter it.
    /// </summary>
    public List<PlayerControl> GetPlayerz()
    {
        DeleteNull();
        return Players;
    }

    private void DeleteNull()
    {
        for (int i = 0; i < Players.Count; i++)
        {
            if (Players[i] == null)
            {
                Players.RemoveAt(i); i--;
            }
        }
    }

    List<PlayerControl> GetDeleteDie(List<PlayerControl> pcz)
    {
        List<PlayerControl> getDeleteDieList = new List<PlayerControl>();
        getDeleteDieList.AddRange(pcz);

        for (int i = 0; i < getDeleteDieList.Count; i++)
        {
            PlayerControl pc = getDeleteDieList[i];
            // A player counts as dead only when HP.V is exactly 0.
            if (pc == null || pc.HP.V == 0)
            {
                getDeleteDieList.RemoveAt(i);
                i--;
            }
        }
        return getDeleteDieList;
    }

    /// <summary>
    /// Only a PlayerControl on the collider's own object counts. Add has no duplicate check, so two
    /// enters list a player twice, and each exit removes one entry.
    /// </summary>
    void OnTriggerEnter2D(Collider2D aCollider2D)
    {
        PlayerControl player = aCollider2D.GetComponent<PlayerControl>();
        if (player)
        {
            Players.Add(player);
        }
    }
    void OnTriggerExit2D(Collider2D aCollider2D)
    {
        PlayerControl player = aCollider2D.GetComponent<PlayerControl>();
        if (player)
        {
            Players.Remove(player);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
       

    }
}
