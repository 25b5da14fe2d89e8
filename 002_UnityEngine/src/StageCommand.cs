using System;
using System.Collections;
using UnityEngine;

namespace bgw
{
    /// <summary>
    /// Sits on the black cover (GameManager.BlackCanvas). Showing the cover plays its fade-in state
    /// from the start; once that state's length has passed in real time, BlackOverDoing runs once,
    /// with the screen fully black.
    /// </summary>
    public class StageCommand : MonoBehaviour
    {
        public Animator blackAnimator;
        public string fadeInState = "black-in";
        /// <summary>
        /// Cleared before it runs, so each fade runs the action assigned for it only once.
        /// </summary>
        public Action BlackOverDoing;

        void OnEnable()
        {
            StartCoroutine(fadeIn());
        }

        /// <summary>
        /// Real time, as in GameSystem.fadeToX, so the fade ends even while timeScale is 0.
        /// Update(0) makes the reported state the new one before its length is read.
        /// </summary>
        IEnumerator fadeIn()
        {
            blackAnimator.Play(fadeInState, 0, 0);
            blackAnimator.Update(0);
            yield return new WaitForSecondsRealtime(blackAnimator.GetCurrentAnimatorStateInfo(0).length);
            if (BlackOverDoing != null)
            {
                var doing = BlackOverDoing;
                BlackOverDoing = null;
                doing();
            }
        }
    }
}
