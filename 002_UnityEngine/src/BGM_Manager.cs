using System;
using UnityEngine;

/// <summary>
/// The story's background music. Fades run at a speed in volume per second: up to maxVolume,
/// down to silence (then the music stops), or both at once when one piece crosses to another.
/// Music names are Resources paths.
/// </summary>
public class BGM_Manager : MonoBehaviour
{
    // The story has one music channel; the methods that take a Channel all act on it.
    public enum Channel { BGM }

    public static BGM_Manager active;

    /// <summary>
    /// The volume the music plays at and fades up to.
    /// </summary>
    [Range(0f, 1f)]
    public float maxVolume = 1f;

    /// <summary>
    /// Raised once and then cleared when the volume change running now is over; raised on the
    /// next frame when no change is running.
    /// </summary>
    public Action onVolumeChangingOverOnce;

    private AudioSource source;
    // The second source of a cross-fade: it fades out while source fades in.
    private AudioSource otherSource;
    private bool changing;
    private bool fadingUp;
    private float fadeSpeed;
    private string bgmAfterDown;
    private Action onChangeOver;

    void Awake()
    {
        active = this;
        source = gameObject.Keep<AudioSource>();
        // Music loops until a story turns it off with setLoop(false).
        source.loop = true;
    }

    /// <summary>
    /// Plays the music at once at maxVolume and ends any volume change.
    /// </summary>
    public void snapPlay(string bgmName, Channel channel)
    {
        changing = false;
        stopOtherSource();
        play(bgmName, maxVolume);
    }

    /// <summary>
    /// Fades the music out, stops it, then calls onOver (may be null).
    /// </summary>
    public void volumeDownNowBGM(Action onOver, float speed)
    {
        startChange(false, speed, null, onOver);
    }

    /// <summary>
    /// Fades the named music in to maxVolume, then calls onOver (may be null). Music that is
    /// already playing goes on from where it is and from its current volume.
    /// </summary>
    public void volumeUpNowBGM(Action onOver, string bgmName, float speed)
    {
        if (!source.isPlaying || source.clip != ResourceLoader.GetMusic(bgmName))
        {
            play(bgmName, 0);
        }
        startChange(true, speed, null, onOver);
    }

    /// <summary>
    /// Fades the music out, then plays the named one at once at maxVolume.
    /// </summary>
    public void volumeDownAndChangeBGM(string bgmName, Channel channel, float speed)
    {
        startChange(false, speed, bgmName, null);
    }

    /// <summary>
    /// Cross-fade: the music playing now fades out while the named one fades in, both at
    /// changeSpeed.
    /// </summary>
    public void fadeBGM_change(string changeTo, float changeSpeed)
    {
        stopOtherSource();
        if (!otherSource)
        {
            otherSource = gameObject.AddComponent<AudioSource>();
        }
        AudioSource old = source;
        source = otherSource;
        otherSource = old;
        source.loop = old.loop;
        play(changeTo, 0);
        startChange(true, changeSpeed, null, null);
    }

    public void setLoop(bool loop)
    {
        source.loop = loop;
    }

    public void setVolumeAndMaxVlome(float volume)
    {
        maxVolume = volume;
        source.volume = volume;
    }

    private void play(string bgmName, float volume)
    {
        source.clip = ResourceLoader.GetMusic(bgmName);
        source.volume = volume;
        source.time = 0;
        source.Play();
    }

    private void startChange(bool up, float speed, string playAfterDown, Action onOver)
    {
        // Music that is not playing is already silent, so a fade-down ends at once.
        if (!up && !source.isPlaying)
        {
            source.volume = 0;
        }
        changing = true;
        fadingUp = up;
        fadeSpeed = speed;
        bgmAfterDown = playAfterDown;
        onChangeOver = onOver;
    }

    private void stopOtherSource()
    {
        if (otherSource)
        {
            otherSource.Stop();
        }
    }

    private void endChange()
    {
        changing = false;
        stopOtherSource();
        if (!fadingUp)
        {
            source.Stop();
            if (bgmAfterDown != null)
            {
                play(bgmAfterDown, maxVolume);
            }
        }
        Action over = onChangeOver;
        onChangeOver = null;
        if (over != null) over();
    }

    void Update()
    {
        if (changing)
        {
            // Unscaled, as AudioControl fades the old BGM.
            float step = fadeSpeed * GameTime.delta;
            float target = fadingUp ? maxVolume : 0f;
            source.volume = Mathf.MoveTowards(source.volume, target, step);
            bool otherSilent = !otherSource || !otherSource.isPlaying;
            if (!otherSilent)
            {
                otherSource.volume = Mathf.MoveTowards(otherSource.volume, 0f, step);
                otherSilent = otherSource.volume <= 0f;
            }
            if (source.volume == target && otherSilent)
            {
                endChange();
            }
        }
        if (!changing && onVolumeChangingOverOnce != null)
        {
            // Cleared before the call, so the callback can set a new one.
            Action over = onVolumeChangingOverOnce;
            onVolumeChangingOverOnce = null;
            over();
        }
    }
}
