/*
 * Component holding a serialized list of ItemContent entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDatabase : MonoBehaviour
{
  public List<ItemContent> Dataz = new List<ItemContent>();
}
