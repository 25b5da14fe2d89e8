// Stand-in for the Unity engine's AudioSource, AudioListener and UnityEngine.Audio: plain, nothing is heard;
// a playing source only advances its time.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        // As in Unity, another clip stops the source; it starts from 0 at the next Play.
        public AudioClip clip { get { return m_Clip; } set { if (value == m_Clip) return; m_Clip = value; Stop(); } }
        float m_Volume = 1f;
        // As in Unity, the volume stays within 0..1.
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch = 1f;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public float time;
        bool playing, paused;

        public bool isPlaying { get { return playing && !paused; } }
        public void Play() { if (clip == null) return; playing = true; paused = false; }
        public void Stop() { playing = paused = false; time = 0; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }

        internal override void EngineTick(float deltaTime, float unscaledDeltaTime)
        {
            if (!isPlaying || AudioListener.pause || clip == null) return;
            time += unscaledDeltaTime * pitch;
            if (time < clip.length) return;
            if (loop && clip.length > 0) time %= clip.length;
            else { time = clip.length; playing = false; }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
