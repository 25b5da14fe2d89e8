/*
 * Graph node holding a data value and its neighbor list for path finding.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapNode<T>
{
  public T data;
  public List<mapNode<T>> neighbors = new List<mapNode<T>>();
}
