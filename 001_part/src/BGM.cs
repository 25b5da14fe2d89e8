/*
 * Manages one looping background-music object found by the name "BGM". On first use Play creates
 * it through sound.Play with its volume at zero and sets its AudioControl to Uping. When the
 * object already exists, Play gives the new clip to that AudioControl as NewSound and sets Downing
 * rather than cutting the sound. StrongPlay skips AudioControl, swaps the clip and restarts it at
 * once. Both methods look the object up by name on every call.
 */
using UnityEngine;

using UnityEngine.Audio;
using UnityEngine.UI;

public class BGM{
    
    public static readonly string BGMGameObjectName="BGM";

    public static GameObject BGMObject{get{return scene.Get(BGMGameObjectName);}}


    public static bool IsAlready
    {get{
            GameObject BGM = BGMObject;

            return BGM.GetComponent<AudioSource>().time>=BGM.GetComponent<AudioSource>().clip.length;
    }}

    public static AudioControl.State nowState{
        get{
            return BGMObject.GetComponent<AudioControl>().NowState;
        }
    }
    public static AudioControl Play(string Name)
    {
        if (string.IsNullOrEmpty(Name))
        {
            return null ;
        }



        bool newBGM = !scene.Contains(BGMGameObjectName);

        if (newBGM)
        {
            // AutoDestroy is a shared static flag in sound. It is off only for this call, so the
            // music object is not scheduled for removal after one clip length, and it is then
            // turned back on for every other sound.
            sound.AutoDestroy = false;
            var s=sound.Play(Name, BGMGameObjectName);
            sound.AutoDestroy = true;

            s.volume = 0;
        }


        GameObject BGM = BGMObject;

        var control = BGM.Keep<AudioControl>();

        if (newBGM)
        {
            control.NowState = AudioControl.State.Uping;
        }
        else
        {
            control.NewSound =ResourceLoader.GetMusic (Name);
            control.NowState = AudioControl.State.Downing;
        }


        BGM.GetComponent<AudioSource>().loop = true;


        return control;
    }
    public static void StrongPlay(string Name)
    {
        if (string.IsNullOrEmpty(Name))
        {
            return;
        }
        bool newBGM = !scene.Contains(BGMGameObjectName);

        if (newBGM)
        {
            sound.AutoDestroy = false;

            var Audio=sound.Play(Name, BGMGameObjectName);
            Audio.loop = true;

            sound.AutoDestroy = true;
            return;
        }
        GameObject BGM = BGMObject;
        if (!newBGM)
        {
            BGM.GetComponent<AudioSource>().clip = ResourceLoader.GetMusic(Name);
            BGM.GetComponent<AudioSource>().Play();
            BGM.GetComponent<AudioSource>().loop = true;
        }
    }

}
