using UnityEngine;

/// <summary>
/// Fader on the BGM object. Uping raises the volume to sound.Volume_MultiplyType; Downing lowers it to
/// 0, then plays NewSound and goes Uping.
/// </summary>
public class AudioControl : MonoBehaviour
{
    public enum State { Stay, Uping, Downing }

    public State NowState = State.Stay;
    public AudioClip NewSound;
    /// <summary>
    /// Volume change per second.
    /// </summary>
    public float FadeSpeed = 0.5f;

    AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        float step = FadeSpeed * GameTime.delta;
        switch (NowState)
        {
            case State.Uping:
                source.volume = Mathf.MoveTowards(source.volume, sound.Volume_MultiplyType, step);
                if (source.volume >= sound.Volume_MultiplyType)
                {
                    NowState = State.Stay;
                }
                break;
            case State.Downing:
                source.volume = Mathf.MoveTowards(source.volume, 0, step);
                if (source.volume <= 0)
                {
                    source.clip = NewSound;
                    source.time = 0;
                    source.Play();
                    NowState = State.Uping;
                }
                break;
        }
    }
}
