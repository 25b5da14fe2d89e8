// The project's layer names, as its physics settings hold them: the numbers of LayerMap and the names the
// code asks for (LayerMask.NameToLayer/GetMask/LayerToName). Every level uses these.
using UnityEngine;

public static partial class Scenes
{
    static void Layers()
    {
        LayerMask.SetLayerName(LayerMap.PenetrateGround, "penetrate-ground");
        LayerMask.SetLayerName(LayerMap.Ground, "ground");
        LayerMask.SetLayerName(LayerMap.Monster, "monster");
        LayerMask.SetLayerName(LayerMap.Clip, "clip");
        LayerMask.SetLayerName(LayerMap.ShotIgnore, "shot-ignore");
        LayerMask.SetLayerName(LayerMap.MonsterDie, "monster-die");
        LayerMask.SetLayerName(LayerMap.Wall, "wall");
        LayerMask.SetLayerName(LayerMap.Laser, "laser");
        LayerMask.SetLayerName(LayerMap.PenetrateAirGround, "penetrate-air-ground");
        LayerMask.SetLayerName(LayerMap.SenseArea, "sense-area");
        LayerMask.SetLayerName(LayerMap.MonsterHurt, "monster-hurt");
        LayerMask.SetLayerName(LayerMap.player1, "player-1");
        LayerMask.SetLayerName(LayerMap.player2, "player-2");
        // What only one player's camera shows (its HUD): GameManager.SetupPlayerControl asks for these.
        LayerMask.SetLayerName(26, "player-1-only");
        LayerMask.SetLayerName(27, "player-2-only");
        LayerMask.SetLayerName(LayerMap.SceneItem, "scene-item");
    }
}
