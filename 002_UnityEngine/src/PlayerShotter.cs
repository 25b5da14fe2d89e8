/*
 * Picks a hit from 2D raycasts. GetNearest scans an array for the closest hit that has a
 * transform. Shot casts 100 units against the monster layer mask and returns the first hit whose
 * layer is not in the passable list, or an empty hit.
 */
using UnityEngine;

public class PlayerShotter
{
    public RaycastHit2D? GetNearest(RaycastHit2D[] Hitz)
    {
        // Null is returned for an empty array or one where no hit has a transform; distance starts
        // at infinity so the first valid hit always replaces it.
        RaycastHit2D? NearestHit = null;

        float distance = float.PositiveInfinity;
        for (int i = 0; i < Hitz.Length; i++)
        {
            RaycastHit2D _Hit = Hitz[i];
            if (_Hit.transform != null && _Hit.distance < distance)
            {
                distance = _Hit.distance;
                NearestHit = _Hit;
            }
        }
        return NearestHit;
    }    
    public RaycastHit2D Shot(Vector2 Start, Vector2 Direction)
    {
        RaycastHit2D[] Hitz = Physics2D.RaycastAll(Start, Direction, 100, LayerMask.GetMask(new string[] { "monster" }));
        foreach(RaycastHit2D _Hit in Hitz)
        {
            switch (_Hit.transform.gameObject.layer)
            {
                // A Ground hit ends the scan with an empty hit, so nothing behind it is taken.
                case LayerMap.Ground:
                    //不被取得，且中斷
                    return new RaycastHit2D();
                case LayerMap.SenseArea:
                case LayerMap.player1:
                case LayerMap.player2:
                case LayerMap.PenetrateGround:
                case LayerMap.PenetrateAirGround:
                case LayerMap.ShotIgnore:
                case LayerMap.Clip:
                    //不被取得
                    break;
                // Any other layer is taken as the target and stops the scan.
                default:
                    //被取得
                    return _Hit;
            }
        }
        return new RaycastHit2D();
    }

    
}
