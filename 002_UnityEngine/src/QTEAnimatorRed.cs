/*
 * Forwards AnimatorRed to QTEGame.AnimatorOnLose, which runs OnLose if set.
 */
using UnityEngine;

public class QTEAnimatorRed : MonoBehaviour
{
    public QTEGame aQTEGame;

    public void AnimatorRed()
    {
        aQTEGame.AnimatorOnLose();
    }
}
