/*
 * Displays a count as a row of instantiated sign objects, plus a hurt-ok animation that leaves a
 * flag for callers to poll. SetNewHaveCount compares the new count with HaveCount. When the count
 * grows, it adds child signs and hides all of them. When it shrinks, it shows all signs, plays
 * "block" on the front ones, removes them from the list, and hides the rest once the animation has
 * had time to play. Awake deactivates the object, so it starts hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class DefenseRenderer : MonoBehaviour
{
    public GameObject Sign;
    public List<GameObject> Signs = new List<GameObject>();
    private int HaveCount;
    public Animator HurtOKSignAnimator;

    private bool hurtOK;
    public void setHurtSpeed(float speed)
    {
        HurtOKSignAnimator.speed = speed;
    }
    public void closeAllSign()
    {
        for (int i = 0; i < Signs.Count; i++)
        {
            Signs[i].gameObject.SetActive(false);
        }
    }
    public bool GetHurtOK()
    {
        return hurtOK;
    }
    public void SetHurtOKFalse()
    {
        hurtOK = false;
    }
    public void SetNewHaveCount(int NewSet)
    {
        if (NewSet > HaveCount)
        {
            // For example, HaveCount 2 and NewSet 5 instantiate 3 signs under this transform.
            int add = NewSet - HaveCount;
            for (int i = 0; i < add; i++)
            {
                var go = Instantiate(Sign);
                go.transform.SetParent(transform, false);
                Signs.Add(go);


            }
            closeAllSign();
        }
        else if (NewSet < HaveCount)
        {
            showAllSign();
            GameObject block = null;
            int decrease = HaveCount - NewSet;
            for (int i = 0; i < decrease; i++)
            {
                // Signs are always taken from the front of the list, so the oldest ones play the
                // block animation first.
                block = Signs[0];
                block.GetComponent<Animator>().Play("block");
                Signs.RemoveAt(0);
            }
            if (decrease > 0)
            {
                // Cancels any pending closeAllSign, so a second shrink restarts the delay.
                CancelInvoke();
                // The delay is the length of the layer-0 state on the last removed sign's
                // Animator.
                Invoke("closeAllSign", block.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
            }
        }
        HaveCount = NewSet;
    }
    public void showAllSign()
    {
        for (int i = 0; i < Signs.Count; i++)
        {
            Signs[i].gameObject.SetActive(true);
        }
    }
    public void showHurtOK()
    {
        HurtOKSignAnimator.Play("hurt-ok");
        // Stays true until SetHurtOKFalse is called; GetHurtOK reports it.
        hurtOK = true;
    }
    internal void disappear()
    {
        gameObject.SetActive(false);
        HurtOKSignAnimator.gameObject.SetActive(false);
    }

    private void Awake()
    {
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
