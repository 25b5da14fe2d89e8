/*
 * Limits UI raycast hits to this object's Collider2D. A screen point counts only if its world
 * point, found through the event camera, lies inside the collider.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class UIPolygon : MonoBehaviour, UnityEngine.ICanvasRaycastFilter {
    Collider2D _collider2D;

    Collider2D collider2D {
        get {
            if (_collider2D == null) {
                _collider2D = GetComponent<Collider2D>();
            }

            return _collider2D;
        }
    }

    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) {
        return collider2D.OverlapPoint(eventCamera.ScreenToWorldPoint(screenPoint));
    }
}
