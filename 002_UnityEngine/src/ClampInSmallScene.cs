using UnityEngine;

/// <summary>
/// Keeps its object inside the bounds of its SmallScene's Collider2D, after each frame's moves. A
/// room without a collider does not hold it.
/// </summary>
public class ClampInSmallScene : MonoBehaviour
{
    /// <summary>
    /// Taken from the parents at Start when not set.
    /// </summary>
    public SmallScene inSmallScene;

    void Start()
    {
        if (!inSmallScene) updateSmallSceneByParent();
    }

    /// <summary>
    /// Call after moving the object under another room.
    /// </summary>
    public void updateSmallSceneByParent()
    {
        inSmallScene = GetComponentInParent<SmallScene>();
    }

    void LateUpdate()
    {
        if (!inSmallScene) return;
        Collider2D area = inSmallScene.GetComponent<Collider2D>();
        if (!area) return;
        Bounds bounds = area.bounds;
        Vector3 position = transform.position;
        Vector3 clamped = new Vector3(
            Mathf.Clamp(position.x, bounds.min.x, bounds.max.x),
            Mathf.Clamp(position.y, bounds.min.y, bounds.max.y),
            position.z);
        if (clamped != position) transform.position = clamped;
    }
}
