/*
 * Switches lights per area. Start collects every scene light except the global light and the
 * player's own lights, and maps each one to its parent SmallScene. LightUpdate enables only the
 * lights in the player's current SmallScene and is recomputed only when it is called. Every 0.2 s,
 * checkLightDistanceInner further limits those lights to ones within turnOnLightDistance of the
 * player.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightManager : MonoBehaviour
{
  public List<Light> lightOfPlayer = new List<Light>();



  public static LightManager active;

  public Dictionary<Light, SmallScene> smallSceneOflightz = new Dictionary<Light, SmallScene>();
  public List<Light> lightInSameScene = new List<Light>();

  public Light[] lightz;

  public Light globalLight;

  public float turnOnLightDistance = 3;

  private void Awake()
  {
    active = this;
  }
  // Start is called before the first frame update
  void Start()
  {
    lightz = FindObjectsOfType<Light>();

    lightOfPlayer.AddRange(Player.active.GetComponentsInChildren<Light>());

    if (globalLight)
      lightOfPlayer.Remove(globalLight);

    foreach (var light in lightz)
    {
      if (light != globalLight)
      {
        if (!lightOfPlayer.Contains(light))
        {
          smallSceneOflightz.Add(light, light.GetComponentInParent<SmallScene>());
        }
      }
    }

    LightUpdate();

    InvokeRepeating("checkLightDistanceInner", 0, 0.2f);
  }
  void checkLightDistanceInner()
  {
    foreach (var item in lightInSameScene)
    {
      // Only x positions are compared, so vertical distance never affects whether a same-scene
      // light is on.
      item.enabled = MathUtil.Distance(item.transform.position.x, Player.active.transform.position.x) <= turnOnLightDistance;
    }
  }
  public void LightUpdate()
  {
    // Clearing first drops lights from the previously occupied scene out of the distance checks.
    lightInSameScene.Clear();

    foreach (var set in smallSceneOflightz)
    {
      bool isSame = set.Value == Player.active.inSmallScene;
      set.Key.enabled = isSame;

      if (isSame)
      {
        lightInSameScene.Add(set.Key);
      }
    }
  }
}
