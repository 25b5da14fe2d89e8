using UnityEngine;

namespace bgw
{
    /// <summary>
    /// Moves its object (the camera) after target on x and y; its z stays.
    /// </summary>
    public class CameraAgent : MonoBehaviour
    {
        public GameObject target;
        /// <summary>
        /// The share of the distance closed per second (1/s); the camera eases in behind the target.
        /// </summary>
        public float followSpeed = 5;

        /// <summary>
        /// Jumps straight onto the target. GameSystem calls it again after setting target.
        /// </summary>
        public void Start()
        {
            if (target)
            {
                transform.position = VectorHelper.getXyAndNoChangeZ(transform.position, target.transform.position);
            }
        }

        void LateUpdate()
        {
            if (!target) return;
            Vector3 goal = VectorHelper.getXyAndNoChangeZ(transform.position, target.transform.position);
            transform.position = Vector3.Lerp(transform.position, goal, followSpeed * Time.deltaTime);
        }
    }
}
