/*
 * Serializable record of one item's name, description, sprite, effect text and ID.
 */
using UnityEngine;

[System.Serializable]
public class ItemContent
{
  public string Name = "Item No Name";

  [Multiline]
  public string Introduce = "";

  public Sprite Image;

  public string Effect = "Show Text";

  public string ID = "none";
}
