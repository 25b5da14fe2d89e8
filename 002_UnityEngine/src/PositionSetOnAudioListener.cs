/*
 * Moves its object onto the tracked AudioListener every frame, so a sound source on it follows the
 * listener. The listener reference is static and shared by every instance. It is found again on
 * each scene load and can be replaced through SetAudioListener.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PositionSetOnAudioListener : MonoBehaviour
{
    private static AudioListener AL;        //Listener

    public static void SetAudioListener(AudioListener NewAudioListener)
    {
        if (AL != NewAudioListener)
        {
            AL = NewAudioListener;
            print("PositionSetOnAudioListener.AL:更換");
        }
    }
    private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
    {
        AL = FindObjectOfType<AudioListener>();
    }

    private void Start()
    {
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        AL = FindObjectOfType<AudioListener>();
    }

    private void Update()
    {
        if (AL)
        {
            transform.position = AL.transform.position;
        }
    }
}
