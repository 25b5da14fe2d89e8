/*
 * Deletes every PlayerPrefs key, then calls scene.Restart.
 */
using UnityEngine;

public class RemoveSaveData : MonoBehaviour {
    public void removeSaveData()
    {
        PlayerPrefs.DeleteAll();
        print("刪除存檔了");
        scene.Restart();
    }
}
