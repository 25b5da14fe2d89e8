/*
 * Plays clips on temporary GameObjects placed under the scene's AudioListener. The Play overloads
 * resolve a clip from a resource path and use a default object name of "sound_" plus the sound
 * name. One overload then builds the object, sets the clip, a volume from Volume_MultiplyType and
 * the start time, and plays it. When the static AutoDestroy flag is on, the object is destroyed
 * after the clip ends; BGM turns the flag off to keep its music object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;


public class sound{

    public static float Volume_MultiplyType = 1.0f;
    public static bool AutoDestroy = true;

    public static AudioListener FindListener()
    {
        var listener = GameObject.FindObjectOfType<AudioListener>();

        report.WarnNull(listener);

        return listener;
    }


    public static AudioSource Play(string SoundName, string NameIt) { return Play(SoundName, NameIt, 0f); }//推薦使用這個
    public static AudioSource Play(string SoundName, float startTime = 0) { return Play(SoundName, GetNormalName(SoundName), startTime); }
    public static AudioSource Play(string SoundName, string NameIt,float startTime) { return Play(ResourceLoader.GetMusic(SoundName),NameIt,startTime); }

    public static AudioSource Play(AudioClip Sound){return Play(Sound,GetNormalName(Sound.name));}
    public static AudioSource Play(AudioClip Sound, string NameIt,float startTime=0)
    {
        

        // FindListener logs when no listener exists, and the parenting below then throws, so the
        // scene needs an AudioListener.
        var listener=FindListener();


        GameObject MusicBox=new GameObject
        {
            name=NameIt
        };

        MusicBox.transform.parent=listener.gameObject.transform;
        MusicBox.transform.localPosition=Vector3.zero;

        var audio=MusicBox.AddComponent<AudioSource>();
        audio.clip=Sound;
        audio.volume=Volume_MultiplyType;
        audio.time=startTime;
        audio.Play();

        if (AutoDestroy)
        {
            // Removal is scheduled one second after the clip length. The clip must not be null,
            // because its length is read here.
            synchronous.CallAfterTime(synchronous.behaviour,()=>GameObject.Destroy(MusicBox), audio.clip.length  + 1f);
        }
        

        return audio;
    }




    /// <summary>
    /// Plays the clip and destroys the object after the clip length.
    /// </summary>
    public static AudioSource PlayEasy(AudioClip Sound) {
        //查找監聽體
        var listener = FindListener();

        // 製作一個聲音的載體
        GameObject MusicBox = new GameObject
        {
            name = Sound.name
        };
        //放置在listener的底下
        MusicBox.transform.parent = listener.gameObject.transform;
        //修正一下座標
        MusicBox.transform.localPosition = Vector3.zero;

        //為AudioSource(聲音來源，聲音載體)新增一個AudioSource的component
        var audio = MusicBox.AddComponent<AudioSource>();

        //AudioSource連線到聲音檔
        audio.clip = Sound;


        //聲音大小調整!
        audio.volume = Volume_MultiplyType;

        //播放聲音
        audio.Play();

        // Unlike Play, removal happens at exactly the clip length, and no start time is set.
        if (AutoDestroy)
        {
            //一定時間後自動刪除
            GameObject.Destroy(MusicBox, audio.clip.length);
        }





        return audio;
    }







    public static string GetNormalName(string name) { return "sound_" + name; }
}
