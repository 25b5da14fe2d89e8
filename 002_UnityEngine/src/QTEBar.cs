/*
 * Reports 2D trigger enters and exits against colliders tagged "qte-area" to QTEGame, which sets
 * On and shows or hides the J prompt.
 */
using UnityEngine;

public class QTEBar : MonoBehaviour
{
    public QTEGame aQTEGame;

    private void OnTriggerEnter2D(Collider2D C)
    {
        if (C.CompareTag("qte-area"))
        {
            aQTEGame.BarOnArea();
        }
    }

    private void OnTriggerExit2D(Collider2D C)
    {
        if (C.CompareTag("qte-area"))
        {
            aQTEGame.BarExitArea();
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
