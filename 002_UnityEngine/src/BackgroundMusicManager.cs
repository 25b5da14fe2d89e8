/*
 * Keeps a priority-ordered list of music requests and plays the top one on a single shared
 * AudioSource. AddNewBackgroundMusic and RemoveBackgroundMusic change the list, and each then
 * calls HandleMusic, which starts the top clip when it differs from the current one. Awake
 * publishes the component as Instance. Update copies the top entry's clip and volume onto the
 * source every frame, so a volume edited on a registered entry takes effect without re-adding it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundMusicManager : MonoBehaviour
{
    public static BackgroundMusicManager Instance;
    public AudioSource AS;
    public AudioClip LastPlay;

    /// <summary>
    /// Sorted by ascending Priority, so the last element is the one that plays; when it is empty,
    /// HandleMusic leaves the current clip untouched.
    /// </summary>
    private List<BackgroundMusic> BackgroundMusicList = new List<BackgroundMusic>();

    private string BGMName
    {
        get
        {
            if (!AS.clip)
            {
                return "none";
            }
            return AS.clip.name;
        }
    }

    public void AddNewBackgroundMusic(BackgroundMusic aBackgroundMusic)
    {
        //將舊的刪掉
        for (int I = 0; I < BackgroundMusicList.Count; I++)
        {
            if (BackgroundMusicList[I].aAudioClip == aBackgroundMusic.aAudioClip)
            {
                BackgroundMusicList.RemoveAt(I);
                I--;
            }
        }

        //加入音樂-依優先權
        var inserted = false;
        for (int I = BackgroundMusicList.Count - 1; I >= 0; I--)
        {
            var BGM = BackgroundMusicList[I];
            // Scanning from the top, the new entry goes after the first one whose priority is not
            // higher: priorities [1,3,5] plus a new 3 give [1,3,3new,5], so the newest wins among
            // equals.
            if (aBackgroundMusic.Priority >= BGM.Priority)
            {
                BackgroundMusicList.Insert(I + 1, aBackgroundMusic);
                inserted = true;
                break;
            }
        }

        //是最低優先權
        if (!inserted)
        {
            BackgroundMusicList.Insert(0, aBackgroundMusic);
        }

        HandleMusic();
    }

    public void RemoveBackgroundMusic(BackgroundMusic aBackgroundMusic)
    {
        // Matches by reference, since BackgroundMusic does not override Equals; an entry that is
        // not in the list changes nothing.
        BackgroundMusicList.Remove(aBackgroundMusic);
        HandleMusic();
    }

    private void Awake()
    {
        Instance = this;
    }

    private void HandleMusic()
    {
        if (AS == null)
        {
            return;
        }
        if (BackgroundMusicList.Count > 0)
        {
            var NewBGM = BackgroundMusicList[BackgroundMusicList.Count - 1];
            if (AS.clip != NewBGM.aAudioClip)
            {
                AS.clip = NewBGM.aAudioClip;
                //基於以前的bug
                AS.volume = NewBGM.volume;
                print("更換背景音樂:" + BGMName);

                // LastPlay is updated only when no scene change is in progress, or when there is
                // no GameManager at all.
                if (GameManager.The && !GameManager.The.TurningNewScene)
                {
                    LastPlay = NewBGM.aAudioClip;
                }
                else if (!GameManager.The)
                {
                    LastPlay = NewBGM.aAudioClip;
                }

                if (NewBGM.aAudioClip != null)
                {
                    AS.Play();
                }
            }
        }
    }

    // Use this for initialization
    private void Start()
    {
        name = "background-music:none";
    }

    // Update is called once per frame
    private void Update()
    {
        SystemSettingz.UseVolume();
        name = "background-music:" + BGMName;
        if (BackgroundMusicList.Count > 0)
        {
            var NewBGM = BackgroundMusicList[BackgroundMusicList.Count - 1];
            AS.clip = NewBGM.aAudioClip;
            AS.volume = NewBGM.volume;
        }
    }

    [Serializable]
    public class BackgroundMusic
    {
        public AudioClip aAudioClip; //音樂
        public int Priority; //同時音樂的最高優先權

        [Range(0f, 1f)]
        public float volume = 1f;
    }
}
