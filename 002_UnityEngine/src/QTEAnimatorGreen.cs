/*
 * Forwards AnimatorGreen to QTEGame.AnimatorOnWin, which runs OnWin if set.
 */
using UnityEngine;

public class QTEAnimatorGreen : MonoBehaviour
{
    public QTEGame aQTEGame;

    public void AnimatorGreen()
    {
        aQTEGame.AnimatorOnWin();
    }
}
