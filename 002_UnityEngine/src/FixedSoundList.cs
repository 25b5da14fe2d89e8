/*
 * FixSoundPair instantiates a sound prefab selected by enum and binds it to a transform.
 * FixedSoundList maps each enum value to a prefab and loads its shared instance lazily from
 * Resources as "sound-list".
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FixSoundPair
{
    [HeaderAttribute("音效名稱，必須設定")]
    public FixedSoundList.SoundName soundName;

    [HeaderAttribute("ASound實體，不用設定，動態產生")]
    public ASound aSound;

    public void create(Transform transform)
    {
        aSound = GameObject.Instantiate(FixedSoundList.getASoundPrefab(soundName));
        aSound.mainTransform = transform;
    }
}

public class FixedSoundList : MonoBehaviour
{
    public enum SoundName { none, C1_door, change_scene }

    private static FixedSoundList insideFixedSoundList;

    public static ASound getASoundPrefab(SoundName soundName)
    {
        // The none value returns null instead of reading the list.
        if(soundName == SoundName.none)
        {
            return null;
        }
        // The enum's integer value is the index, so C1_door (1) reads soundz[1]. The list order
        // must therefore follow the enum, with slot 0 matching none.
        return fixedSoundList.soundz[(int)soundName];
    }

    public static FixedSoundList fixedSoundList
    {
        get
        {
            // Unity's null check also catches a destroyed instance, which triggers a reload.
            if (!insideFixedSoundList)
            {
                insideFixedSoundList = Resources.Load<FixedSoundList>("sound-list");
            }
            return insideFixedSoundList;
        }
    }

    public List<ASound> soundz = new List<ASound>();
}
