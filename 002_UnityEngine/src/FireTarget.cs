/*
 * Burn waits DelayFire seconds in a coroutine, then sends OnBurn up the parent chain without
 * requiring a receiver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//用途:火焰目標
//  程式會讓FireTarget受到火焰影響
//使用方式:
//  讓FireTarget碰到Fire即可

public class FireTarget : MonoBehaviour
{
    public float DelayFire=0.3f;//燃燒延遲時間   
    //開始燃燒    
    public void Burn()
    {
        StartCoroutine(_Burn());
    }
    //延遲協程
    IEnumerator _Burn()
    {
        // Each Burn call starts its own coroutine, so three touches within the delay send OnBurn
        // three times.
        yield return new WaitForSeconds(DelayFire);
        gameObject.SendMessageUpwards("OnBurn",SendMessageOptions.DontRequireReceiver);                
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
