using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses and resumes the game's sounds for the pause menus and game over.
/// </summary>
public class Sound : MonoBehaviour
{
    public static Sound active;

    private readonly List<AudioSource> pausedSources = new List<AudioSource>();

    void Awake()
    {
        active = this;
    }

    /// <summary>
    /// Pauses every AudioSource that is playing now. Sources that start later are not touched.
    /// </summary>
    public void pauseAll()
    {
        foreach (AudioSource audioSource in FindObjectsOfType<AudioSource>())
        {
            if (audioSource.isPlaying)
            {
                audioSource.Pause();
                pausedSources.Add(audioSource);
            }
        }
    }

    /// <summary>
    /// Resumes only the sources that pauseAll paused.
    /// </summary>
    public void unPauseAll()
    {
        foreach (AudioSource audioSource in pausedSources)
        {
            if (audioSource)
            {
                audioSource.UnPause();
            }
        }
        pausedSources.Clear();
    }
}
