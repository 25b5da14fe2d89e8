/*
 * Forwards the method name from an animation event to Handle by SendMessage.
 */
using UnityEngine;

//用途:動畫橋接物件
//  將動畫事件觸發的訊息轉達至指定物件
//使用方式:
//  在動畫中加入事件
public class AnimatorBridge : MonoBehaviour
{
    public GameObject Handle;

    public void Call(string MethodName)
    {
        Handle.SendMessage(MethodName);
    }
}
