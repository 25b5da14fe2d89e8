/*
 * Makes one host object on first use, kept across scene loads, for coroutines of static code;
 * CallAfterTime instead runs its wait on the MonoBehaviour it is given.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A coroutine host that lives across scene loads; it is created on first use.
/// </summary>
public static class synchronous
{
    class Host : MonoBehaviour { }

    static MonoBehaviour host;

    public static MonoBehaviour behaviour
    {
        get
        {
            // Unity's bool check is false for a destroyed host too, so a new one is made then.
            if (!host)
            {
                var go = new GameObject("synchronous");
                GameObject.DontDestroyOnLoad(go);
                host = go.AddComponent<Host>();
            }
            return host;
        }
    }

    public static void CallAfterTime(MonoBehaviour host, Action action, float seconds)
    {
        host.StartCoroutine(WaitAndCall(action, seconds));
    }

    static IEnumerator WaitAndCall(Action action, float seconds)
    {
        // Scaled time; if the host's object is destroyed or deactivated first, action never runs.
        yield return new WaitForSeconds(seconds);
        action();
    }
}
