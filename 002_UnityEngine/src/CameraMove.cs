using UnityEngine;

/// <summary>
/// The camera of a PlayerControl: follows its target on x, and on y too while OpenUpDownMove is on
/// (while the player climbs a ladder). Its z stays.
/// </summary>
public class CameraMove : MonoBehaviour
{
    public PlayerControl target;
    public bool OpenUpDownMove;
    /// <summary>
    /// The share of the distance closed per second (1/s); the camera eases in behind the target.
    /// </summary>
    public float followSpeed = 5;

    public void SetPlayerControlTarget(PlayerControl target)
    {
        this.target = target;
    }

    void LateUpdate()
    {
        if (!target) return;
        Vector3 position = transform.position;
        Vector3 goal = target.transform.position;
        float t = followSpeed * Time.deltaTime;
        position.x = Mathf.Lerp(position.x, goal.x, t);
        if (OpenUpDownMove)
        {
            position.y = Mathf.Lerp(position.y, goal.y, t);
        }
        transform.position = position;
    }
}
