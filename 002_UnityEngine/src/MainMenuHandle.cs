/*
 * Switches the main menu between its first screen and its start panel, and runs a callback after a
 * fade: turn stores the callback and plays "turn-black", and after the clip's length realTurn
 * calls it.
 */
using System;
using UnityEngine;

public class MainMenuHandle : MonoBehaviour
{
    public GameObject First;
    public GameObject StartPanel;
    public GameObject ContinueArea;
    public GameObject Options;
    public Animator animator;
    private Action overDoing;

    public void BackToFirst()
    {
        First.SetActive(true);
        ContinueArea.SetActive(false);
        Options.SetActive(false);
        StartPanel.SetActive(false);
    }

    private void OnDisable()
    {
    }

    public void backToStart()
    {
        First.SetActive(false);
        ContinueArea.SetActive(false);
        Options.SetActive(false);
        StartPanel.SetActive(true);
    }


    void Start()
    {
        Time.timeScale = 1;
        BackToFirst();
    }

    void Update()
    {

    }

    public void turn(Action setOverDoing)
    {
        overDoing = setOverDoing;
        animator.Play("turn-black");
        // A zero-time update makes the new state current, so the next line reads the turn-black
        // clip's length.
        animator.Update(0);
        Invoke("realTurn", animator.GetCurrentAnimatorStateInfo(0).length);
    }

    void realTurn()
    {
        if (overDoing != null)
        {
            overDoing();
        }
    }
}
