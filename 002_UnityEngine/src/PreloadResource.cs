/*
 * Keeps a serializable array of audio clips and, when preload is called, loads each clip's audio
 * data before it is played.
 */
using bgw;
using UnityEngine;

[System.Serializable]
public class preloadResource {
    public AudioClip[] resourcez;

    public void preload() {
        foreach (AudioClip clip in resourcez) {
            clip.LoadAudioData();
        }
    }
}
