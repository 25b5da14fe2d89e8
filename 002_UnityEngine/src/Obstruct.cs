/*
 * Blocker that opens while any player stands in one of its InductionAreaz and closes when none do.
 * Update polls every area each frame and compares the result with Obstructing from the last frame.
 * It plays "to-empty" or "to-obstruct" only on a change, then stores the new state.
 */
using System.Collections.Generic;
using UnityEngine;

public class Obstruct : MonoBehaviour
{
    public Animator aAnimator;

    public List<InductionArea> InductionAreaz;
    public bool Obstructing;

    void OnChangeToEmpty()
    {
        aAnimator.Play("to-empty");
    }

    void OnChangeToObstruct()
    {
        aAnimator.Play("to-obstruct");
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        bool noOneOnMe = true;
        for (int i = 0; i < InductionAreaz.Count; i++)
        {
            if (InductionAreaz[i].InsidePlayerz.Count > 0)
            {

                noOneOnMe = false;
                break;
            }
        }

        // An empty InductionAreaz counts as nobody on it, so the blocker stays obstructing.
        if (Obstructing && !noOneOnMe)
        {
            OnChangeToEmpty();
        }
        else if (!Obstructing & noOneOnMe)
        {
            OnChangeToObstruct();
        }
        Obstructing = noOneOnMe;
    }
}
