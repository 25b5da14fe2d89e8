/*
 * Sends the game to a scene through an intermediate scene. LoadNewScene keeps the target name in a
 * static field, because static fields outlive the scene switch. Start, running in the intermediate
 * scene, loads that target asynchronously and reveals LoadGameObject only if loading takes longer
 * than WaitToShowTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiddleScene : MonoBehaviour
{
    public float WaitToShowTime = 0.2f;
    public GameObject LoadGameObject;

    public string mLoadSceneName;
    private static string LoadSceneName;
    public static void LoadNewScene(string Name)
    {
        LoadSceneName = Name;
        scene.Go("MiddleScene");
    }


    IEnumerator Start()
    {
        LoadGameObject.SetActive(false);
        mLoadSceneName = LoadSceneName;
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(LoadSceneName);

        yield return new WaitForSeconds(WaitToShowTime);

        LoadGameObject.SetActive(true);
        print("載入太久，秀出物件。");
    }

    void Update()
    {

    }
}
