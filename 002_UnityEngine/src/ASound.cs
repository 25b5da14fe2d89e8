using UnityEngine;

/// <summary>
/// A sound effect on its own object, played through the AudioSource there. While mainTransform is
/// set the sound stays on it.
/// </summary>
public class ASound : MonoBehaviour
{
    /// <summary>
    /// The clip to play; when empty, the AudioSource keeps its own clip.
    /// </summary>
    public AudioClip clip;
    public Transform mainTransform;
    /// <summary>
    /// Destroys the object once the sound has finished or was stopped.
    /// </summary>
    public bool autoDestroy;

    private AudioSource source;

    /// <summary>
    /// The AudioSource on this object; one is added when the object has none.
    /// </summary>
    public AudioSource audioSource
    {
        get
        {
            if (!source)
            {
                source = gameObject.Keep<AudioSource>();
                if (clip)
                {
                    source.clip = clip;
                }
            }
            return source;
        }
    }

    /// <summary>
    /// Starts the sound from the beginning, at mainTransform's position.
    /// </summary>
    public void play()
    {
        followMainTransform();
        audioSource.time = 0;
        audioSource.Play();
    }

    public void stop()
    {
        audioSource.Stop();
    }

    private void followMainTransform()
    {
        if (mainTransform)
        {
            transform.position = mainTransform.position;
        }
    }

    /// <summary>
    /// A paused source is not playing either, but it stays inside its clip; a finished or stopped
    /// one is at the start or the end of it.
    /// </summary>
    private bool finished
    {
        get
        {
            AudioSource s = audioSource;
            return !s.isPlaying && (!s.clip || s.time <= 0 || s.time >= s.clip.length);
        }
    }

    // LateUpdate, so the sound follows where mainTransform moved to in this frame's Update.
    void LateUpdate()
    {
        followMainTransform();
        if (autoDestroy && finished)
        {
            Destroy(gameObject);
        }
    }
}
