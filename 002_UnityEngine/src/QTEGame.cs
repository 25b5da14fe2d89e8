/*
 * Moves the bar along a sine path using unscaled time and ends a round after LoseTimeTrigger
 * seconds. A j press is resolved with the On flag that QTEBar sets through BarOnArea and
 * BarExitArea. OnWin and OnLose are not called from Update; they run only when AnimatorOnWin or
 * AnimatorOnLose is invoked, as QTEAnimatorGreen and QTEAnimatorRed do. A round begins only after
 * GameStart sets Playing.
 */
using System;
using UnityEngine;

/// <summary>
/// A bar sweeps between Left and Right. Pressing j during a round while the bar overlaps a
/// "qte-area" collider plays the green result; otherwise the red one plays.
/// </summary>
public class QTEGame : MonoBehaviour
{
    public GameObject Bar;
    public Animator GreenArea;
    public Animator RedArea;
    public GameObject J;
    public GameObject Left;
    public GameObject Right;
    public float LoseTimeTrigger = 5;
    public float LoseTimer;
    public bool NoTimeLimit;
    public bool On;
    public Action OnWin;
    public Action OnLose;
    public bool Playing;
    public float Speed = 10f;
    /// <summary>
    /// Phase of the sweep: -π/2 puts the bar at Left and π/2 at Right.
    /// </summary>
    public float X;

    public void AnimatorOnLose()
    {
        if (OnLose != null)
        {
            OnLose();
        }
    }

    public void AnimatorOnWin()
    {
        if (OnWin != null)
        {
            OnWin();
        }
    }

    public void BarExitArea()
    {
        On = false;
        J.SetActive(false);
    }

    public void BarOnArea()
    {
        On = true;
        J.SetActive(true);
    }

    public void GameStart()                 //點擊按鈕時執行的遊戲開始方法
    {
        if (GameManager.The)
        {
            GameManager.The.aState = GameManager.State.QTE;
        }
        Playing = true;
        GreenArea.Play("none");             //播放動畫，2中某一區域變色時或者輸贏時使用
        RedArea.Play("none");
        X = stochastic.DotValue(-1.5707963267948966f, 1.5707963267948966f);
        LoseTimer = 0;
        BarExitArea();
    }

    private void Start()
    {
        J.SetActive(false);
        GreenArea.Play("none");                     
        RedArea.Play("none");
        X = -1.5707963267948966f;
    }

    private void Update()
    {
        // With no GameManager, the game runs regardless of state.
        if (GameManager.The && GameManager.The.aState != GameManager.State.QTE)
        {
            return;
        }

        if (Playing)
        {
            LoseTimer += Time.unscaledDeltaTime;
            if (LoseTimer >= LoseTimeTrigger)
            {
                // With NoTimeLimit set, the timer keeps growing but never ends the round.
                if (!NoTimeLimit)
                {
                    Playing = false;
                    RedArea.Play("red");
                }
            }
        }

        if (Playing && keyboard.DownMoment["j"])
        {
            Playing = false;
            J.SetActive(false);
            if (On)
            {
                GreenArea.Play("green");
            }
            else
            {
                RedArea.Play("red");
            }
            // Skips this frame's bar movement, so the bar stays where the press landed.
            return;
        }
        tre.Set(Bar.transform);
        if (Playing)
        {
            // With Speed 10 the phase advances 10 radians per second, so a full left-right-left
            // sweep takes 2π/10, about 0.63 seconds.
            X += Speed * Time.unscaledDeltaTime;
        }

        float t = Mathf.Sin(X) / 2f + 0.5f;
        tre.xPos = Mathf.Lerp(Left.transform.position.x, Right.transform.position.x, t);
    }
}
