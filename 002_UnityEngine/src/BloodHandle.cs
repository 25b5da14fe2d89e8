using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The blood drawn over the player: every PlayerShaderControl under this object gets an Alpha
/// that rises as HP falls, from 0 at showBelow01 of full HP to 1 at empty. PlayerControl.Start
/// calls Awake itself (this object may still be inactive), binds HP and adds the controls to its
/// own list, so the blood flashes with the body when hurt.
/// </summary>
public class BloodHandle : MonoBehaviour
{
    /// <summary>
    /// Example: 0.5 shows no blood above half HP, and half-strength blood at a quarter.
    /// </summary>
    public float showBelow01 = 1f;
    [System.NonSerialized]
    public LockFloat HP;
    public List<PlayerShaderControl> playerShaderControlz = new List<PlayerShaderControl>();

    public void Awake()
    {
        playerShaderControlz = new List<PlayerShaderControl>(GetComponentsInChildren<PlayerShaderControl>(true));
    }

    void Update()
    {
        if (HP == null)
        {
            return;
        }

        var alpha = Mathf.Clamp01((showBelow01 - HP.Percent_01) / showBelow01);
        for (int i = 0; i < playerShaderControlz.Count; i++)
        {
            playerShaderControlz[i].Alpha = alpha;
        }
    }
}
