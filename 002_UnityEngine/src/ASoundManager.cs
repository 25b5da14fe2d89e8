using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes ASound objects from the prefabs of FixedSoundList and keeps them until clear().
/// </summary>
public static class ASoundManager
{
    private static readonly List<ASound> madeSounds = new List<ASound>();

    /// <summary>
    /// A new copy of the named sound's prefab, or null for SoundName.none or when the sound list
    /// cannot be loaded.
    /// </summary>
    public static ASound create(FixedSoundList.SoundName soundName)
    {
        if (soundName == FixedSoundList.SoundName.none)
        {
            return null;
        }
        if (!FixedSoundList.fixedSoundList)
        {
            Debug.Log("找不到音效列表，無法產生音效[" + soundName + "]。");
            return null;
        }
        ASound prefab = FixedSoundList.getASoundPrefab(soundName);
        if (!prefab)
        {
            return null;
        }
        ASound aSound = Object.Instantiate(prefab);
        madeSounds.Add(aSound);
        return aSound;
    }

    /// <summary>
    /// Destroys every sound made by create that still exists, and forgets them all.
    /// </summary>
    public static void clear()
    {
        foreach (ASound aSound in madeSounds)
        {
            if (aSound)
            {
                Object.Destroy(aSound.gameObject);
            }
        }
        madeSounds.Clear();
    }
}
