/*
 * Registers one music request with the shared BackgroundMusicManager while this component is
 * enabled and withdraws it when disabled. The first enable builds the manager object: a looping
 * AudioSource kept across scene loads that follows the audio listener.
 */
using UnityEngine;

public class SetBackgroundMusic : MonoBehaviour
{
    public static GameObject MusicBoxInstance;

    [Header("啟動量，在開始時候設定")]
    public AudioClip BackgroundMusic;     //要播放的聲音

    public int Priority;

    [Range(0f, 1f)]
    public float volume = 1;

    [Header("即時量，執行時動態表示，可以設定聲音但不能換歌曲跟優先權")]
    public BackgroundMusicManager.BackgroundMusic Music = new BackgroundMusicManager.BackgroundMusic();

    public static void CreateBackgroundMusicManager()
    {
        MusicBoxInstance = scene.Create();
        DontDestroyOnLoad(MusicBoxInstance);
        var TheSource = MusicBoxInstance.AddComponent<AudioSource>();
        TheSource.loop = true;
        MusicBoxInstance.AddComponent<PositionSetOnAudioListener>();
        var manager = MusicBoxInstance.AddComponent<BackgroundMusicManager>();//大腦
        manager.AS = TheSource;
    }

    private void OnDisable()
    {
        BackgroundMusicManager.Instance.RemoveBackgroundMusic(Music);
    }

    private void OnEnable()
    {
        if (MusicBoxInstance == null)
        {
            CreateBackgroundMusicManager();
        }
        // The same Music object is reused, so the reference-based removal in OnDisable finds it,
        // and the manager rereads its volume every frame.
        Music.aAudioClip = BackgroundMusic;
        Music.Priority = Priority;
        Music.volume = volume;
        BackgroundMusicManager.Instance.AddNewBackgroundMusic(Music);
    }

    private void Update()
    {
    }
}
