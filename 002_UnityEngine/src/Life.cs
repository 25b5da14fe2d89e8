/*
 * Tracks a LockFloat HP, applies hits through either BeHurt overload, and handles death once. Each
 * overload is gated by IgnoreHurtTimer, lowers HP when substractHp is set, plays hurt effects and
 * notifies parents with OnHurt or OnHurt2. Death is also checked every Update, so HP reaching zero
 * through other code is handled too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//用途:生命控制
//  通過呼叫BeHurt使受到傷害
//使用方式:
//  呼叫BeHurt(傷害值)

public class Life : MonoBehaviour
{
    public const float showHpBarTime = 3f;
    [Header("發光之物件")]
    public PlayerShaderControl aPlayerShaderControl;
    [Header("死亡會開啟之物件")]
    public GameObject DieToBorn;
    [Header("不刪除物件")]
    public bool DontDelete;
    [Header("不呼叫永久物件關閉")]
    public bool DontSendForeverGamObjectDisable;
    [Header("生命值")]
    public LockFloat HP;//生命值
    [Header("血條")]
    public Bar hpBar;//血條
    [Header("血條動畫")]
    public Animator HPBarAnim;//血條閃爍動畫控制器
    [Header("無敵狀態計時器")]
    public Trigger.Time IgnoreHurtTimer;//無敵狀態計時器
    [Header("隱藏開啟血條一定時間")]
    public bool showOrHideHpBar;
    [Header("使用扣血")]
    public bool substractHp=true;
    [Header("是否已死亡")]
    bool Dead;//是否已死亡
    // Use this for initialization
    void Start()
    {
        if (showOrHideHpBar)
        {
            HPBarAnim.gameObject.SetActive(false);
        }
    }

    public void BeHurt(PlayerControl playerControl, float Hurt)
    {
        // A hit counts only when the timer triggers; RefreshTrigger restarts it at once so it
        // gates the next hit. Hits rejected by the timer send no message.
        if (IgnoreHurtTimer.Trigger())
        {
            //進入無敵狀態
            IgnoreHurtTimer.RefreshTrigger();
            if (substractHp)
            {
                HP.V -= Hurt;//受傷
                RenderHurtEffect();
                CheckAndHandleDie();
            }
            SendMessageUpwards("OnHurt",playerControl,SendMessageOptions.DontRequireReceiver);
        }
    }
    public void BeHurt(Attack attack)
    {
        if (IgnoreHurtTimer.Trigger())
        {
            //進入無敵狀態
            IgnoreHurtTimer.RefreshTrigger();
            if (substractHp)
            {
                HP.V -= attack.hurt;//受傷                
                RenderHurtEffect();
                if (showOrHideHpBar)
                {
                    ShowHpBar(showHpBarTime);
                }
            }
            // OnHurt2 goes out before CheckAndHandleDie, so parents hear of the hit before OnDie
            // and before any deletion.
            SendMessageUpwards("OnHurt2", attack, SendMessageOptions.DontRequireReceiver);
            CheckAndHandleDie();
        }
    }

    public void Delete()
    {
        Destroy(gameObject);
    }
    public void RenderHurtEffect()
    {
        if (HPBarAnim)
        {
            HPBarAnim.Play("hurt");
        }
        if (aPlayerShaderControl)
        {
            aPlayerShaderControl.HurtAnimation();
        }
    }
    public void ShowHpBar(float seconds = showHpBarTime)
    {
        // Stopping by name first restarts the countdown: a hit 2 seconds into a 3-second display
        // keeps the bar visible for 3 more seconds. StopCoroutine by string only stops coroutines
        // started by string, so both calls use the name.
        StopCoroutine("showHpBar");
        StartCoroutine("showHpBar", seconds);
    }
    IEnumerator showHpBar(float t)
    {
        HPBarAnim.gameObject.SetActive(true);
        yield return new WaitForSeconds(t);
        HPBarAnim.gameObject.SetActive(false);
    }
    private void CheckAndHandleDie()
    {
        // HP must be exactly 0, and Dead keeps the sequence from running twice. Destroy in Delete
        // is deferred to the end of the frame, so DieToBorn is still placed here and Dead is still
        // set.
        if (HP.V == 0 && !Dead)
        {
            SendMessage("OnDie", SendMessageOptions.DontRequireReceiver);
            if (!DontSendForeverGamObjectDisable)
            {
                SendMessage("OnBGWDisable",SendMessageOptions.DontRequireReceiver);
            }
            if (!DontDelete)
            {
                Delete();
            }
            if (DieToBorn)
            {
                DieToBorn.transform.position = transform.position;
                DieToBorn.SetActive(true); 
            }                   
            Dead = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        CheckAndHandleDie();
    }
}
